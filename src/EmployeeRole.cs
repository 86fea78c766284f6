/*
 * Join entity linking an employee to a role. Its configuration makes the pair of ids the composite
 * key, so one employee can hold each role only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class EmployeeRole
{
    public virtual Employee Employee { get; set; }

    public int EmployeeId { get; set; }

    public virtual Role Role { get; set; }

    public int RoleId { get; set; }
}

public class EmployeeRoleConfiguration : IEntityTypeConfiguration<EmployeeRole>
{
    public void Configure(EntityTypeBuilder<EmployeeRole> builder)
    {
        builder.HasKey(k => new { k.EmployeeId, k.RoleId });
    }
}
