using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents an employee, inheriting from the Person class and including additional properties related to employment.
/// </summary>
public class Employee : Person
{
    /// <summary>
    /// active directory user name
    /// </summary>
    [Display(Name = "Brukernavn")]
    public string UserName { get; set; }

    /// <summary>
    /// Persons employee number from HR
    /// </summary>
    [Display(Name = "Ansatt nr.")]
    public int EmployeeNumber { get; set; }

    // Set to true if this user is no longer employed
    public bool? FormerEmployee { get; set; }

    /// <summary>
    /// Group that this employee belongs to
    /// </summary>
    public int? GroupId { get; set; }

    /// <summary>
    /// Group is not virtual, unlike HeadOfResearch, so it is not lazy-loaded by proxies.
    /// </summary>
    public Group Group { get; set; }

    public virtual IList<EmployeeRole> EmployeeRoles { get; set; }

    /// <summary>
    /// The head of research (FAG) for this person.
    /// </summary>
    [Display(Name = "Forskningsleder")]
    public virtual Employee HeadOfResearch { get; set; }

    public int? HeadOfResearchId { get; set; }

    // This person project leads
    public IList<Project> ControlProjects { get; set; }

    // Follow ups
    public IList<FollowUp> FollowUps { get; set; }

    // Project Managers that this person is head of research for
    public IList<Employee> Subordinates { get; set; }
}

/// <summary>
/// Configures the entity type for the <see cref="Employee"/> model.
/// </summary>
public class EmployeeConfiguration : IEntityTypeConfiguration<Employee>
{
    public void Configure(EntityTypeBuilder<Employee> builder)
    {
        // This is a self-reference with a nullable key, so the head of research is optional.
        // Nothing here prevents cycles.
        builder.HasOne(x => x.HeadOfResearch).WithMany(y => y.Subordinates)
            .HasForeignKey(x => x.HeadOfResearchId);
    }
}
