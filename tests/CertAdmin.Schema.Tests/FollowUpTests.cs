/*
 * Checks that a follow-up reads back with its product, type, result, officer and manufacturer, and
 * that removing the product also removes the follow-up.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class FollowUpTests
{
    [Fact]
    public void A_follow_up_of_a_product_reads_back_and_goes_with_the_product()
    {
        using var db = new TestDb();
        // The follow-up and its result share this type object, so both point at the one inserted
        // type row.
        var type = new FollowUpType { Name = "Inspeksjon", Code = "INS" };
        db.Save(new FollowUp
        {
            Product = new Product { Name = "Vindu V1" },
            Type = type,
            Result = new FollowUpResult { Name = "Godkjent", Type = type },
            Officer = new Employee { FirstName = "Ida", LastName = "Inspektør" },
            Manufacturer = new Company { Name = "Produsent AS" },
            PlannedDate = new DateTime(2026, 3, 1)
        });

        using (var context = db.New())
        {
            var read = context.FollowUps.Include(f => f.Product).Include(f => f.Type).Include(f => f.Result)
                .Include(f => f.Officer).Include(f => f.Manufacturer).Single();
            Assert.Equal(("Vindu V1", "INS", "Godkjent"), (read.Product.Name, read.Type.Code, read.Result.Name));
            Assert.Equal(("Ida", "Produsent AS"), (read.Officer.FirstName, read.Manufacturer.Name));
            // The product is removed in the same context that read the follow-up. The empty
            // FollowUps set checked afterwards shows that the delete carried over to the
            // follow-up.
            context.Remove(context.Products.Single());
            context.SaveChanges();
        }
        using var after = db.New();
        Assert.Empty(after.FollowUps);
    }
}
