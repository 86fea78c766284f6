using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a type of follow-up action that can be associated with a product.
/// </summary>
public class FollowUpType
{
    /// <summary>
    /// Gets or sets the unique identifier for the follow-up type.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the name   of the follow-up type.
    /// </summary>
    [Display(Name = "Navn")]
    [MaxLength(100)]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the code for the follow-up type, used for identifying the type within the system.
    /// </summary>
    [MaxLength(10)]
    public string Code { get; set; }

    /// <summary>
    /// Gets or sets the list of follow-up results associated with this follow-up type.
    /// </summary>
    public virtual IList<FollowUpResult> FollowUpResults { get; set; }
}
