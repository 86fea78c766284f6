using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Location of persons, companies, etc.
/// </summary>
public class Country
{
    public int Id { get; set; }

    [Display(Name = "Land")] public string Name { get; set; }

    [Display(Name = "Kode")] public string Code { get; set; }
}

/// <summary>
/// Configures the database model for the <see cref="Country"/> entity using Entity Framework Core's Fluent API.
/// </summary>
public class CountryConfiguration : IEntityTypeConfiguration<Country>
{
    /// <summary>
    /// Configures the database model for the <see cref="Country"/> entity.
    /// </summary>
    /// <param name="builder">The <see cref="EntityTypeBuilder{Country}"/> used to configure the <see cref="Country"/> entity.</param>
    public void Configure(EntityTypeBuilder<Country> builder)
    {
        // Name is required and limited to 250 characters. Code has no configured limit or
        // requirement.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(250);
    }
}
