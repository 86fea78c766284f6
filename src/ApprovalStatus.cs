/*
 * Lookup entity for approval statuses plus the EF Core configuration that constrains its name.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class ApprovalStatus
{
    public int Id { get; set; }

    [Display(Name = "Status")]
    public string Name { get; set; }
}

public class ApprovalStatusConfiguration : IEntityTypeConfiguration<ApprovalStatus>
{
    public void Configure(EntityTypeBuilder<ApprovalStatus> builder)
    {
        // Fluent rule: the name is required and at most fifty characters.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(50);
    }
}
