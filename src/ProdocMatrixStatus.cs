using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents the status of a PRODOC matrix.
/// </summary>
public class ProdocMatrixStatus
{
    /// <summary>
    /// Unique identifier for this entity.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// The name of the status.
    /// </summary>
    [Display(Name = "Navn")]
    [MaxLength(150)]
    public string Name { get; set; }

    /// <summary>
    /// The en name of the status.
    /// </summary>
    [Display(Name = "Name")]
    [MaxLength(150)]
    public string EnName { get; set; }
}
