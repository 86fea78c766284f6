using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a person in the system, which can be either an employee or an external contact associated with a company.
/// </summary>
public class Person
{
    public int Id { get; set; }

    [Display(Name = "Fornavn")]
    [Required(AllowEmptyStrings = false, ErrorMessage = "Fornavn er obligatorisk")]
    public string FirstName { get; set; }

    [Display(Name = "Etternavn")]
    [Required(AllowEmptyStrings = false, ErrorMessage = "Etternavn er obligatorisk")]
    public string LastName { get; set; }

    [Display(Name = "Telefon")] public string Phone { get; set; }

    public bool PublishPhone { get; set; }

    [Display(Name = "Mobil")] public string Mobile { get; set; }

    public bool PublishMobile { get; set; }

    [Display(Name = "Fax")] public string Fax { get; set; }

    [Display(Name = "E-post")]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }

    [Display(Name = "E-post privat")]
    [DataType(DataType.EmailAddress)]
    public string PrivateEmail { get; set; }

    /// <summary>
    /// This has a private setter, so it can only be set by EF when reading or inside this class. It
    /// is not set anywhere shown.
    /// </summary>
    public string NormalizedEmail { get; private set; }

    public bool PublishEmail { get; set; }

    [Display(Name = "Påloggingstilgang")] public bool LogonAccess { get; set; }

    [Display(Name = "Kommentar")] public string Comment { get; set; }

    /// <summary>
    /// This is the inheritance column shared with Employee, and it is exposed as a settable
    /// property.
    /// </summary>
    public string Discriminator { get; set; }

    /// <summary>
    /// Computed full name
    /// </summary>
    [Display(Name = "Navn")]
    public string Name => $"{FirstName} {LastName}";

    /// <summary>
    /// Preferred phone to contact directly
    /// </summary>
    [Display(Name = "Telefon")]
    public string PrefPhone => Mobile ?? Phone;

    /// <summary>
    /// Optional contact person association to a company through a junction table
    /// </summary>
    public virtual IList<CompanyPerson> ContactForCompanies { get; set; }

    public virtual IList<Approval> ApprovalOfficerForApprovals { get; set; }

    public virtual IList<ProductApproval> ContactForProductApprovals { get; set; }
}

public class PersonConfiguration : IEntityTypeConfiguration<Person>
{
    public void Configure(EntityTypeBuilder<Person> builder)
    {
        builder.HasDiscriminator(x => x.Discriminator);
    }
}
