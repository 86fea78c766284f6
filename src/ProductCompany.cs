/*
 * Join entity pairing a product with a company. The configuration makes ProductId plus CompanyId
 * the composite key, so each pair is stored only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class ProductCompany
{
    public virtual Product Product { get; set; }

    public int ProductId { get; set; }

    public virtual Company Company { get; set; }

    public int CompanyId { get; set; }
}

public class ProductCompanyConfiguration : IEntityTypeConfiguration<ProductCompany>
{
    public void Configure(EntityTypeBuilder<ProductCompany> builder)
    {
        builder.HasKey(k => new { k.ProductId, k.CompanyId });
    }
}
