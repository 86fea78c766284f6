/*
 * Join entity that links a person to a company as a contact person. It has its own surrogate Id,
 * plus a unique index on the company/person pair so a person is linked to a given company at most
 * once. The email on the link is required and capped at 255 characters.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents the association between a person and a company, typically for contact purposes.
/// </summary>
public class CompanyPerson
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public virtual Company Company { get; set; }

    public int PersonId { get; set; }

    public virtual Person Person { get; set; }

    public virtual string Email { get; set; }
}

public class CompanyPersonConfiguration : IEntityTypeConfiguration<CompanyPerson>
{
    public void Configure(EntityTypeBuilder<CompanyPerson> builder)
    {
        builder.HasKey(cp => cp.Id);

        // Both relationships name the inverse lists Company.ContactPersons and
        // Person.ContactForCompanies, so EF fills those lists from this table.
        builder.HasOne(cp => cp.Company)
            .WithMany(c => c.ContactPersons)
            .HasForeignKey(cp => cp.CompanyId);

        builder.HasOne(cp => cp.Person)
            .WithMany(p => p.ContactForCompanies)
            .HasForeignKey(cp => cp.PersonId);

        builder.Property(cp => cp.Email).HasMaxLength(255).IsRequired();
        builder.HasIndex(cp => new { cp.CompanyId, cp.PersonId }).IsUnique();
    }
}
