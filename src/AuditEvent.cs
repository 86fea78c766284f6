using Audit.EntityFramework;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Audit record of a create, update or delete operation on a table in <see cref="CertContext"/>.
/// </summary>
[Table("AuditEvents")]
[AuditIgnore]
public class AuditEvent
{
    /// <summary>
    /// Marked [AuditIgnore] so that writing audit rows does not itself produce further audit rows.
    /// </summary>
    [Key]
    public int Id { get; set; }

    [Required]
    [MaxLength(50)]
    public string TableName { get; set; }

    /// <summary>
    /// Kept as a string so keys of any type, including composite keys, fit in one column; the
    /// configuration below caps it at 100 characters.
    /// </summary>
    [Required]
    public string PrimaryKey { get; set; }

    [MaxLength(100)]
    public string ChangedBy { get; set; }

    /// <summary>
    /// No attribute limit here; the configuration below caps it at 100 characters.
    /// </summary>
    public string Action { get; set; }

    /// <summary>
    /// Diff of old values that got overwritten in update and delete operations.
    /// </summary>
    [Required]
    public string OldValues { get; set; }

    /// <summary>
    /// New values that were created with insert and update operations.
    /// </summary>
    [Required]
    public string NewValues { get; set; }

    /// <summary>
    /// Stored in UTC; the default is set when the object is constructed, not when it is saved.
    /// </summary>
    [Required]
    public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// Repeats some attribute limits and adds limits for Action and PrimaryKey; the fluent settings
/// take precedence over attributes.
/// </summary>
public class AuditEventConfiguration
    : IEntityTypeConfiguration<AuditEvent>
{
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<AuditEvent> builder)
    {
        builder.HasKey(e => e.Id);
        builder.Property(e => e.CreatedDate).IsRequired();
        builder.Property(e => e.ChangedBy).HasMaxLength(100);
        builder.Property(e => e.Action).HasMaxLength(100);
        builder.Property(e => e.TableName).HasMaxLength(50);
        builder.Property(e => e.PrimaryKey).HasMaxLength(100);
    }
}
