/*
 * Maps RevisionChecklistSection: a required title, bounded optional texts, a required checklist
 * link whose deletion removes the section, and an index on checklist plus section number.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class RevisionChecklistSectionConfiguration : IEntityTypeConfiguration<RevisionChecklistSection>
{
    public void Configure(EntityTypeBuilder<RevisionChecklistSection> builder)
    {
        builder.Property(x => x.Title).IsRequired().HasMaxLength(250);
        builder.Property(x => x.Description).HasMaxLength(1000);
        builder.Property(x => x.ExternalTitle).HasMaxLength(250);
        builder.Property(x => x.ExternalDescription).HasMaxLength(1000);

        builder.HasOne(x => x.RevisionChecklist)
            .WithMany(x => x.Sections)
            .IsRequired()
            .HasForeignKey(x => x.RevisionChecklistId)
            .OnDelete(DeleteBehavior.Cascade);

        // The index is non-unique, so two sections of one checklist may share a number.
        builder.HasIndex(x => new { x.RevisionChecklistId, x.SectionNumber });
    }
}
