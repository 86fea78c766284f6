/*
 * Stores one precomputed count for a snapshot date, category, approval type and optional group,
 * with its fluent configuration. Three non-unique indexes serve lookups by date alone, by date and
 * approval type, and by date and group. A unique index over all four key columns allows at most
 * one count row for each combination.
 */
using System.ComponentModel.DataAnnotations;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Single snapshot line
/// Result of approval query
/// </summary>
public class ApprovalSnapshotCount
{
    /// <summary>
    /// Unique Identifier.
    /// </summary>
    public int Id { get; set; }

    [Display(Name = "Kategori")] public ApprovalSnapshotCategory Category { get; set; }

    [Display(Name = "Godkjenningstype")] public ApprovalTypeId ApprovalTypeId { get; set; }

    /// <summary>
    /// Nullable, so a count row can exist without a group. GroupName is not tied to a group table
    /// by this configuration.
    /// </summary>
    [Display(Name = "Gruppe Id")] public int? GroupId { get; set; }

    [Display(Name = "Gruppe")]
    [MaxLength(150)]
    public string GroupName { get; set; }

    [Display(Name = "Antall")] public int Count { get; set; }

    [Display(Name = "Snapshot dato")] public DateTime SnapshotDate { get; set; }

    [Display(Name = "Opprettet")] public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
}

public class ApprovalSnapshotCountConfiguration : IEntityTypeConfiguration<ApprovalSnapshotCount>
{
    /// <summary>
    /// Configuring database model (for fluent API).
    /// </summary>
    public void Configure(EntityTypeBuilder<ApprovalSnapshotCount> builder)
    {
        builder.Property(x => x.GroupName).HasMaxLength(150);

        builder.HasIndex(x => x.SnapshotDate);
        builder.HasIndex(x => new { x.SnapshotDate, x.Category, x.ApprovalTypeId });
        builder.HasIndex(x => new { x.SnapshotDate, x.Category, x.GroupId });
        // GroupId is nullable. How rows without a group are held to this uniqueness depends on how
        // the database provider treats nulls in unique indexes.
        builder.HasIndex(x => new { x.SnapshotDate, x.Category, x.ApprovalTypeId, x.GroupId }).IsUnique(true);
    }
}
