/*
 * Checks how grid view templates and their shares are stored. The first test saves a public
 * template with one share and reads it back in a fresh context. The second checks two unique rules
 * and the cascade from a template to its shares. Each Save runs in its own context, so every
 * assertion reads from the SQLite database rather than from tracked objects.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class GridViewTemplateTests
{
    [Fact]
    public void A_public_template_reads_back_with_its_share()
    {
        using var db = new TestDb();
        // The owner and the shared employee are new, and they are inserted together with the
        // template in a single SaveChanges.
        db.Save(new GridViewTemplate
        {
            OwnerEmployee = new Employee { FirstName = "Eva", LastName = "Eier" },
            StorageKey = "approvals", Name = "Mine godkjenninger", PayloadJson = "{}",
            Visibility = GridViewTemplateVisibility.Public,
            Shares = [new GridViewTemplateShare { Employee = new Employee { FirstName = "Kim", LastName = "Kollega" } }]
        });

        using var context = db.New();
        // The context is fresh and tracks nothing, so the owner and the shares stay unloaded
        // without these Include calls.
        var read = context.GridViewTemplates.Include(t => t.OwnerEmployee).Include(t => t.Shares).ThenInclude(s => s.Employee).Single();
        Assert.Equal((GridViewTemplateVisibility.Public, "Eva"), (read.Visibility, read.OwnerEmployee.FirstName));
        Assert.Equal("Kim", Assert.Single(read.Shares).Employee.FirstName);
    }

    [Fact]
    public void Names_are_unique_per_owner_and_key_shares_per_employee_and_shares_go_with_the_template()
    {
        using var db = new TestDb();
        Employee owner = new() { FirstName = "Eva", LastName = "Eier" }, colleague = new() { FirstName = "Kim", LastName = "Kollega" };
        var template = new GridViewTemplate { OwnerEmployee = owner, StorageKey = "approvals", Name = "Mine", PayloadJson = "{}" };
        db.Save(template, colleague, new GridViewTemplateShare { GridViewTemplate = template, Employee = colleague });

        // Owner, storage key and name all match the first template, so the database refuses this
        // one.
        Assert.Throws<DbUpdateException>(() => db.Save(new GridViewTemplate { OwnerEmployeeId = owner.Id, StorageKey = "approvals", Name = "Mine", PayloadJson = "{}" }));
        // Only the storage key differs, and this insert goes through: names are unique per owner
        // and key, not per owner alone.
        db.Save(new GridViewTemplate { OwnerEmployeeId = owner.Id, StorageKey = "companies", Name = "Mine", PayloadJson = "{}" });
        // A second share linking the same template and employee is refused.
        Assert.Throws<DbUpdateException>(() => db.Save(new GridViewTemplateShare { GridViewTemplateId = template.Id, EmployeeId = colleague.Id }));

        using (var context = db.New())
        {
            // The shares are not loaded here, so their removal is left to the database cascade.
            context.Remove(context.GridViewTemplates.Single(t => t.Id == template.Id));
            context.SaveChanges();
        }
        using var after = db.New();
        Assert.Empty(after.GridViewTemplateShares);
    }
}
