/*
 * Checks the audit rows that saves through CertContext write for the Approvals table. One test
 * traces an insert, an update and a delete. The other makes sure that a save which fails leaves no
 * row.
 */
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class AuditTests
{
    [Fact]
    public void Insert_update_and_delete_of_an_approval_are_stored_as_audit_rows()
    {
        using var db = new TestDb();
        var approval = TestDb.Approval("TG 100");
        // One context runs all three saves, so the same tracked approval is inserted, changed and
        // removed.
        using (var context = db.New())
        {
            context.Add(approval);
            context.SaveChanges();
            approval.Name = "Nytt navn";
            context.SaveChanges();
            context.Remove(approval);
            context.SaveChanges();
        }

        using var read = db.New();
        // Writing audit rows creates no audit rows for the audit table itself.
        Assert.DoesNotContain(read.AuditEvents, e => e.TableName == "AuditEvents");
        var rows = read.AuditEvents.Where(e => e.TableName == "Approvals").OrderBy(e => e.Id).ToList();
        Assert.Equal(["Insert", "Update", "Delete"], rows.Select(e => e.Action));
        Assert.All(rows, e => Assert.Equal($"{{\"Id\":{approval.Id}}}", e.PrimaryKey));
        // An insert stores no old values and a delete stores no new values, each written as {}. An
        // update stores only the changed Name.
        Assert.Equal("{}", rows[0].OldValues);
        Assert.Equal("{\"Name\":\"Godkjenning TG 100\"}", rows[1].OldValues);
        Assert.Equal("{\"Name\":\"Nytt navn\"}", rows[1].NewValues);
        Assert.Equal("{}", rows[2].NewValues);
        Assert.Equal(Environment.UserName, rows[0].ChangedBy);
    }

    [Fact]
    public void A_failed_save_leaves_no_audit_row_behind()
    {
        using var db = new TestDb();
        using (var context = db.New())
        {
            var approval = context.Add(TestDb.Approval(null)).Entity;
            Assert.Throws<DbUpdateException>(() => context.SaveChanges());
            // The same tracked entity is corrected and saved again. Exactly one Approvals row
            // below shows the failed attempt left no row.
            approval.Number = "TG 100";
            context.SaveChanges();
        }

        using var read = db.New();
        Assert.Single(read.AuditEvents, e => e.TableName == "Approvals");
    }
}
