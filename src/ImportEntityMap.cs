using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Maps a record's id in the system it was imported from to its Id here.
/// </summary>
public class ImportEntityMap
{
    public int Id { get; set; }

    public string EntityName { get; set; }

    public string ImportId { get; set; }

    public int EntityId { get; set; }
}

public class ImportEntityMapConfiguration : IEntityTypeConfiguration<ImportEntityMap>
{
    public void Configure(EntityTypeBuilder<ImportEntityMap> builder)
    {
        builder.Property(x => x.EntityName).IsRequired().HasMaxLength(100);
        builder.Property(x => x.ImportId).IsRequired().HasMaxLength(100);
        builder.HasIndex(x => new { x.EntityName, x.ImportId }).IsUnique();
    }
}
