/*
 * Entity for an approval standard that may belong to one discipline; the nullable
 * ApprovalDisciplineId lets a standard exist without one.
 */
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class ApprovalStandard
{
    public int Id { get; set; }

    [MaxLength(100)]
    public string Name { get; set; }

    [MaxLength(250)]
    public string Description { get; set; }

    [Display(Name = "Fagområde")]
    public virtual ApprovalDiscipline? ApprovalDiscipline { get; set; }

    public int? ApprovalDisciplineId { get; set; }
}
