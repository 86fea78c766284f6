/*
 * Checks the people model on SQLite. Companies read back with their parent, their addresses and
 * their contact links. Employees keep their roles and their head of research relation. Employees,
 * persons and certified persons come from one People set and are told apart by the discriminator.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class PeopleTests
{
    [Fact]
    public void Companies_and_people_read_back_with_their_links_and_kinds()
    {
        using var db = new TestDb();
        var contact = new Person { FirstName = "Kari", LastName = "Kontakt" };
        var company = new Company
        {
            Name = "Datter AS",
            Parent = new Company { Name = "Konsern AS" },
            Addresses = [new Address { Address1 = "Gata 1", City = "Oslo", AddressType = new AddressType { Name = "Post" } }],
            ContactPersons = [new CompanyPerson { Person = contact, Email = "kari@datter.example" }]
        };
        var employee = new Employee { FirstName = "Ola", LastName = "Ansatt", EmployeeRoles = [new EmployeeRole { Role = new Role { Name = "Saksbehandler" } }] };
        // Saving the company also inserts its parent company, its address type and its contact
        // person through the navigations.
        db.Save(company, employee, new CertifiedPerson { FirstName = "Per", LastName = "Sertifisert" });
        // A second link with the same company, person and email is refused by the database.
        Assert.Throws<DbUpdateException>(() => db.Save(new CompanyPerson { CompanyId = company.Id, PersonId = contact.Id, Email = "kari@datter.example" }));

        using var context = db.New();
        var read = context.Companies.Include(c => c.Parent).Include(c => c.Addresses).ThenInclude(a => a.AddressType)
            .Include(c => c.ContactPersons).ThenInclude(cp => cp.Person)
            .Single(c => c.Id == company.Id);
        Assert.Equal("Konsern AS", read.Parent.Name);
        Assert.Equal("Post", Assert.Single(read.Addresses).AddressType.Name);
        var link = Assert.Single(read.ContactPersons);
        Assert.Equal(("Kari", "kari@datter.example"), (link.Person.FirstName, link.Email));
        Assert.Equal("Saksbehandler", context.Employees.Include(e => e.EmployeeRoles).ThenInclude(r => r.Role).Single().EmployeeRoles.Single().Role.Name);
        // Ordering by last name gives Ansatt, Kontakt and then Sertifisert, so the expected types
        // follow that order. The plain Person row is the contact that was saved through the
        // company.
        var people = context.People.OrderBy(p => p.LastName).ToList();
        Assert.Equal([typeof(Employee), typeof(Person), typeof(CertifiedPerson)], people.Select(p => p.GetType()));
        Assert.Equal(["Employee", "Person", "CertifiedPerson"], people.Select(p => p.Discriminator));
    }

    [Fact]
    public void An_employee_is_among_the_subordinates_of_its_head_of_research()
    {
        using var db = new TestDb();
        var head = new Employee { FirstName = "Kari", LastName = "Leder" };
        // Only the subordinate is passed to Save. The head is inserted through its HeadOfResearch
        // navigation and gets its Id there, which the query below uses.
        db.Save(new Employee { FirstName = "Per", LastName = "Ansatt", HeadOfResearch = head });

        using var context = db.New();
        var read = context.Employees.Include(e => e.Subordinates).Single(e => e.Id == head.Id);
        Assert.Equal("Per", Assert.Single(read.Subordinates).FirstName);
    }
}
