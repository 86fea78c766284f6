/*
 * Defines a task row inside a revision checklist section, with Norwegian display labels for forms,
 * and maps it. The mapping sets bounded text columns, a required section link that deletes tasks
 * along with their section, and an index for reading a section's tasks by Order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class RevisionChecklistTask
{
    public int Id { get; set; }
    
    /// <summary>
    /// Section is the required parent, and SectionId holds the foreign key configured below.
    /// </summary>
    [Display(Name = "Seksjon")]
    public virtual RevisionChecklistSection Section { get; set; }
    public int SectionId { get; set; }
    
    [Display(Name = "Beskrivelse")]
    public string Description { get; set; }
    
    [Display(Name = "Ekstern beskrivelse")]
    public string? ExternalDescription { get; set; }
    
    [Display(Name = "Intern")]
    public bool IsInternal { get; set; }
    
    [Display(Name = "Eier")]
    public string? Owner { get; set; }
    
    [Display(Name = "Eier e-post")]
    public string? OwnerEmail { get; set; }
    
    /// <summary>
    /// {0:d} shows the short date only, and ApplyFormatInEditMode keeps that format in edit fields.
    /// CompletedAt uses {0:g}, which adds the short time.
    /// </summary>
    [Display(Name = "Eier dato")]
    [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
    public DateTime? OwnerDate { get; set; }
    
    [Display(Name = "Tildelt")]
    public string? AssignedTo { get; set; }
    
    [Display(Name = "Prosjektleder godkjent")]
    public bool ProjectLeaderApproved { get; set; }
    
    [Display(Name = "Kvalitetssikrer godkjent")]
    public bool QualityAssurerApproved { get; set; }
    
    [Display(Name = "Rekkefølge")]
    public int Order { get; set; }
    
    [Display(Name = "Frist")]
    public DateTime? DueDate { get; set; }
    
    [Display(Name = "Fullført dato")]
    [DisplayFormat(DataFormatString = "{0:g}", ApplyFormatInEditMode = true)]
    public DateTime? CompletedAt { get; set; }
    
    [Display(Name = "Internnotat")]
    [DataType(DataType.MultilineText)]
    public string? InternalNote { get; set; }
    
    [Display(Name = "Prosjektleder notat")]
    [DataType(DataType.MultilineText)]
    public string? ProjectLeaderNote { get; set; }
    
    [Display(Name = "Kundenotat")]
    [DataType(DataType.MultilineText)]
    public string? CustomerNote { get; set; }
}

public class RevisionChecklistTaskConfiguration : IEntityTypeConfiguration<RevisionChecklistTask>
{
    public void Configure(EntityTypeBuilder<RevisionChecklistTask> builder)
    {
        // Description is the only NOT NULL string here. On SQL Server, a value longer than its
        // column limit fails at save.
        builder.Property(x => x.Description).IsRequired().HasMaxLength(500);
        builder.Property(x => x.ExternalDescription).HasMaxLength(500);
        builder.Property(x => x.Owner).HasMaxLength(200);
        builder.Property(x => x.OwnerEmail).HasMaxLength(200);
        builder.Property(x => x.AssignedTo).HasMaxLength(200);
        builder.Property(x => x.InternalNote).HasMaxLength(1000);
        builder.Property(x => x.ProjectLeaderNote).HasMaxLength(1000);
        builder.Property(x => x.CustomerNote).HasMaxLength(1000);

        builder.HasOne(x => x.Section)
            .WithMany(x => x.Tasks)
            .IsRequired()
            .HasForeignKey(x => x.SectionId)
            .OnDelete(DeleteBehavior.Cascade);

        // The index is non-unique, so equal Order values within one section are allowed and come
        // back in no defined order among themselves.
        builder.HasIndex(x => new { x.SectionId, x.Order });
    }
}
