/*
 * Defines a template section, the level between a checklist template and its tasks. It maps the
 * section with a required parent link that cascades deletes and an index for reading sections by
 * number. It also seeds nine sections for template Id 1, so these rows rely on that template seed
 * existing.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class RevisionChecklistTemplateSection
{
    public int Id { get; set; }
    
    /// <summary>
    /// Required parent, and RevisionChecklistTemplateId is its foreign key. Saving a section whose
    /// key matches no template fails.
    /// </summary>
    public virtual RevisionChecklistTemplate RevisionChecklistTemplate { get; set; }
    public int RevisionChecklistTemplateId { get; set; }
    
    public int SectionNumber { get; set; }
    public string Title { get; set; }
    public string? ExternalTitle { get; set; }
    public string? ExternalDescription { get; set; }
    
    /// <summary>
    /// Initialised empty so a new section can collect tasks before it is saved.
    /// </summary>
    public virtual IList<RevisionChecklistTemplateTask> Tasks { get; set; } = new List<RevisionChecklistTemplateTask>(); 
}

public class RevisionChecklistTemplateSectionConfiguration : IEntityTypeConfiguration<RevisionChecklistTemplateSection>
{
    public void Configure(EntityTypeBuilder<RevisionChecklistTemplateSection> builder)
    {
        // Title is the only required column, at most 250 characters. ExternalDescription allows
        // 1000, which every seeded description fits within.
        builder.Property(x => x.Title).IsRequired().HasMaxLength(250);
        builder.Property(x => x.ExternalTitle).HasMaxLength(250);
        builder.Property(x => x.ExternalDescription).HasMaxLength(1000);

        // Cascade means deleting a template removes its sections, and through the task
        // configuration their tasks as well.
        builder.HasOne(x => x.RevisionChecklistTemplate)
            .WithMany(x => x.Sections)
            .IsRequired()
            .HasForeignKey(x => x.RevisionChecklistTemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        // The index is non-unique, and nothing here forces SectionNumber to be unique or
        // contiguous; the seeds number sections 1 to 9, each equal to its Id. EF Core matches seed
        // rows by Id across migrations, so editing a seeded value produces an update. Changing a
        // seeded Id deletes and reinserts that row and breaks the seeded tasks that use it as
        // their section key.
        builder.HasIndex(x => new { x.RevisionChecklistTemplateId, x.SectionNumber });

        // Seed default sections for 5-year revision template
        builder.HasData(
            new RevisionChecklistTemplateSection { Id = 1, RevisionChecklistTemplateId = 1, SectionNumber = 1, Title = "Oppstart", ExternalTitle = "Oppstart", ExternalDescription = "Innledende planlegging og koordinering av 5-års revisjon." },
            new RevisionChecklistTemplateSection { Id = 2, RevisionChecklistTemplateId = 1, SectionNumber = 2, Title = "Miljøvurdering", ExternalTitle = "Miljøvurdering", ExternalDescription = "Vurdering av miljøpåvirkning og oppdatering av miljødokumentasjon." },
            new RevisionChecklistTemplateSection { Id = 3, RevisionChecklistTemplateId = 1, SectionNumber = 3, Title = "Brannvurdering", ExternalTitle = "Brannvurdering", ExternalDescription = "Vurdering av brannsikkerhet og oppdatering av brannsikkerhetsdokumentasjon." },
            new RevisionChecklistTemplateSection { Id = 4, RevisionChecklistTemplateId = 1, SectionNumber = 4, Title = "Oppdatering av figurer", ExternalTitle = "Oppdatering av figurer", ExternalDescription = "Oppdatering av alle figurer i godkjenningsdokumentene." },
            new RevisionChecklistTemplateSection { Id = 5, RevisionChecklistTemplateId = 1, SectionNumber = 5, Title = "Grunnlaget for godkjenning", ExternalTitle = "Grunnlaget for godkjenning", ExternalDescription = "Vurdering av om grunnlaget for godkjenning fortsatt er gyldig." },
            new RevisionChecklistTemplateSection { Id = 6, RevisionChecklistTemplateId = 1, SectionNumber = 6, Title = "Overvåkende kontroll", ExternalTitle = "Overvåkende kontroll", ExternalDescription = "Gjennomgang av resultater fra overvåkende kontroll og vurdering av justeringer." },
            new RevisionChecklistTemplateSection { Id = 7, RevisionChecklistTemplateId = 1, SectionNumber = 7, Title = "CE-merking", ExternalTitle = "CE-merking", ExternalDescription = "Verifisering av CE-merking og tilhørende dokumentasjon." },
            new RevisionChecklistTemplateSection { Id = 8, RevisionChecklistTemplateId = 1, SectionNumber = 8, Title = "Revisjon av godkjenningsdokumenter", ExternalTitle = "Revisjon av godkjenningsdokumenter", ExternalDescription = "Revisjon og oppdatering av hoveddokument, vedlegg og tilhørende dokumentasjon." },
            new RevisionChecklistTemplateSection { Id = 9, RevisionChecklistTemplateId = 1, SectionNumber = 9, Title = "Sluttkontroll og utstedelse", ExternalTitle = "Sluttkontroll og utstedelse", ExternalDescription = "Sluttkontroll, godkjenning og utstedelse av revidert godkjenning." }
        );
    }
}
