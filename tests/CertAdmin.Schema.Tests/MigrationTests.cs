/*
 * Generates the SQL Server migration scripts and checks the AddRevisionChecklist migration. Going
 * up, it must create the six checklist tables, link checklists to approvals with a cascading key
 * and seed 29 template tasks. Going down to 0, it must drop all six tables.
 */
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class MigrationTests
{
    private static readonly string[] Tables =
    [
        "RevisionChecklists", "RevisionChecklistSections", "RevisionChecklistTasks",
        "RevisionChecklistTemplates", "RevisionChecklistTemplateSections", "RevisionChecklistTemplateTasks"
    ];

    [Fact]
    public void AddRevisionChecklist_creates_the_six_checklist_tables_with_the_template_and_drops_them_again()
    {
        using var context = TestDb.SqlServer();
        var migrator = context.GetService<IMigrator>();

        var up = migrator.GenerateScript();
        Assert.All(Tables, table => Assert.Contains($"CREATE TABLE [{table}]", up));
        Assert.Contains("CONSTRAINT [FK_RevisionChecklists_Approvals_ApprovalId] FOREIGN KEY ([ApprovalId]) REFERENCES [Approvals] ([Id]) ON DELETE CASCADE", up);
        var tasks = up[up.IndexOf("INSERT INTO [RevisionChecklistTemplateTasks]")..];
        // Only the first task insert is counted, up to its semicolon. Each row begins a line with
        // a parenthesis and a number, and the first row also has VALUES before it.
        Assert.Equal(29, Regex.Count(tasks[..tasks.IndexOf(';')], @"^(VALUES )?\(\d+, ", RegexOptions.Multiline));

        var down = migrator.GenerateScript("20260216105957_AddRevisionChecklist", "0");
        Assert.All(Tables, table => Assert.Contains($"DROP TABLE [{table}];", down));
    }
}
