/*
 * Checks how approvals link to one another through ApprovalDuplicate and ApprovalCoverage rows,
 * saving through TestDb and reading back in a fresh context. One test reads both kinds of link
 * from each end. The other shows that each ordered pair is accepted once, and that a coverage row
 * disappears along with its covered approval.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class ApprovalLinkTests
{
    [Fact]
    public void Duplicate_and_coverage_links_read_back_from_both_approvals()
    {
        using var db = new TestDb();
        ProductApproval main = TestDb.Approval("TG 1"), duplicate = TestDb.Approval("TG 2"), covering = TestDb.Approval("TG 3");
        db.Save(
            new ApprovalDuplicate { MainCertificate = main, DuplicateCertificate = duplicate, CreatedBy = "ola" },
            new ApprovalCoverage { CoveringApproval = covering, CoveredCertificate = main, CreatedBy = "ola" });

        // A new context fills the navigations from the database, not from the objects tracked
        // during the save.
        using var context = db.New();
        var read = context.Approvals
            .Include(a => a.Duplicates).ThenInclude(d => d.DuplicateCertificate)
            .Include(a => a.CoveredBy).ThenInclude(c => c.CoveringApproval)
            .Single(a => a.Id == main.Id);
        Assert.Equal("TG 2", Assert.Single(read.Duplicates).DuplicateCertificate.Number);
        Assert.Equal("TG 3", Assert.Single(read.CoveredBy).CoveringApproval.Number);
        // The covering approval sees the same coverage row from its own side, through
        // CoveredCertificates.
        var coveringRead = context.Approvals.Include(a => a.CoveredCertificates).Single(a => a.Id == covering.Id);
        Assert.Equal(main.Id, Assert.Single(coveringRead.CoveredCertificates).CoveredCertificateId);
    }

    [Fact]
    public void A_pair_is_linked_once_and_coverage_goes_with_the_covered_approval()
    {
        using var db = new TestDb();
        ProductApproval a = TestDb.Approval("TG 1"), b = TestDb.Approval("TG 2");
        db.Save(a, b);

        db.Save(new ApprovalDuplicate { MainCertificateId = a.Id, DuplicateCertificateId = b.Id });
        Assert.Throws<DbUpdateException>(() => db.Save(new ApprovalDuplicate { MainCertificateId = a.Id, DuplicateCertificateId = b.Id }));
        // The reversed pair is a different key and is accepted, so a pair can be linked once in
        // each direction.
        db.Save(new ApprovalDuplicate { MainCertificateId = b.Id, DuplicateCertificateId = a.Id });

        db.Save(new ApprovalCoverage { CoveringApprovalId = a.Id, CoveredCertificateId = b.Id });
        Assert.Throws<DbUpdateException>(() => db.Save(new ApprovalCoverage { CoveringApprovalId = a.Id, CoveredCertificateId = b.Id }));

        using (var context = db.New())
        {
            // The duplicate rows are removed in bulk first. That leaves the coverage row as the
            // only link that still touches b.
            context.ApprovalDuplicates.ExecuteDelete();
            context.Remove(context.Approvals.Single(x => x.Id == b.Id));
            context.SaveChanges();
        }
        using var read = db.New();
        // The coverage row naming b as covered was removed along with b.
        Assert.Empty(read.ApprovalCoverages);
    }
}
