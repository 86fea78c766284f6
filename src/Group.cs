using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents a group of employees.
/// </summary>
public class Group
{
    /// <summary>
    /// This is referenced by Employee.GroupId, and ApprovalSnapshotCount keeps the group name
    /// separately.
    /// </summary>
    public int Id { get; set; }

    [Display(Name = "Navn")] public string Name { get; set; }
}
