using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a PRODOC matrix standard record.
/// </summary>
public class ProdocMatrixStandard
{
    /// <summary>
    /// Unique identifier for this entity.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// The name of the matrix standard.
    /// </summary>
    [Display(Name = "Navn")]
    [MaxLength(150)]
    public string Name { get; set; }
}
