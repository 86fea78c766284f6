/*
 * Defines a task within a template section and maps it with bounded text columns, a required
 * section link that cascades deletes, and an index for reading tasks by Order. It then seeds 29
 * tasks across the nine seeded sections of template Id 1. Order restarts at 1 in each section,
 * while Id runs from 1 to 29 across all of them. The task seeds depend on section seed Ids 1 to 9,
 * so the two seed sets must change together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Holds only what a template can preset. Unlike RevisionChecklistTask, it has no owner, due date,
/// completion time or notes.
/// </summary>
public class RevisionChecklistTemplateTask
{
    public int Id { get; set; }
    
    /// <summary>
    /// Required parent; deleting the section removes this task.
    /// </summary>
    public virtual RevisionChecklistTemplateSection RevisionChecklistTemplateSection { get; set; }
    /// <summary>
    /// Each seed sets this key directly to a section seed Id from 1 to 9, because HasData rows must
    /// give foreign key values rather than navigation objects.
    /// </summary>
    public int RevisionChecklistTemplateSectionId { get; set; }
    
    public string Description { get; set; }
    public string? ExternalDescription { get; set; }
    /// <summary>
    /// Free text up to 200 characters, not a foreign key to any employee; the seeds store plain
    /// labels.
    /// </summary>
    public string? AssignedTo { get; set; }
    /// <summary>
    /// Position within the section. Because seeds number 1, 2, 3 within each section, tasks in
    /// different sections share Order values, for example tasks 1, 7 and 10 all have Order 1.
    /// </summary>
    public int Order { get; set; }
    /// <summary>
    /// Both flags default to false. Among the seeds, only task 28 sets ProjectLeaderApproved and
    /// only task 29 sets QualityAssurerApproved.
    /// </summary>
    public bool ProjectLeaderApproved { get; set; }
    public bool QualityAssurerApproved { get; set; }
}

/// <summary>
/// Seeded sections 1 to 9 receive 6, 3, 3, 1, 1, 2, 1, 9 and 3 tasks, adding up to 29.
/// </summary>
public class RevisionChecklistTemplateTaskConfiguration : IEntityTypeConfiguration<RevisionChecklistTemplateTask>
{
    public void Configure(EntityTypeBuilder<RevisionChecklistTemplateTask> builder)
    {
        // Description is NOT NULL and limited to 500 characters. ExternalDescription is optional,
        // and every seed leaves it null.
        builder.Property(x => x.Description).IsRequired().HasMaxLength(500);
        builder.Property(x => x.ExternalDescription).HasMaxLength(500);
        builder.Property(x => x.AssignedTo).HasMaxLength(200);

        // Cascade: deleting a section removes its tasks, and since sections cascade from
        // templates, deleting a template removes the whole tree.
        builder.HasOne(x => x.RevisionChecklistTemplateSection)
            .WithMany(x => x.Tasks)
            .IsRequired()
            .HasForeignKey(x => x.RevisionChecklistTemplateSectionId)
            .OnDelete(DeleteBehavior.Cascade);

        // The index is non-unique, so duplicate Order values in one section are allowed, though
        // the seeds keep them distinct. A new seed row needs an unused Id, the next being 30, and
        // an existing section seed Id. Any seed change takes effect only through a new migration.
        builder.HasIndex(x => new { x.RevisionChecklistTemplateSectionId, x.Order });

        // Seed default tasks for 5-year revision template
        builder.HasData(
            // Section 1: Oppstart
            new RevisionChecklistTemplateTask { Id = 1, RevisionChecklistTemplateSectionId = 1, Description = "Skjema for 5-års revisjon", AssignedTo = "Innehaver", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 2, RevisionChecklistTemplateSectionId = 1, Description = "Informer fagkoordinator og bestem kvalitetssikrer", AssignedTo = "IXVINEX", Order = 2 },
            new RevisionChecklistTemplateTask { Id = 3, RevisionChecklistTemplateSectionId = 1, Description = "Send ut informasjon til innehaver", AssignedTo = "IXVINEX", Order = 3 },
            new RevisionChecklistTemplateTask { Id = 4, RevisionChecklistTemplateSectionId = 1, Description = "Motta svar fra innehaver", AssignedTo = "IXVINEX", Order = 4 },
            new RevisionChecklistTemplateTask { Id = 5, RevisionChecklistTemplateSectionId = 1, Description = "Vurder behov for oppdatering", AssignedTo = "IXVINEX", Order = 5 },
            new RevisionChecklistTemplateTask { Id = 6, RevisionChecklistTemplateSectionId = 1, Description = "Planlegg revisjonsarbeid", AssignedTo = "IXVINEX", Order = 6 },
            
            // Section 2: Miljøvurdering
            new RevisionChecklistTemplateTask { Id = 7, RevisionChecklistTemplateSectionId = 2, Description = "Gjennomfør miljøvurdering (miljo@institute.example)", AssignedTo = "IXVINEX", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 8, RevisionChecklistTemplateSectionId = 2, Description = "Vurder miljøpåvirkning", AssignedTo = "IXVINEX", Order = 2 },
            new RevisionChecklistTemplateTask { Id = 9, RevisionChecklistTemplateSectionId = 2, Description = "Oppdater miljødokumentasjon", AssignedTo = "IXVINEX", Order = 3 },
            
            // Section 3: Brannvurdering
            new RevisionChecklistTemplateTask { Id = 10, RevisionChecklistTemplateSectionId = 3, Description = "Gjennomfør brannvurdering (brann@institute.example)", AssignedTo = "IXVINEX", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 11, RevisionChecklistTemplateSectionId = 3, Description = "Vurder brannsikkerhet", AssignedTo = "IXVINEX", Order = 2 },
            new RevisionChecklistTemplateTask { Id = 12, RevisionChecklistTemplateSectionId = 3, Description = "Oppdater brannsikkerhetsdokumentasjon", AssignedTo = "IXVINEX", Order = 3 },
            
            // Section 4: Oppdatering av figurer
            new RevisionChecklistTemplateTask { Id = 13, RevisionChecklistTemplateSectionId = 4, Description = "Oppdater alle figurer i godkjenningsdokumenter", AssignedTo = "IXVINEX", Order = 1 },
            
            // Section 5: Grunnlaget for godkjenning
            new RevisionChecklistTemplateTask { Id = 14, RevisionChecklistTemplateSectionId = 5, Description = "Vurder om grunnlaget for godkjenning fortsatt er gyldig", AssignedTo = "IXVINEX", Order = 1 },
            
            // Section 6: Overvåkende kontroll
            new RevisionChecklistTemplateTask { Id = 15, RevisionChecklistTemplateSectionId = 6, Description = "Gjennomgå resultater fra overvåkende kontroll", AssignedTo = "IXVINEX", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 16, RevisionChecklistTemplateSectionId = 6, Description = "Vurder behov for justeringer", AssignedTo = "IXVINEX", Order = 2 },
            
            // Section 7: CE-merking
            new RevisionChecklistTemplateTask { Id = 17, RevisionChecklistTemplateSectionId = 7, Description = "Verifiser CE-merking og dokumentasjon", AssignedTo = "IXVINEX", Order = 1 },
            
            // Section 8: Revisjon av godkjenningsdokumenter
            new RevisionChecklistTemplateTask { Id = 18, RevisionChecklistTemplateSectionId = 8, Description = "Revidere hoveddokument", AssignedTo = "IXVINEX", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 19, RevisionChecklistTemplateSectionId = 8, Description = "Revidere vedlegg", AssignedTo = "IXVINEX", Order = 2 },
            new RevisionChecklistTemplateTask { Id = 20, RevisionChecklistTemplateSectionId = 8, Description = "Oppdatere produktliste", AssignedTo = "IXVINEX", Order = 3 },
            new RevisionChecklistTemplateTask { Id = 21, RevisionChecklistTemplateSectionId = 8, Description = "Kontrollere referanser", AssignedTo = "IXVINEX", Order = 4 },
            new RevisionChecklistTemplateTask { Id = 22, RevisionChecklistTemplateSectionId = 8, Description = "Oppdatere standardreferanser", AssignedTo = "IXVINEX", Order = 5 },
            new RevisionChecklistTemplateTask { Id = 23, RevisionChecklistTemplateSectionId = 8, Description = "Revidere tekniske spesifikasjoner", AssignedTo = "IXVINEX", Order = 6 },
            new RevisionChecklistTemplateTask { Id = 24, RevisionChecklistTemplateSectionId = 8, Description = "Oppdatere testrapporter", AssignedTo = "IXVINEX", Order = 7 },
            new RevisionChecklistTemplateTask { Id = 25, RevisionChecklistTemplateSectionId = 8, Description = "Kontrollere språk og formatering", AssignedTo = "IXVINEX", Order = 8 },
            new RevisionChecklistTemplateTask { Id = 26, RevisionChecklistTemplateSectionId = 8, Description = "Finalisere dokumentasjon", AssignedTo = "IXVINEX", Order = 9 },
            
            // Section 9: Sluttkontroll og utstedelse
            new RevisionChecklistTemplateTask { Id = 27, RevisionChecklistTemplateSectionId = 9, Description = "Gjennomføre sluttkontroll", AssignedTo = "IXVINEX", Order = 1 },
            new RevisionChecklistTemplateTask { Id = 28, RevisionChecklistTemplateSectionId = 9, Description = "Godkjenne revisjon", AssignedTo = "Prosjektleder", Order = 2, ProjectLeaderApproved = true },
            new RevisionChecklistTemplateTask { Id = 29, RevisionChecklistTemplateSectionId = 9, Description = "Utstede revidert godkjenning", AssignedTo = "IXVINEX", Order = 3, QualityAssurerApproved = true }
        );
    }
}
