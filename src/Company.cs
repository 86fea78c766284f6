using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a company entity with details such as name, organization number, contact information, and associated approvals.
/// </summary>
public class Company
{
    public int Id { get; set; }

    /// <summary>
    /// This is a self-reference. Nothing in this file stops cycles or a company being its own
    /// parent.
    /// </summary>
    public virtual Company Parent { get; set; }

    /// <summary>
    /// Filled in if company is a child. A child is a company that is part of a group of companies, e.g. a subsidiary or division of a larger company.
    /// </summary>
    public int? ParentId { get; set; }

    [Display(Name = "Kundenummer")] public string CustomerNumber { get; set; }

    [Display(Name = "Org. nr.")] public string OrgNumber { get; set; }

    [Display(Name = "Firmanavn")]
    [Required(AllowEmptyStrings = false, ErrorMessage = "Navn er obligatorisk")]
    public string Name { get; set; }

    // Nested objects for EF
    public virtual IList<Address> Addresses { get; set; }

    [Display(Name = "Telefon")] public string Phone { get; set; }
    /// <summary>
    /// Fax, Comment and OrgNumber-style fields not configured here keep the provider's default
    /// unlimited length.
    /// </summary>
    [Display(Name = "Fax")] public string Fax { get; set; }

    [Display(Name = "E-post")]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }

    [Display(Name = "Hjemmeside")] public string HomePage { get; set; }

    /// <summary>
    /// This is a separate flag from ParentId, so the two are not kept in sync here.
    /// </summary>
    [Display(Name = "Del av konsern")]
    public bool Enterprise { get; set; }

    /// <summary>
    /// Optional contact person list
    /// Each person may be linked to more than one company
    /// </summary>
    [Display(Name = "Kontaktpersoner")]
    public virtual IList<CompanyPerson> ContactPersons { get; set; }

    public virtual IList<Approval> Approvals { get; set; }

    public virtual IList<ProductCompany> Products { get; set; }

    [Display(Name = "Kommentar")] public string Comment { get; set; }

    [Display(Name = "Aktiv")] public bool IsActive { get; set; } = true;
}

/// <summary>
/// Provides configuration settings for the <see cref="Company"/> entity,
/// including property definitions, default values, and relationships.
/// </summary>
public class CompanyConfiguration : IEntityTypeConfiguration<Company>
{
    /// <summary>
    /// Configures the entity mapping for the <see cref="Company"/> type.
    /// </summary>
    /// <param name="builder">The <see cref="EntityTypeBuilder"/> to configure.</param>
    public void Configure(EntityTypeBuilder<Company> builder)
    {
        builder.Property(x => x.CustomerNumber).HasMaxLength(20);
        builder.Property(x => x.OrgNumber).HasMaxLength(20);
        builder.Property(x => x.Name).IsRequired().HasMaxLength(250);
        builder.Property(x => x.Phone).HasMaxLength(50);
        builder.Property(x => x.Email).HasMaxLength(100);
        builder.Property(x => x.HomePage).HasMaxLength(100);
        // The database default duplicates the initializer, so rows inserted without EF also start
        // active.
        builder.Property(x => x.IsActive).HasDefaultValue(true);


        // One Company can have many Approvals
        builder.HasMany(y => y.Approvals).WithOne(p => p.Holder).HasForeignKey(p => p.HolderId);
    }
}
