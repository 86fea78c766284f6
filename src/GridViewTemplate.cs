/*
 * Stores named grid view settings per employee as a JSON payload and lets the owner share each
 * setting with other employees. A template belongs to one owner and holds its share rows, and each
 * share links the template to one recipient at most once. The two configuration classes set column
 * limits, SQL Server UTC defaults, delete rules and indexes, so deleting an owner removes their
 * templates and every share of them.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class GridViewTemplate
{
    public int Id { get; set; }

    public int OwnerEmployeeId { get; set; }
    public Employee? OwnerEmployee { get; set; }

    public string StorageKey { get; set; } = null!;
    public string Name { get; set; } = null!;

    /// <summary>
    /// Required with no max length, so on SQL Server it maps to nvarchar(max).
    /// </summary>
    public string PayloadJson { get; set; } = null!;

    public GridViewTemplateVisibility Visibility { get; set; } = GridViewTemplateVisibility.Private;

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;

    public IList<GridViewTemplateShare> Shares { get; set; } = new List<GridViewTemplateShare>();
}

public class GridViewTemplateShare
{
    public int Id { get; set; }

    public int GridViewTemplateId { get; set; }
    public GridViewTemplate GridViewTemplate { get; set; } = null!;

    public int EmployeeId { get; set; }
    public Employee Employee { get; set; } = null!;

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}

public class GridViewTemplateConfiguration : IEntityTypeConfiguration<GridViewTemplate>
{
    public void Configure(EntityTypeBuilder<GridViewTemplate> builder)
    {
        builder.Property(x => x.StorageKey).IsRequired().HasMaxLength(150);
        builder.Property(x => x.Name).IsRequired().HasMaxLength(150);
        builder.Property(x => x.PayloadJson).IsRequired();

        // Stored as an int, so renumbering enum members would change what existing rows mean.
        builder.Property(x => x.Visibility)
            .HasConversion<int>()
            .HasDefaultValue(GridViewTemplateVisibility.Private);

        // EF Core writes a database default only when the property still holds its CLR default, so
        // the UtcNow initializers normally supply these values and SYSUTCDATETIME() covers rows
        // inserted outside EF.
        builder.Property(x => x.CreatedAt).HasDefaultValueSql("SYSUTCDATETIME()");
        builder.Property(x => x.UpdatedAt).HasDefaultValueSql("SYSUTCDATETIME()");

        builder.HasOne(x => x.OwnerEmployee)
            .WithMany()
            .HasForeignKey(x => x.OwnerEmployeeId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasIndex(x => new { x.OwnerEmployeeId, x.StorageKey });

        // If owner 7 saves the name "Default" twice under one StorageKey, the second insert fails;
        // another owner or key may reuse that name.
        builder.HasIndex(x => new { x.OwnerEmployeeId, x.StorageKey, x.Name })
            .IsUnique();
    }
}

public class GridViewTemplateShareConfiguration : IEntityTypeConfiguration<GridViewTemplateShare>
{
    public void Configure(EntityTypeBuilder<GridViewTemplateShare> builder)
    {
        builder.Property(x => x.CreatedAt).HasDefaultValueSql("SYSUTCDATETIME()");

        builder.HasOne(x => x.GridViewTemplate)
            .WithMany(x => x.Shares)
            .HasForeignKey(x => x.GridViewTemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        // NoAction means deleting an employee who still receives shares fails until those shares
        // are removed. A cascade here would add a second delete path from Employee to shares,
        // which SQL Server rejects.
        builder.HasOne(x => x.Employee)
            .WithMany()
            .HasForeignKey(x => x.EmployeeId)
            .OnDelete(DeleteBehavior.NoAction);

        builder.HasIndex(x => new { x.GridViewTemplateId, x.EmployeeId })
            .IsUnique();
        builder.HasIndex(x => x.EmployeeId);
    }
}
