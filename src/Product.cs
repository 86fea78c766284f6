/*
 * Product entity with a required name of up to 250 characters and the follow-ups recorded against
 * it.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class Product
{
    public int Id { get; set; }

    [Display(Name = "Navn")] public string Name { get; set; }

    /// <summary>
    /// Removing a product also removes these follow-ups, as FollowUpTests checks.
    /// </summary>
    public virtual IList<FollowUp> FollowUps { get; set; }
}

public class ProductConfiguration : IEntityTypeConfiguration<Product>
{
    public void Configure(EntityTypeBuilder<Product> builder)
    {
        builder.Property(x => x.Name).IsRequired().HasMaxLength(250);
    }
}
