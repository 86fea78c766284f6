/*
 * Stores NOBB numbers and links them to product approvals many-to-many through ProductApprovalNobb
 * rows.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Nobb
{
    public int Id { get; set; }

    [Display(Name = "Nummer")] public string Number { get; set; }
}

public class NobbConfiguration : IEntityTypeConfiguration<Nobb>
{
    public void Configure(EntityTypeBuilder<Nobb> builder)
    {
        // The number is required and limited to 20 characters.
        builder.Property(x => x.Number).IsRequired().HasMaxLength(20);
    }
}

// M:M: ProductApproval - Nobb
public class ProductApprovalNobb
{
    public virtual ProductApproval ProductApproval { get; set; }
    public int ProductApprovalId { get; set; }
    public virtual Nobb Nobb { get; set; }
    public int NobbId { get; set; }
}

public class ProductApprovalNobbConfiguration : IEntityTypeConfiguration<ProductApprovalNobb>
{
    public void Configure(EntityTypeBuilder<ProductApprovalNobb> builder)
    {
        // The composite key lets an approval list a given NOBB number only once. An identical
        // second pair is refused on save.
        builder.HasKey(k => new { k.ProductApprovalId, k.NobbId });
    }
}
