/*
 * Stores NRF numbers and links them to product approvals many-to-many through ProductApprovalNrf
 * rows.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Nrf
{
    public int Id { get; set; }

    [Display(Name = "Nummer")] public string Number { get; set; }
}

public class NrfConfiguration : IEntityTypeConfiguration<Nrf>
{
    public void Configure(EntityTypeBuilder<Nrf> builder)
    {
        // The number is required and limited to 20 characters.
        builder.Property(x => x.Number).IsRequired().HasMaxLength(20);
    }
}

// M:M: ProductApproval - Nrf
public class ProductApprovalNrf
{
    public virtual ProductApproval ProductApproval { get; set; }
    public int ProductApprovalId { get; set; }
    public virtual Nrf Nrf { get; set; }
    public int NrfId { get; set; }
}

public class ProductApprovalNrfConfiguration : IEntityTypeConfiguration<ProductApprovalNrf>
{
    public void Configure(EntityTypeBuilder<ProductApprovalNrf> builder)
    {
        // The composite key lets an approval list a given NRF number only once. An identical
        // second pair is refused on save.
        builder.HasKey(k => new { k.ProductApprovalId, k.NrfId });
    }
}
