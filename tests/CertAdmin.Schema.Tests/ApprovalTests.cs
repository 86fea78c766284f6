/*
 * Saves approvals through TestDb and reads them back in a new context to check how product
 * approvals, person approvals and fees are mapped. Together the tests cover the lookup rows an
 * approval points to, its join-table collections, the required and unique rules on Number and
 * Name, the two approval subtypes sharing the Approvals set, and the price-code rule on fees. Each
 * failing save is expected to surface as a DbUpdateException.
 */
using CertAdmin.Schema.Model;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class ApprovalTests
{
    [Fact]
    public void A_product_approval_reads_back_with_its_companies_groups_standard_numbers_and_product()
    {
        using var db = new TestDb();
        // This test never sets the type, status or frequencies asserted below. Those values come
        // from what TestDb.Approval and TestDb put in place.
        var approval = TestDb.Approval("TG 20");
        approval.Issuer = new Company { Name = "Sertifiseringsorgan AS" };
        approval.Holder = new Company { Name = "Produsent AS" };
        // Each collection holds a join row whose target is also new, so the single Save below
        // inserts the targets, the join rows and the approval together.
        approval.ProductApprovalProductGroups = [new() { ProductGroup = new ProductGroup { Name = "Vinduer" } }];
        approval.ProductApprovalCprGroups = [new() { CprGroup = new CprGroup { Name = "Glass" } }];
        approval.ProductApprovalProductStandards = [new() { ProductStandard = new ProductStandard { Name = "NS-EN 14351-1" } }];
        approval.ProductApprovalNobbs = [new() { Nobb = new Nobb { Number = "12345678" } }];
        approval.ProductApprovalNrfs = [new() { Nrf = new Nrf { Number = "7654321" } }];
        approval.ProductApprovalGtins = [new() { Gtin = new Gtin { Number = "7090000000001" } }];
        approval.Products = [new Product { Name = "Vindu V1" }];
        db.Save(approval);

        using var context = db.New();
        // OfType narrows the shared Approvals set to product approvals. Every navigation that is
        // asserted is included explicitly.
        var read = context.Approvals.OfType<ProductApproval>()
            .Include(a => a.ApprovalType).Include(a => a.ApprovalStatus).Include(a => a.Issuer).Include(a => a.Holder)
            .Include(a => a.ControlFrequency).Include(a => a.InspectionFrequency)
            .Include(a => a.ProductApprovalProductGroups).ThenInclude(g => g.ProductGroup)
            .Include(a => a.ProductApprovalCprGroups).ThenInclude(g => g.CprGroup)
            .Include(a => a.ProductApprovalProductStandards).ThenInclude(s => s.ProductStandard)
            .Include(a => a.ProductApprovalNobbs).ThenInclude(n => n.Nobb)
            .Include(a => a.ProductApprovalNrfs).ThenInclude(n => n.Nrf)
            .Include(a => a.ProductApprovalGtins).ThenInclude(n => n.Gtin)
            .Include(a => a.Products)
            .Single();
        Assert.Equal(("TG", "Gyldig"), (read.ApprovalType.Code, read.ApprovalStatus.Name));
        Assert.Equal(("Sertifiseringsorgan AS", "Produsent AS"), (read.Issuer.Name, read.Holder.Name));
        Assert.Equal(("Årlig", "Årlig"), (read.ControlFrequency.Name, read.InspectionFrequency.Name));
        Assert.Equal("Vinduer", Assert.Single(read.ProductApprovalProductGroups).ProductGroup.Name);
        Assert.Equal("Glass", Assert.Single(read.ProductApprovalCprGroups).CprGroup.Name);
        Assert.Equal("NS-EN 14351-1", Assert.Single(read.ProductApprovalProductStandards).ProductStandard.Name);
        Assert.Equal("12345678", Assert.Single(read.ProductApprovalNobbs).Nobb.Number);
        Assert.Equal("7654321", Assert.Single(read.ProductApprovalNrfs).Nrf.Number);
        Assert.Equal("7090000000001", Assert.Single(read.ProductApprovalGtins).Gtin.Number);
        Assert.Equal("Vindu V1", Assert.Single(read.Products).Name);
    }

    [Fact]
    public void Number_and_name_are_required_and_numbers_are_unique_only_among_ETA_approvals()
    {
        using var db = new TestDb();
        // Approval(null) leaves Number empty, and the second case has its Name cleared. Both saves
        // are refused.
        var withoutNumber = TestDb.Approval(null);
        var withoutName = TestDb.Approval("TG 1");
        withoutName.Name = null;
        Assert.Throws<DbUpdateException>(() => db.Save(withoutNumber));
        Assert.Throws<DbUpdateException>(() => db.Save(withoutName));

        // This save succeeds after the two failures, so a failed Save leaves nothing behind for
        // the next one. The two plain approvals both numbered 1234 are accepted, but a second
        // ETA-20/0001 of type ETA is refused. Number is therefore unique only among ETA approvals.
        db.Save(TestDb.Approval("ETA-20/0001", ApprovalTypeId.ETA), TestDb.Approval("1234"), TestDb.Approval("1234"));
        Assert.Throws<DbUpdateException>(() => db.Save(TestDb.Approval("ETA-20/0001", ApprovalTypeId.ETA)));
    }

    [Fact]
    public void A_person_certification_reads_back_beside_a_product_approval()
    {
        using var db = new TestDb();
        var discipline = new ApprovalDiscipline { Name = "Sveising" };
        // The discipline and the standard are single objects used by several entities below. Each
        // is inserted once, and all of those entities refer to that one row.
        var standard = new ApprovalStandard { Name = "NS-EN ISO 9606-1", ApprovalDiscipline = discipline };
        // The Person approval type row is saved in the same call, because the PersonApproval below
        // refers to it only through ApprovalTypeId.
        db.Save(
            new ApprovalType { Id = ApprovalTypeId.Person, Name = "Personsertifisering", Code = "P" },
            TestDb.Approval("TG 1"),
            new PersonApproval
            {
                Number = "P 1", Name = "Sveisesertifikat", ApprovalTypeId = ApprovalTypeId.Person, ApprovalStatusId = 1,
                CertifiedPerson = new CertifiedPerson { FirstName = "Ola", LastName = "Sveiser" },
                Employer = new Company { Name = "Sveis AS" },
                Standard = standard,
                Level = new ApprovalLevel { Level = "2", Standard = standard },
                ApprovalDiscipline = discipline,
                PersonApprovalScopes = [new() { Scope = new Scopes { Name = "Stumpsveis", ApprovalDisciplines = discipline } }]
            });

        using var context = db.New();
        // Ordering by Number puts P 1 before TG 1. The first row must therefore come back as a
        // PersonApproval and the second as a ProductApproval, which shows that both subtypes are
        // read from the one Approvals set.
        Assert.Collection(context.Approvals.OrderBy(a => a.Number),
            a => Assert.IsType<PersonApproval>(a),
            a => Assert.IsType<ProductApproval>(a));
        var read = context.Approvals.OfType<PersonApproval>()
            .Include(a => a.CertifiedPerson).Include(a => a.Employer).Include(a => a.Standard)
            .Include(a => a.Level).Include(a => a.ApprovalDiscipline)
            .Include(a => a.PersonApprovalScopes).ThenInclude(s => s.Scope)
            .Single();
        Assert.Equal(("Ola", "Sveis AS"), (read.CertifiedPerson.FirstName, read.Employer.Name));
        Assert.Equal(("NS-EN ISO 9606-1", "2", "Sveising"), (read.Standard.Name, read.Level.Level, read.ApprovalDiscipline.Name));
        Assert.Equal("Stumpsveis", Assert.Single(read.PersonApprovalScopes).Scope.Name);
    }

    [Fact]
    public void A_fee_reads_back_by_type_and_needs_a_price_code()
    {
        using var db = new TestDb();
        // The TG fee, which has a price code, saves. The ETA fee without one is refused, so
        // PriceCode is required.
        db.Save(new ApprovalFee { ApprovalTypeId = ApprovalTypeId.TG, PriceCode = "TG-A", Fee = 15000, Interval = 1 });
        Assert.Throws<DbUpdateException>(() => db.Save(new ApprovalFee { ApprovalTypeId = ApprovalTypeId.ETA, Fee = 1 }));

        using var context = db.New();
        // Filtering by type finds the single TG fee. The ApprovalType include supplies the code
        // checked below.
        var fee = context.ApprovalFees.Include(f => f.ApprovalType).Single(f => f.ApprovalTypeId == ApprovalTypeId.TG);
        Assert.Equal(("TG-A", 15000, "TG"), (fee.PriceCode, fee.Fee, fee.ApprovalType.Code));
    }
}
