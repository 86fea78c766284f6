/*
 * Entity for a level label of at most ten characters, tied to one required approval standard.
 */
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class ApprovalLevel
{
    public int Id { get; set; }

    [MaxLength(10)]
    public string Level { get; set; }

    public virtual ApprovalStandard Standard { get; set; }
    public int StandardId { get; set; }
}
