/*
 * Defines the EF Core context for the certification data on top of AuditDbContext from
 * Audit.EntityFramework. On each save the audit provider turns every audited entry into an
 * AuditEvent row written through this same context. AuditEvent itself carries AuditIgnore, so
 * those rows are not audited in turn. The DbSet properties expose the tables, and OnModelCreating
 * layers the fluent configuration classes over the attribute rules before calling the base setup.
 */
using System.Text.Json;
using Audit.Core;
using Audit.EntityFramework;
using Audit.EntityFramework.Providers;
using Microsoft.EntityFrameworkCore;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Certification/Approval module context, automatically audits all entities not marked to be ignored.
/// </summary>
[AuditDbContext(Mode = AuditOptionMode.OptOut, IncludeEntityObjects = false, AuditEventType = "CertAdmin:{entity}")]
public class CertContext : AuditDbContext
{
    /// <summary>
    /// Target set for the audit provider: AuditTypeMapper sends every audited entry, whatever its
    /// table, to an AuditEvent row instead of a per-entity audit type.
    /// </summary>
    public virtual DbSet<AuditEvent> AuditEvents { get; set; }

    /// <summary>
    /// Writes one <see cref="AuditEvent"/> row per audited entry of a successful save through this
    /// same context.
    /// </summary>
    public override IAuditDataProvider AuditDataProvider { get; set; } = new EntityFrameworkDataProvider(config => config
        .AuditTypeMapper(_ => typeof(AuditEvent))
        .AuditEntityAction<AuditEvent>((auditEvent, entry, row) =>
        {
            // A null Changes list becomes empty, so the ToDictionary calls below yield an empty
            // map serialized as {} rather than failing.
            var changes = entry.Changes ?? [];
            // Each field is set by hand because IgnoreMatchedProperties(true) turns off copying of
            // same-named properties from the entry onto the row.
            row.TableName = entry.Table;
            // The key dictionary is stored as JSON so single and composite keys fit one string
            // column, which AuditEventConfiguration caps at 100 characters; an Id of 5 becomes
            // {"Id":5}.
            row.PrimaryKey = JsonSerializer.Serialize(entry.PrimaryKey);
            row.Action = entry.Action;
            // The user comes from the audit event's environment data, not from the changed entity.
            row.ChangedBy = auditEvent.Environment.UserName;
            // Deletes keep all column values as the old state, while other actions keep only the
            // original value of each changed column. Example: updating Name from A to B gives
            // {"Name":"A"} here and {"Name":"B"} in NewValues.
            row.OldValues = JsonSerializer.Serialize(entry.Action == "Delete" ? entry.ColumnValues : changes.ToDictionary(c => c.ColumnName, c => c.OriginalValue));
            // Inserts record every column value as the new state; updates and deletes record the
            // new values of changed columns only.
            row.NewValues = JsonSerializer.Serialize(entry.Action == "Insert" ? entry.ColumnValues : changes.ToDictionary(c => c.ColumnName, c => c.NewValue));
            // A false return makes the provider skip the row, so the Success flag of the EF event
            // decides whether these mapped rows are kept.
            return auditEvent.GetEntityFrameworkEvent().Success;
        })
        .IgnoreMatchedProperties(true));

    public virtual DbSet<Group> Groups { get; set; }
    public virtual DbSet<Approval> Approvals { get; set; }
    public virtual DbSet<ProductApproval> ProductApprovals { get; set; }
    public virtual DbSet<ProductApprovalProductGroup> ProductApprovalProductGroups { get; set; }
    public virtual DbSet<ProductApprovalProductStandard> ProductApprovalProductStandards { get; set; }
    public virtual DbSet<ProductApprovalCprGroup> ProductApprovalCprGroups { get; set; }
    public virtual DbSet<PersonApproval> PersonApprovals { get; set; }
    /// <summary>
    /// ApprovalStandards, ApprovalDisciplines, ProductStandards and ApprovalLevels get no
    /// configuration class in OnModelCreating, so their column sizes come from their MaxLength
    /// attributes.
    /// </summary>
    public virtual DbSet<ApprovalStandard> ApprovalStandards { get; set; }
    public virtual DbSet<ApprovalDiscipline> ApprovalDisciplines { get; set; }
    public virtual DbSet<ProductStandard> ProductStandards { get; set; }
    public virtual DbSet<CprGroup> CprGroups { get; set; }
    public virtual DbSet<ApprovalLevel> ApprovalLevels { get; set; }
    public virtual DbSet<ApprovalType> ApprovalTypes { get; set; }
    /// <summary>
    /// ApprovalFeeConfiguration makes ApprovalTypeId and PriceCode required on these rows and
    /// limits PriceCode to 50 characters.
    /// </summary>
    public virtual DbSet<ApprovalFee> ApprovalFees { get; set; }
    /// <summary>
    /// Named like its entity type ApprovalStatus, unlike the plural names of the sets around it.
    /// </summary>
    public virtual DbSet<ApprovalStatus> ApprovalStatus { get; set; }
    public virtual DbSet<ApprovalDuplicate> ApprovalDuplicates { get; set; }
    public virtual DbSet<ApprovalCoverage> ApprovalCoverages { get; set; }
    public virtual DbSet<ApprovalSnapshot> ApprovalSnapshots { get; set; }
    public virtual DbSet<ApprovalSnapshotCount> ApprovalSnapshotCounts { get; set; }

    public virtual DbSet<Document> Documents { get; set; }
    public virtual DbSet<ApprovalDocument> ApprovalDocuments { get; set; }
    public virtual DbSet<DocumentLanguage> DocumentLanguages { get; set; }

    public virtual DbSet<Product> Products { get; set; }
    public virtual DbSet<ProductCompany> ProductCompanies { get; set; }
    public virtual DbSet<Project> Projects { get; set; }
    public virtual DbSet<Company> Companies { get; set; }
    public virtual DbSet<Address> Addresses { get; set; }
    public virtual DbSet<AddressType> AddressTypes { get; set; }
    public virtual DbSet<Country> Countries { get; set; }
    public virtual DbSet<Person> People { get; set; }
    public virtual DbSet<CompanyPerson> CompanyPeople { get; set; }
    public virtual DbSet<CertifiedPerson> CertifiedPeople { get; set; }
    public virtual DbSet<Employee> Employees { get; set; }
    public virtual DbSet<EmployeeRole> EmployeeRoles { get; set; }
    public virtual DbSet<Role> Roles { get; set; }
    public virtual DbSet<FollowUp> FollowUps { get; set; }
    public virtual DbSet<FollowUpType> FollowUpTypes { get; set; }
    public virtual DbSet<FollowUpResult> FollowUpResults { get; set; }
    public virtual DbSet<FollowUpFrequency> FollowUpFrequencies { get; set; }
    public virtual DbSet<ProdocMatrix> ProdocMatrixes { get; set; }
    public virtual DbSet<ProdocMatrixProductGroup> ProdocMatrixProductGroups { get; set; }
    public virtual DbSet<ProdocMatrixStandard> ProdocMatrixStandards { get; set; }
    public virtual DbSet<ProdocMatrixStatus> ProdocMatrixStatuses { get; set; }
    public virtual DbSet<ProdocMatrixDocument> ProdocMatrixDocuments { get; set; }
    public virtual DbSet<ProductGroup> ProductGroups { get; set; }

    /// <summary>
    /// ImportEntityMap gets a configuration class in OnModelCreating, while ImportError has none
    /// applied there.
    /// </summary>
    public virtual DbSet<ImportEntityMap> ImportEntityMaps { get; set; }
    public virtual DbSet<ImportError> ImportErrors { get; set; }
    public virtual DbSet<SearchWord> SearchWords { get; set; }
    /// <summary>
    /// Each code set has a ProductApproval link set beside it, and all six get configuration
    /// classes in OnModelCreating.
    /// </summary>
    public virtual DbSet<Nobb> Nobbs { get; set; }
    public virtual DbSet<ProductApprovalNobb> ProductApprovalNobbs { get; set; }
    public virtual DbSet<Nrf> Nrfs { get; set; }
    public virtual DbSet<ProductApprovalNrf> ProductApprovalNrfs { get; set; }
    public virtual DbSet<Gtin> Gtins { get; set; }
    public virtual DbSet<ProductApprovalGtin> ProductApprovalGtins { get; set; }

    public virtual DbSet<PersonApprovalScope> PersonApprovalScopes { get; set; }
    /// <summary>
    /// Each scope requires an ApprovalDisciplineId tied to its ApprovalDisciplines navigation, and
    /// ApprovalDiscipline lists its scopes back, forming a one-to-many pair.
    /// </summary>
    public virtual DbSet<Scopes> Scopes { get; set; }
    public virtual DbSet<PersonPicture> PersonPictures { get; set; }

    public virtual DbSet<AdditionalEmailRecipient> AdditionalEmailRecipients { get; set; }

    /// <summary>
    /// Checklists and checklist templates each have section and task sets, and all six get
    /// configuration classes in OnModelCreating.
    /// </summary>
    public virtual DbSet<RevisionChecklist> RevisionChecklists { get; set; }
    public virtual DbSet<RevisionChecklistTask> RevisionChecklistTasks { get; set; }
    public virtual DbSet<RevisionChecklistSection> RevisionChecklistSections { get; set; }
    public virtual DbSet<RevisionChecklistTemplate> RevisionChecklistTemplates { get; set; }
    public virtual DbSet<RevisionChecklistTemplateSection> RevisionChecklistTemplateSections { get; set; }
    public virtual DbSet<RevisionChecklistTemplateTask> RevisionChecklistTemplateTasks { get; set; }

    public virtual DbSet<GridViewTemplate> GridViewTemplates { get; set; }
    public virtual DbSet<GridViewTemplateShare> GridViewTemplateShares { get; set; }

    /// <summary>
    /// Creates a context with no options passed in; CertContextFactory uses the options overload
    /// below instead.
    /// </summary>
    public CertContext()
    {
    }

    /// <summary>
    /// Passes options, such as the SQL Server settings from CertContextFactory, on to
    /// AuditDbContext.
    /// </summary>
    public CertContext(DbContextOptions<CertContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Configurations are listed one by one rather than found by an assembly scan, so a new
    /// IEntityTypeConfiguration class has no effect until an ApplyConfiguration call is added here.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Sets the AuditEvent key and column limits, such as 100 characters for ChangedBy and
        // PrimaryKey.
        modelBuilder.ApplyConfiguration(new AuditEventConfiguration());

        modelBuilder.ApplyConfiguration(new ApprovalConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalTypeConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalFeeConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalStatusConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalDuplicateConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalCoverageConfiguration());

        modelBuilder.ApplyConfiguration(new DocumentConfiguration());
        modelBuilder.ApplyConfiguration(new DocumentLanguageConfiguration());

        modelBuilder.ApplyConfiguration(new ProductConfiguration());
        modelBuilder.ApplyConfiguration(new ProductCompanyConfiguration());
        modelBuilder.ApplyConfiguration(new ProjectConfiguration());
        modelBuilder.ApplyConfiguration(new CompanyConfiguration());
        modelBuilder.ApplyConfiguration(new CountryConfiguration());
        modelBuilder.ApplyConfiguration(new PersonConfiguration());
        modelBuilder.ApplyConfiguration(new EmployeeConfiguration());
        modelBuilder.ApplyConfiguration(new CompanyPersonConfiguration());
        modelBuilder.ApplyConfiguration(new EmployeeRoleConfiguration());
        modelBuilder.ApplyConfiguration(new RoleConfiguration());
        modelBuilder.ApplyConfiguration(new ProductGroupConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalProductGroupConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalProductStandardConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalCprGroupConfiguration());

        modelBuilder.ApplyConfiguration(new ImportEntityMapConfiguration());

        modelBuilder.ApplyConfiguration(new FollowUpConfiguration());
        modelBuilder.ApplyConfiguration(new ProdocMatrixConfiguration());
        modelBuilder.ApplyConfiguration(new ProdocMatrixProductGroupConfiguration());

        modelBuilder.ApplyConfiguration(new SearchWordConfiguration());
        modelBuilder.ApplyConfiguration(new NobbConfiguration());
        modelBuilder.ApplyConfiguration(new NrfConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalNobbConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalNrfConfiguration());
        modelBuilder.ApplyConfiguration(new GtinConfiguration());
        modelBuilder.ApplyConfiguration(new ProductApprovalGtinConfiguration());

        modelBuilder.ApplyConfiguration(new PersonApprovalScopeConfiguration());
        modelBuilder.ApplyConfiguration(new PersonApprovalConfiguration());

        // These two entities have no DbSet property, but applying their configuration still adds
        // them to the model, so they get tables and can be reached through Set<T>().
        modelBuilder.ApplyConfiguration(new HistoricalControlFeeConfiguration());

        modelBuilder.ApplyConfiguration(new NotificationRecipientConfiguration());

        modelBuilder.ApplyConfiguration(new ApprovalSnapshotConfiguration());
        modelBuilder.ApplyConfiguration(new ApprovalSnapshotCountConfiguration());

        modelBuilder.ApplyConfiguration(new RevisionChecklistConfiguration());
        modelBuilder.ApplyConfiguration(new RevisionChecklistSectionConfiguration());
        modelBuilder.ApplyConfiguration(new RevisionChecklistTaskConfiguration());

        modelBuilder.ApplyConfiguration(new RevisionChecklistTemplateConfiguration());
        modelBuilder.ApplyConfiguration(new RevisionChecklistTemplateSectionConfiguration());
        modelBuilder.ApplyConfiguration(new RevisionChecklistTemplateTaskConfiguration());

        modelBuilder.ApplyConfiguration(new GridViewTemplateConfiguration());
        modelBuilder.ApplyConfiguration(new GridViewTemplateShareConfiguration());
        // The base implementation runs after all configurations above, keeping any model setup of
        // AuditDbContext in the chain.
        base.OnModelCreating(modelBuilder);
    }
}
