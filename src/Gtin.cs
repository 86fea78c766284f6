/*
 * Stores GTIN numbers and links them to product approvals many-to-many through ProductApprovalGtin
 * rows.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Gtin
{
    public int Id { get; set; }

    [Display(Name = "Nummer")] public string Number { get; set; }
}

public class GtinConfiguration : IEntityTypeConfiguration<Gtin>
{
    public void Configure(EntityTypeBuilder<Gtin> builder)
    {
        // The number is required and limited to 20 characters.
        builder.Property(x => x.Number).IsRequired().HasMaxLength(20);
    }
}

// M:M: ProductApproval - Gtin
public class ProductApprovalGtin
{
    public virtual ProductApproval ProductApproval { get; set; }
    public int ProductApprovalId { get; set; }
    public virtual Gtin Gtin { get; set; }
    public int GtinId { get; set; }
}

public class ProductApprovalGtinConfiguration : IEntityTypeConfiguration<ProductApprovalGtin>
{
    public void Configure(EntityTypeBuilder<ProductApprovalGtin> builder)
    {
        // The composite key lets an approval list a given GTIN only once. An identical second pair
        // is refused on save.
        builder.HasKey(k => new { k.ProductApprovalId, k.GtinId });
    }
}
