/*
 * Stores one search word per row. The configuration makes the word required and caps it at 100
 * characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class SearchWord
{
    public int Id { get; set; }

    public string Word { get; set; }
}

public class SearchWordConfiguration : IEntityTypeConfiguration<SearchWord>
{
    public void Configure(EntityTypeBuilder<SearchWord> builder)
    {
        builder.Property(x => x.Word).IsRequired().HasMaxLength(100);
    }
}
