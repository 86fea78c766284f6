/*
 * Defines a reusable revision checklist template tied to an approval type, and seeds one template
 * whose fixed key, Id 1, is the parent of the seeded sections and tasks. Changing that Id in a
 * migration means changing every seeded section that refers to it.
 */
using System.Collections.Generic;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class RevisionChecklistTemplate
{
    public int Id { get; set; }
    
    public ApprovalTypeId ApprovalTypeId { get; set; }
    
    public string? Name { get; set; }
    
    public string? Description { get; set; }

    public string? ExternalTitle { get; set; }
    
    public string? ExternalDescription { get; set; }
    
    public virtual IList<RevisionChecklistTemplateSection> Sections { get; set; } = new List<RevisionChecklistTemplateSection>(); 
}

public class RevisionChecklistTemplateConfiguration : IEntityTypeConfiguration<RevisionChecklistTemplate>
{
    public void Configure(EntityTypeBuilder<RevisionChecklistTemplate> builder)
    {
        // IsRequired makes Name NOT NULL in the database even though the property is nullable, so
        // saving a template without a name fails.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(250);
        builder.Property(x => x.Description).HasMaxLength(1000);
        builder.Property(x => x.ExternalTitle).HasMaxLength(250);
        builder.Property(x => x.ExternalDescription).HasMaxLength(1000);

        // Seed default template for 5-year revision
        builder.HasData(
            new RevisionChecklistTemplate
            {
                Id = 1,
                ApprovalTypeId = ApprovalTypeId.TG,
                Name = "Standard 5-års revisjon",
                Description = "Standard mal for 5-års revisjon av teknisk godkjenning",
                ExternalTitle = "Standard 5-års revisjon",
                ExternalDescription = "Standard mal for 5-års revisjon av teknisk godkjenning"
            }
        );
    }
}
