using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a PRODOC matrix record.
/// </summary>
public class ProdocMatrix
{
    /// <summary>
    /// Unique identifier for this entity.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Identifier used by Prodoc
    /// </summary>
    [Display(Name = "Nummer")]
    [Required(AllowEmptyStrings = false, ErrorMessage = "Nummer er obligatorisk")]
    [MaxLength(50)]
    public string Number { get; set; }

    /// <summary>
    /// Name of matrix
    /// </summary>
    [Display(Name = "Navn")]
    [Required(AllowEmptyStrings = false, ErrorMessage = "Navn er obligatorisk")]
    [MaxLength(250)]
    public string Name { get; set; }

    /// <summary>
    /// Standard used by Prodoc
    /// </summary>
    public virtual ProdocMatrixStandard Standard { get; set; }

    public int StandardId { get; set; }

    /// <summary>
    /// This is linked through the ProdocMatrixProductGroup join entity, which has a composite key.
    /// </summary>
    [Display(Name = "Produktgruppe")] public virtual IList<ProdocMatrixProductGroup> ProdocMatrixProductGroups { get; set; }

    /// <summary>
    /// Date the contents of this matrix were published.
    /// </summary>
    [Display(Name = "Publisert dato")]
    public DateTime PublishedDate { get; set; }

    public virtual ProdocMatrixStatus Status { get; set; }

    public int StatusId { get; set; }

    [Display(Name = "Utarbeidet av")]
    [MaxLength(250)]
    public string MadeBy { get; set; }

    // Documents
    public virtual IList<ProdocMatrixDocument> Documents { get; set; }

    /// <summary>
    /// English name of matrix
    /// </summary>
    public string EnName { get; set; }
}

public class ProdocMatrixConfiguration : IEntityTypeConfiguration<ProdocMatrix>
{
    public void Configure(EntityTypeBuilder<ProdocMatrix> builder)
    {
        // The standard and status are both required. Deleting either one cascades to its matrices
        // under the default behaviour for required relations.
        builder.HasOne(x => x.Standard)
            .WithMany()
            .IsRequired()
            .HasForeignKey(x => x.StandardId);

        builder.HasOne(x => x.Status)
            .WithMany()
            .IsRequired()
            .HasForeignKey(x => x.StatusId);
    }
}
