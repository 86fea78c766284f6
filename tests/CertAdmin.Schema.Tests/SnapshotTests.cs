/*
 * Checks approval snapshots and snapshot counts. One snapshot and three counts in different
 * categories are saved, and a repeated count is refused. Deleting the approval removes its
 * snapshot.
 */
using CertAdmin.Schema.Model;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class SnapshotTests
{
    private static readonly DateTime Date = new(2026, 1, 1);

    /// <summary>
    /// Builds a TG count of one on the shared date, so two counts with the same category and group
    /// id are duplicates.
    /// </summary>
    private static ApprovalSnapshotCount Count(ApprovalSnapshotCategory category, int? groupId = null) => new()
    {
        SnapshotDate = Date, Category = category, ApprovalTypeId = ApprovalTypeId.TG, GroupId = groupId, Count = 1
    };

    [Fact]
    public void Snapshots_and_counts_read_back_counts_are_unique_and_snapshots_go_with_the_approval()
    {
        using var db = new TestDb();
        var approval = TestDb.Approval("TG 1");
        db.Save(
            new ApprovalSnapshot { Approval = approval, ApprovalTypeId = ApprovalTypeId.TG, ApprovalStatusId = 1, SnapshotDate = Date },
            Count(ApprovalSnapshotCategory.ApprovalType), Count(ApprovalSnapshotCategory.ProductGroup, 5), Count(ApprovalSnapshotCategory.CprGroup, 5));
        // Date, category, type and group all match the product group count saved above, so this
        // one is refused. The CprGroup count with the same group 5 was accepted, so the category
        // is part of the unique key.
        Assert.Throws<DbUpdateException>(() => db.Save(Count(ApprovalSnapshotCategory.ProductGroup, 5)));

        using (var context = db.New())
        {
            Assert.Equal(approval.Id, context.ApprovalSnapshots.Single(s => s.SnapshotDate == Date).ApprovalId);
            Assert.Equal(3, context.ApprovalSnapshotCounts.Where(c => c.SnapshotDate == Date).Select(c => c.Category).Distinct().Count());
            context.Remove(context.Approvals.Single());
            context.SaveChanges();
        }
        using var after = db.New();
        Assert.Empty(after.ApprovalSnapshots);
    }
}
