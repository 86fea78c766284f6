using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class PeopleTests
{
    [Fact]
    public void An_employee_is_among_the_subordinates_of_its_head_of_research()
    {
        using var db = new TestDb();
        var head = new Employee { FirstName = "Kari", LastName = "Leder" };
        db.Save(new Employee { FirstName = "Per", LastName = "Ansatt", HeadOfResearch = head });

        using var context = db.New();
        var read = context.Employees.Include(e => e.Subordinates).Single(e => e.Id == head.Id);
        Assert.Equal("Per", Assert.Single(read.Subordinates).FirstName);
    }
}
