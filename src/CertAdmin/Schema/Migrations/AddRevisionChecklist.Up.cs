/*
 * Creates the tables for per-approval revision checklists and for reusable checklist templates,
 * seeds one template with its sections and tasks, and adds lookup indexes. Both sides share one
 * three-level shape: a header row, numbered sections under it, and ordered tasks under each
 * section. Each level has a cascading foreign key to its parent. Each table is created after the
 * table its foreign key points at, and seed rows go in parent first, so every inserted key already
 * has its target row. Only the checklist header links outward, to Approvals.
 */
using System;
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace CertAdmin.Schema.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CertContext))]
    [Migration("20260216105957_AddRevisionChecklist")]
    public partial class AddRevisionChecklist : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Holds one row per checklist header. Id is an identity column that starts at 1 and
            // steps by 1, so the database assigns keys. Every Checked flag is a non-null bit, so
            // an insert must supply true or false. Its paired Notes text and the other free-text
            // columns may be null.
            migrationBuilder.CreateTable(
                name: "RevisionChecklists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ApprovalId = table.Column<int>(type: "int", nullable: false),
                    CreateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CreateUserId = table.Column<int>(type: "int", nullable: false),
                    CertRevisionId = table.Column<int>(type: "int", nullable: false),
                    PlanSubmissionReqChecked = table.Column<bool>(type: "bit", nullable: false),
                    PlanSubmissionReqNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SetbackDistancesChecked = table.Column<bool>(type: "bit", nullable: false),
                    SetbackDistancesNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BuildingHeightChecked = table.Column<bool>(type: "bit", nullable: false),
                    BuildingHeightNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BuildingCoverageChecked = table.Column<bool>(type: "bit", nullable: false),
                    BuildingCoverageNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LotCoverageChecked = table.Column<bool>(type: "bit", nullable: false),
                    LotCoverageNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ParkingChecked = table.Column<bool>(type: "bit", nullable: false),
                    ParkingNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InfrastructureChecked = table.Column<bool>(type: "bit", nullable: false),
                    InfrastructureNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OtherReqsMet = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LOIGiven = table.Column<bool>(type: "bit", nullable: false),
                    LOIRequirements = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OtherRevisionNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserFullName = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key. Nothing here makes CertRevisionId plus CreateTime
                    // unique, so two checklists for different approvals may share both values.
                    table.PrimaryKey("PK_RevisionChecklists", x => x.Id);
                    // The Approvals key cascades, so deleting an approval deletes its checklist.
                    // Through the section and task keys below, the delete also reaches every
                    // section and task under it. CertRevisionId and CreateUserId get no foreign
                    // key, so the database does not check them against any other table.
                    table.ForeignKey(
                        name: "FK_RevisionChecklists_Approvals_ApprovalId",
                        column: x => x.ApprovalId,
                        principalTable: "Approvals",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index is non-unique, so many checklists may point at the same CertRevisionId as
            // long as each has its own approval.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklists_CertRevisionId",
                table: "RevisionChecklists",
                column: "CertRevisionId");

            // Column order matters here. With CertRevisionId first, a query on one revision can
            // read that revision's checklists already ordered by CreateTime, for example to take
            // the newest. A query on CreateTime alone cannot seek on this index.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklists_CertRevisionId_CreateTime",
                table: "RevisionChecklists",
                columns: new[] { "CertRevisionId", "CreateTime" });

            // The index is unique on ApprovalId, so an approval has at most one checklist, and a
            // second insert with the same ApprovalId fails. It also gives the cascading key above
            // an indexed column for finding the child row when an approval is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklists_ApprovalId",
                table: "RevisionChecklists",
                column: "ApprovalId",
                unique: true);

            // Holds the sections of a concrete checklist. Title is required and capped at 250
            // characters, and Description at 1000. SQL Server rejects longer values with a
            // truncation error instead of cutting them. The External columns are separate nullable
            // counterparts of title and description.
            migrationBuilder.CreateTable(
                name: "RevisionChecklistSections",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RevisionChecklistId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    ExternalTitle = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    ExternalDescription = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true)
                },
                constraints: table =>
                {
                    // The identity Id is the key. SectionNumber has no unique constraint, so the
                    // schema allows two sections with the same number in one checklist.
                    table.PrimaryKey("PK_RevisionChecklistSections", x => x.Id);
                    // Removing a checklist removes its sections, and the task key below carries
                    // the delete one level further.
                    table.ForeignKey(
                        name: "FK_RevisionChecklistSections_RevisionChecklists_RevisionChecklistId",
                        column: x => x.RevisionChecklistId,
                        principalTable: "RevisionChecklists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds the tasks of a checklist section, with per-run state that template tasks lack:
            // owner details, due and completion times, three note fields and the IsInternal flag.
            // The datetime2 date columns are nullable, so a null CompletedAt simply means no
            // completion time is stored. Order is a required int with no default given here.
            migrationBuilder.CreateTable(
                name: "RevisionChecklistTasks",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SectionId = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    ExternalDescription = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    IsInternal = table.Column<bool>(type: "bit", nullable: false),
                    Owner = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    OwnerEmail = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    OwnerDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AssignedTo = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ProjectLeaderApproved = table.Column<bool>(type: "bit", nullable: false),
                    QualityAssurerApproved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    DueDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CompletedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InternalNote = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    ProjectLeaderNote = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    CustomerNote = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the identity Id only. The schema does not prevent ties between
                    // equal Order values within a section.
                    table.PrimaryKey("PK_RevisionChecklistTasks", x => x.Id);
                    // Cascades from the section, so a task row never outlives its section.
                    table.ForeignKey(
                        name: "FK_RevisionChecklistTasks_RevisionChecklistSections_SectionId",
                        column: x => x.SectionId,
                        principalTable: "RevisionChecklistSections",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds template headers. ApprovalTypeId is required but has no foreign key, so any
            // int is accepted, and the seed below uses 1. Templates are not tied to a single
            // approval the way checklists are.
            migrationBuilder.CreateTable(
                name: "RevisionChecklistTemplates",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ApprovalTypeId = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    ExternalTitle = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    ExternalDescription = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true)
                },
                constraints: table =>
                {
                    // Only a primary key is defined. With no outward foreign key, this table can
                    // be created and seeded without any Approvals rows.
                    table.PrimaryKey("PK_RevisionChecklistTemplates", x => x.Id);
                });

            // Holds the sections of a template. It has Title, ExternalTitle and
            // ExternalDescription but, unlike RevisionChecklistSections, no Description column.
            migrationBuilder.CreateTable(
                name: "RevisionChecklistTemplateSections",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RevisionChecklistTemplateId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    ExternalTitle = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    ExternalDescription = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true)
                },
                constraints: table =>
                {
                    // As with checklist sections, SectionNumber is indexed further down but never
                    // made unique.
                    table.PrimaryKey("PK_RevisionChecklistTemplateSections", x => x.Id);
                    // Deleting a template cascades to its sections, and from there to their
                    // template tasks.
                    table.ForeignKey(
                        name: "FK_RevisionChecklistTemplateSections_RevisionChecklistTemplates_RevisionChecklistTemplateId",
                        column: x => x.RevisionChecklistTemplateId,
                        principalTable: "RevisionChecklistTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds the task rows of a template section. They carry only the text, AssignedTo,
            // Order and the two approval flags. The owner, date and note columns exist only on
            // RevisionChecklistTasks.
            migrationBuilder.CreateTable(
                name: "RevisionChecklistTemplateTasks",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RevisionChecklistTemplateSectionId = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    ExternalDescription = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    AssignedTo = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Order = table.Column<int>(type: "int", nullable: false),
                    ProjectLeaderApproved = table.Column<bool>(type: "bit", nullable: false),
                    QualityAssurerApproved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is an identity column, yet the seed below supplies explicit Ids 1 to
                    // 29.
                    table.PrimaryKey("PK_RevisionChecklistTemplateTasks", x => x.Id);
                    // Deleting a template section removes its template tasks.
                    table.ForeignKey(
                        name: "FK_RevisionChecklistTemplateTasks_RevisionChecklistTemplateSections_RevisionChecklistTemplateSectionId",
                        column: x => x.RevisionChecklistTemplateSectionId,
                        principalTable: "RevisionChecklistTemplateSections",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Seeds template 1 with ApprovalTypeId 1. Values line up with the columns array, which
            // lists Id first and the rest alphabetically, not with the table's declaration order.
            // The two equal long strings therefore fill Description and ExternalDescription, and
            // the two short ones fill ExternalTitle and Name. Because Id is an identity column,
            // the SQL Server provider wraps explicit-key inserts in IDENTITY_INSERT on and off.
            // Later inserts continue above the highest seeded value, so the next template gets Id
            // 2.
            migrationBuilder.InsertData(
                table: "RevisionChecklistTemplates",
                columns: new[] { "Id", "ApprovalTypeId", "Description", "ExternalDescription", "ExternalTitle", "Name" },
                columnTypes: new[] { "int", "int", "nvarchar(1000)", "nvarchar(1000)", "nvarchar(250)", "nvarchar(250)" },
                values: new object[] { 1, 1, "Standard mal for 5-års revisjon av teknisk godkjenning", "Standard mal for 5-års revisjon av teknisk godkjenning", "Standard 5-års revisjon", "Standard 5-års revisjon" });

            // Seeds nine sections, all under template 1, with Id equal to SectionNumber 1 through
            // 9 and ExternalTitle equal to Title in every row. Column order again differs from the
            // table. In the first row, the leading 1 is Id, and the two bare 1s after the two
            // strings are RevisionChecklistTemplateId and SectionNumber. Template 1 must already
            // exist or these foreign keys fail.
            migrationBuilder.InsertData(
                table: "RevisionChecklistTemplateSections",
                columns: new[] { "Id", "ExternalDescription", "ExternalTitle", "RevisionChecklistTemplateId", "SectionNumber", "Title" },
                columnTypes: new[] { "int", "nvarchar(1000)", "nvarchar(250)", "int", "int", "nvarchar(250)" },
                values: new object[,]
                {
                    { 1, "Innledende planlegging og koordinering av 5-års revisjon.", "Oppstart", 1, 1, "Oppstart" },
                    { 2, "Vurdering av miljøpåvirkning og oppdatering av miljødokumentasjon.", "Miljøvurdering", 1, 2, "Miljøvurdering" },
                    { 3, "Vurdering av brannsikkerhet og oppdatering av brannsikkerhetsdokumentasjon.", "Brannvurdering", 1, 3, "Brannvurdering" },
                    { 4, "Oppdatering av alle figurer i godkjenningsdokumentene.", "Oppdatering av figurer", 1, 4, "Oppdatering av figurer" },
                    { 5, "Vurdering av om grunnlaget for godkjenning fortsatt er gyldig.", "Grunnlaget for godkjenning", 1, 5, "Grunnlaget for godkjenning" },
                    { 6, "Gjennomgang av resultater fra overvåkende kontroll og vurdering av justeringer.", "Overvåkende kontroll", 1, 6, "Overvåkende kontroll" },
                    { 7, "Verifisering av CE-merking og tilhørende dokumentasjon.", "CE-merking", 1, 7, "CE-merking" },
                    { 8, "Revisjon og oppdatering av hoveddokument, vedlegg og tilhørende dokumentasjon.", "Revisjon av godkjenningsdokumenter", 1, 8, "Revisjon av godkjenningsdokumenter" },
                    { 9, "Sluttkontroll, godkjenning og utstedelse av revidert godkjenning.", "Sluttkontroll og utstedelse", 1, 9, "Sluttkontroll og utstedelse" }
                });

            // Seeds twenty-nine tasks, where the last value in each row is the template section
            // Id. Order restarts at 1 in every section: section 1 holds tasks 1 to 6 with Order 1
            // to 6, and section 8 holds tasks 18 to 26 with Order 1 to 9. ExternalDescription is
            // null in every row. AssignedTo is "IXVINEX" except for task 1 ("Innehaver") and task
            // 28 ("Prosjektleder"). Only task 28 has ProjectLeaderApproved true, and only task 29
            // has QualityAssurerApproved true.
            migrationBuilder.InsertData(
                table: "RevisionChecklistTemplateTasks",
                columns: new[] { "Id", "AssignedTo", "Description", "ExternalDescription", "Order", "ProjectLeaderApproved", "QualityAssurerApproved", "RevisionChecklistTemplateSectionId" },
                columnTypes: new[] { "int", "nvarchar(200)", "nvarchar(500)", "nvarchar(500)", "int", "bit", "bit", "int" },
                values: new object[,]
                {
                    { 1, "Innehaver", "Skjema for 5-års revisjon", null, 1, false, false, 1 },
                    { 2, "IXVINEX", "Informer fagkoordinator og bestem kvalitetssikrer", null, 2, false, false, 1 },
                    { 3, "IXVINEX", "Send ut informasjon til innehaver", null, 3, false, false, 1 },
                    { 4, "IXVINEX", "Motta svar fra innehaver", null, 4, false, false, 1 },
                    { 5, "IXVINEX", "Vurder behov for oppdatering", null, 5, false, false, 1 },
                    { 6, "IXVINEX", "Planlegg revisjonsarbeid", null, 6, false, false, 1 },
                    { 7, "IXVINEX", "Gjennomfør miljøvurdering (miljo@institute.example)", null, 1, false, false, 2 },
                    { 8, "IXVINEX", "Vurder miljøpåvirkning", null, 2, false, false, 2 },
                    { 9, "IXVINEX", "Oppdater miljødokumentasjon", null, 3, false, false, 2 },
                    { 10, "IXVINEX", "Gjennomfør brannvurdering (brann@institute.example)", null, 1, false, false, 3 },
                    { 11, "IXVINEX", "Vurder brannsikkerhet", null, 2, false, false, 3 },
                    { 12, "IXVINEX", "Oppdater brannsikkerhetsdokumentasjon", null, 3, false, false, 3 },
                    { 13, "IXVINEX", "Oppdater alle figurer i godkjenningsdokumenter", null, 1, false, false, 4 },
                    { 14, "IXVINEX", "Vurder om grunnlaget for godkjenning fortsatt er gyldig", null, 1, false, false, 5 },
                    { 15, "IXVINEX", "Gjennomgå resultater fra overvåkende kontroll", null, 1, false, false, 6 },
                    { 16, "IXVINEX", "Vurder behov for justeringer", null, 2, false, false, 6 },
                    { 17, "IXVINEX", "Verifiser CE-merking og dokumentasjon", null, 1, false, false, 7 },
                    { 18, "IXVINEX", "Revidere hoveddokument", null, 1, false, false, 8 },
                    { 19, "IXVINEX", "Revidere vedlegg", null, 2, false, false, 8 },
                    { 20, "IXVINEX", "Oppdatere produktliste", null, 3, false, false, 8 },
                    { 21, "IXVINEX", "Kontrollere referanser", null, 4, false, false, 8 },
                    { 22, "IXVINEX", "Oppdatere standardreferanser", null, 5, false, false, 8 },
                    { 23, "IXVINEX", "Revidere tekniske spesifikasjoner", null, 6, false, false, 8 },
                    { 24, "IXVINEX", "Oppdatere testrapporter", null, 7, false, false, 8 },
                    { 25, "IXVINEX", "Kontrollere språk og formatering", null, 8, false, false, 8 },
                    { 26, "IXVINEX", "Finalisere dokumentasjon", null, 9, false, false, 8 },
                    { 27, "IXVINEX", "Gjennomføre sluttkontroll", null, 1, false, false, 9 },
                    { 28, "Prosjektleder", "Godkjenne revisjon", null, 2, true, false, 9 },
                    { 29, "IXVINEX", "Utstede revidert godkjenning", null, 3, false, true, 9 }
                });

            // The child-table indexes are added after the seed rows, and since they are
            // non-unique, the seeded data cannot violate them. This one lets the sections of one
            // checklist be found and read in SectionNumber order.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklistSections_RevisionChecklistId_SectionNumber",
                table: "RevisionChecklistSections",
                columns: new[] { "RevisionChecklistId", "SectionNumber" });

            // Applies the same pattern to tasks: one seek per section returns its tasks in Order
            // sequence, and equal Order values are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklistTasks_SectionId_Order",
                table: "RevisionChecklistTasks",
                columns: new[] { "SectionId", "Order" });

            // Through this index, the seeded template 1 yields its sections as SectionNumber 1
            // through 9.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklistTemplateSections_RevisionChecklistTemplateId_SectionNumber",
                table: "RevisionChecklistTemplateSections",
                columns: new[] { "RevisionChecklistTemplateId", "SectionNumber" });

            // For the seeded data, reading template section 8 through this index yields tasks 18
            // to 26 in Order 1 to 9.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklistTemplateTasks_RevisionChecklistTemplateSectionId_Order",
                table: "RevisionChecklistTemplateTasks",
                columns: new[] { "RevisionChecklistTemplateSectionId", "Order" });
        }
    }
}
