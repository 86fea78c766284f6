using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// AddressType is a enum, but other settings constantly changes, so not built as a enum.
/// </summary>
public class AddressType
{
    /// <summary>
    /// The values are rows, so new types can be added without code changes.
    /// </summary>
    public int Id { get; set; }

    [MaxLength(50)] public string Name { get; set; }
}
