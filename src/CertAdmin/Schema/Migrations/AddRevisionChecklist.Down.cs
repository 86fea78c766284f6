/*
 * Reverses the AddRevisionChecklist migration by dropping six revision checklist tables, removing
 * the task tables first, then the section tables, then the checklist and template tables.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable enable

namespace CertAdmin.Schema.Migrations
{
    public partial class AddRevisionChecklist : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "RevisionChecklistTasks");

            migrationBuilder.DropTable(
                name: "RevisionChecklistTemplateTasks");

            migrationBuilder.DropTable(
                name: "RevisionChecklistSections");

            migrationBuilder.DropTable(
                name: "RevisionChecklistTemplateSections");

            // The checklist and template tables are dropped last, after every table whose name
            // extends theirs.
            migrationBuilder.DropTable(
                name: "RevisionChecklists");

            migrationBuilder.DropTable(
                name: "RevisionChecklistTemplates");
        }
    }
}
