/*
 * Role entity whose required name is at most 50 characters. Employees receive roles through
 * EmployeeRole rows.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Role
{
    public int Id { get; set; }

    [Display(Name = "Navn")] public string Name { get; set; }
}

public class RoleConfiguration : IEntityTypeConfiguration<Role>
{
    public void Configure(EntityTypeBuilder<Role> builder)
    {
        builder.Property(x => x.Name).IsRequired().HasMaxLength(50);
    }
}
