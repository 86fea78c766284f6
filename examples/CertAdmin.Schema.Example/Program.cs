/*
 * Seeds an in-memory SQLite database through CertContext and prints what a second context reads
 * back. The first context creates the schema, saves the lookup rows, and then saves two product
 * approvals whose holders are new companies. The second context lists the approvals with their
 * holder and status, then the revision template sections and the audit rows. Neither template
 * sections nor audit rows are added here, so any that print come from EnsureCreated or from the
 * saves.
 */
using CertAdmin.Schema.Model;
using CertAdmin.Schema.Utility;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

// SQLite in memory stands in for SQL Server here; the database lives as long as the connection.
using var connection = new SqliteConnection("DataSource=:memory:");
// The connection is opened here and stays open across both contexts. Closing it would drop the
// in-memory database, and the second context would then find nothing.
connection.Open();
var options = new DbContextOptionsBuilder<CertContext>().UseSqlite(connection).Options;

using (var context = new CertContext(options))
{
    context.Database.EnsureCreated();
    context.AddRange(
        new ApprovalType { Id = ApprovalTypeId.TG, Name = "Teknisk godkjenning", Code = "TG" },
        new ApprovalStatus { Id = 1, Name = "Gyldig" },
        new FollowUpFrequency { Id = 1, Name = "Årlig", Frequency = 1, Interval = 12 });
    context.SaveChanges();

    foreach (var (number, holder) in new[] { ("TG 2001", "Vindu AS"), ("TG 2002", "Dør AS") })
    {
        context.Add(new ProductApproval
        {
            Number = number, Name = $"Godkjenning {number}", ApprovalTypeId = ApprovalTypeId.TG,
            ApprovalStatusId = 1, InspectionFrequencyId = 1, ControlFrequencyId = 1,
            Holder = new Company { Name = holder }
        });
    }
    context.SaveChanges();
}

// A new context starts with an empty change tracker, so everything printed below is read from the
// database.
using (var context = new CertContext(options))
{
    Console.WriteLine("Approvals:");
    foreach (var approval in context.Approvals.Include(a => a.Holder).Include(a => a.ApprovalStatus).OrderBy(a => a.Number))
        Console.WriteLine($"  {approval.Number}  holder: {approval.Holder.Name}  status: {approval.ApprovalStatus.Name}");

    Console.WriteLine("Revision template sections:");
    foreach (var section in context.RevisionChecklistTemplateSections.OrderBy(s => s.SectionNumber))
        Console.WriteLine($"  {section.SectionNumber}. {section.Title}");

    Console.WriteLine("Audit rows:");
    foreach (var row in context.AuditEvents.OrderBy(e => e.Id))
        Console.WriteLine($"  {row.TableName,-20} {row.Action,-7} {row.PrimaryKey}");
}
