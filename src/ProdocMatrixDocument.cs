using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a product document.
/// </summary>
public class ProdocMatrixDocument : Document
{
    /// <summary>
    /// Establish the optional relationship between document and ProdocMatrix
    /// </summary>
    public virtual ProdocMatrix ProdocMatrix { get; set; }

    /// <summary>
    /// This is nullable, so a document can exist without a matrix.
    /// </summary>
    public int? ProdocMatrixId { get; set; }
}
