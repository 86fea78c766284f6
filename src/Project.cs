/*
 * Project entity with a number, a name and an optional leading employee.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Project
{
    public int Id { get; set; }

    [Display(Name = "Prosjektnummer")] public string Number { get; set; }

    [Display(Name = "Navn")] public string Name { get; set; }

    [Display(Name = "Prosjektleder")] public virtual Employee ProjectLeader { get; set; }

    public int? ProjectLeaderId { get; set; }
}

public class ProjectConfiguration : IEntityTypeConfiguration<Project>
{
    public void Configure(EntityTypeBuilder<Project> builder)
    {
        // Pairs with Employee.ControlProjects, so a leader's projects show up in that collection.
        // The nullable ProjectLeaderId keeps the relationship optional.
        builder.HasOne(x => x.ProjectLeader)
            .WithMany(y => y.ControlProjects)
            .HasForeignKey(x => x.ProjectLeaderId);
    }
}
