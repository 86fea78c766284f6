using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a result of a follow-up action associated with a specific follow-up type.
/// </summary>
public class FollowUpResult
{
    /// <summary>
    /// Gets or sets the unique identifier for the follow-up result.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the follow-up type associated with this result.
    /// </summary>
    public virtual FollowUpType Type { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier of the follow-up type associated with this result.
    /// </summary>
    public int TypeId { get; set; }

    /// <summary>
    /// Gets or sets the name of the follow-up result.
    /// </summary>
    [Display(Name = "Navn")]
    [MaxLength(100)]
    public string Name { get; set; }
}
