using System;
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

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
            // CertRevisionId and CreateUserId are plain int columns with no foreign key, so the
            // database does not check that the revision or user exists or block deleting them.
            // Every Checked flag is a non-null bit, so an unanswered check is stored as false.
            // Each Notes column is nullable, so a missing note is null rather than an empty
            // string.
            migrationBuilder.CreateTable(
                name: "RevisionChecklists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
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
                    table.PrimaryKey("PK_RevisionChecklists", x => x.Id);
                });

            // Non-unique index: a revision may hold any number of checklists, one per review pass,
            // since nothing here limits entries per CertRevisionId.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklists_CertRevisionId",
                table: "RevisionChecklists",
                column: "CertRevisionId");

            // Composite index on CertRevisionId then CreateTime lets lookups for one revision be
            // filtered or ordered by creation time without a sort. Its leading column already
            // serves equality lookups on CertRevisionId alone, so the single-column index above
            // overlaps it.
            migrationBuilder.CreateIndex(
                name: "IX_RevisionChecklists_CertRevisionId_CreateTime",
                table: "RevisionChecklists",
                columns: new[] { "CertRevisionId", "CreateTime" });
        }
    }
}
