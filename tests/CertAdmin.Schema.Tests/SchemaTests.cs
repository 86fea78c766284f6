/*
 * Checks that creating the schema on SQLite seeds one revision checklist template with nine
 * sections and 29 tasks. It also checks that the SQL Server create script has the approvals table,
 * the discriminator column and a filtered unique index.
 */
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class SchemaTests
{
    [Fact]
    public void Schema_is_created_on_sqlite_with_the_seeded_template_and_scripted_for_sql_server()
    {
        using var db = new TestDb();
        using var context = db.New();
        var template = context.RevisionChecklistTemplates
            .Include(t => t.Sections).ThenInclude(s => s.Tasks)
            .Single();
        Assert.Equal("Standard 5-års revisjon", template.Name);
        Assert.Equal(9, template.Sections.Count);
        Assert.Equal(29, template.Sections.Sum(s => s.Tasks.Count));

        using var sqlServer = TestDb.SqlServer();
        var script = sqlServer.Database.GenerateCreateScript();
        Assert.Contains("CREATE TABLE [Approvals]", script);
        Assert.Contains("[Discriminator] nvarchar(128) NOT NULL", script);
        Assert.Contains("CREATE UNIQUE INDEX [IX_Approvals_ApprovalTypeId_Number] ON [Approvals] ([ApprovalTypeId], [Number]) WHERE [ApprovalTypeId] = 3;", script);
        // Each table's statement, up to its first semicolon, gives one entry per cascading
        // reference, such as [RevisionChecklists] -> [Approvals]. A repeated entry would mean two
        // cascade paths from one table to another.
        var cascades = script.Split("CREATE TABLE ").Skip(1).SelectMany(table =>
            Regex.Matches(table[..table.IndexOf(';')], @"REFERENCES (\[\w+\]) \([^)]*\) ON DELETE CASCADE")
                .Select(m => table[..table.IndexOf(' ')] + " -> " + m.Groups[1].Value));
        Assert.Empty(cascades.GroupBy(c => c).Where(g => g.Count() > 1).Select(g => g.Key));
    }
}
