using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Way to link duplicates between certificates
/// Certificate MainCertificate is the 'real' one we work with, but
/// another Certificate is duplicated in our system.
/// All Certificates in Duplicates are 'subordinates' to the MainCertificate
/// </summary>
public class ApprovalDuplicate
{
    /// <summary>
    /// Unique Identifier.
    /// </summary>
    public int Id { get; set; }

    [Display(Name = "Hovedsertifikat")]
    public virtual Approval MainCertificate { get; set; }

    public int MainCertificateId { get; set; }

    [Display(Name = "Duplikatsertifikat")]
    public virtual Approval DuplicateCertificate { get; set; }

    public int DuplicateCertificateId { get; set; }

    [Display(Name = "Opprettet av")] public string CreatedBy { get; set; }

    [Display(Name = "Opprettet")]
    public DateTime CreatedDate { get; set; } = DateTime.UtcNow;

    [Display(Name = "Kommentar")] public string Comment { get; set; }

    /// <summary>
    /// Deactivating a link keeps its row. This means the unique pair stays taken, so relinking the
    /// same pair means reactivating this row.
    /// </summary>
    [Display(Name = "Aktiv")] public bool IsActive { get; set; } = true;
}

/// <summary>
/// Unique relationship
/// </summary>
public class ApprovalDuplicateConfiguration : IEntityTypeConfiguration<ApprovalDuplicate>
{
    /// <summary>
    /// Configuring database model (for fluent API).
    /// </summary>
    public void Configure(EntityTypeBuilder<ApprovalDuplicate> builder)
    {
        // Set to NoAction because both foreign keys point at Approval; two cascading paths into
        // one table would be rejected by SQL Server. The MainCertificate relation is left to
        // convention.
        builder.HasOne(x => x.DuplicateCertificate)
            .WithMany()
            .HasForeignKey(x => x.DuplicateCertificateId)
            .OnDelete(DeleteBehavior
                .NoAction);

        builder.Property(x => x.CreatedBy).HasMaxLength(50);
        builder.Property(x => x.Comment).HasMaxLength(500);

        // The unique index allows only one link per main and duplicate pair. The reverse pair is a
        // different key, so it is still accepted.
        builder.HasIndex(x => new { x.MainCertificateId, x.DuplicateCertificateId }).IsUnique(true);
    }
}
