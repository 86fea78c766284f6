/*
 * Many-to-many join row between a PRODOC matrix and a product group, with no Id of its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class ProdocMatrixProductGroup
{
    public virtual ProdocMatrix ProdocMatrix { get; set; }

    public int ProdocMatrixId { get; set; }

    public virtual ProductGroup ProductGroup { get; set; }

    public int ProductGroupId { get; set; }
}

public class ProdocMatrixProductGroupConfiguration : IEntityTypeConfiguration<ProdocMatrixProductGroup>
{
    public void Configure(EntityTypeBuilder<ProdocMatrixProductGroup> builder)
    {
        // The composite key makes each matrix/group pairing unique. It is needed because the class
        // has no Id property that EF could use as a key.
        builder.HasKey(k => new { k.ProdocMatrixId, k.ProductGroupId });
    }
}
