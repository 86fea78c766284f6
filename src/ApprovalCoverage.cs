/*
 * Records that one approval covers another, as an Entity Framework entity with its fluent
 * configuration. The configuration limits CreatedBy to 50 characters and Comment to 500, and puts
 * a unique index on the pair of approval ids. IsActive and CreatedDate get their defaults when the
 * object is constructed.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Already released
/// Means that another approval is covering this
/// </summary>
public class ApprovalCoverage
{
    public int Id { get; set; }

    [Display(Name = "Dekkende godkjenning")]
    public virtual Approval CoveringApproval { get; set; }

    public int CoveringApprovalId { get; set; }

    [Display(Name = "Dekket sertifikat")]
    public virtual Approval CoveredCertificate { get; set; }

    public int CoveredCertificateId { get; set; }

    [Display(Name = "Opprettet av")] public string CreatedBy { get; set; }

    /// <summary>
    /// Set in UTC when the object is built, not by the database. A row loaded from the database
    /// replaces it with the stored value.
    /// </summary>
    [Display(Name = "Opprettet")]
    public DateTime CreatedDate { get; set; } = DateTime.UtcNow;

    [Display(Name = "Kommentar")] public string Comment { get; set; }

    [Display(Name = "Aktiv")] public bool IsActive { get; set; } = true;
}

public class ApprovalCoverageConfiguration : IEntityTypeConfiguration<ApprovalCoverage>
{
    /// <summary>
    /// Configuring database model (for fluent API).
    /// </summary>
    public void Configure(EntityTypeBuilder<ApprovalCoverage> builder)
    {
        builder.Property(x => x.CreatedBy).HasMaxLength(50);
        builder.Property(x => x.Comment).HasMaxLength(500);

        // The index is on the ordered pair, so a given covering/covered pair can be stored only
        // once. A covering B and B covering A are still two separate rows.
        builder.HasIndex(x => new { x.CoveringApprovalId, x.CoveredCertificateId }).IsUnique(true);
    }
}
