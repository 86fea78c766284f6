/*
 * Product group entity whose name is required and limited to 150 characters. Approvals and
 * matrices reach it through their own join rows.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class ProductGroup
{
    public int Id { get; set; }

    [Display(Name = "Navn")] public string Name { get; set; }
}

public class ProductGroupConfiguration : IEntityTypeConfiguration<ProductGroup>
{
    public void Configure(EntityTypeBuilder<ProductGroup> builder)
    {
        builder.Property(x => x.Name).IsRequired().HasMaxLength(150);
    }
}
