using System.ComponentModel.DataAnnotations;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Snapshot of an approval as of a given date
/// Denne som brukes til å lage oversiktstall
/// </summary>
public class ApprovalSnapshot
{
    /// <summary>
    /// Unique Identifier.
    /// </summary>
    public int Id { get; set; }

    [Display(Name = "Godkjenning")]
    public virtual Approval Approval { get; set; }

    public int ApprovalId { get; set; }

    [Display(Name = "Godkjenningstype")]
    public ApprovalTypeId ApprovalTypeId { get; set; }

    [Display(Name = "Utstedt dato")] public DateTime? IssuedDate { get; set; }

    /// <summary>
    /// Status as of snapshot time
    /// </summary>
    [Display(Name = "Status")]
    public int ApprovalStatusId { get; set; }

    [Display(Name = "Snapshot dato")] public DateTime SnapshotDate { get; set; }
    [Display(Name = "Opprettet")] public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
}

public class ApprovalSnapshotConfiguration : IEntityTypeConfiguration<ApprovalSnapshot>
{
    /// <summary>
    /// Configuring database model (for fluent API).
    /// </summary>
    public void Configure(EntityTypeBuilder<ApprovalSnapshot> builder)
    {
        // Deleting an approval also deletes all of its snapshots. This history is not kept beyond
        // the approval itself.
        builder.HasOne(x => x.Approval)
            .WithMany()
            .HasForeignKey(x => x.ApprovalId)
            .OnDelete(DeleteBehavior.Cascade);

        // The composite index serves queries by date and type. The separate SnapshotDate index
        // repeats its leading column.
        builder.HasIndex(x => new { x.SnapshotDate, x.ApprovalTypeId });
        builder.HasIndex(x => x.ApprovalId);
        builder.HasIndex(x => x.SnapshotDate);
    }
}
