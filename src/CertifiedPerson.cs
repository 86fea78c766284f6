/*
 * A Person subtype that carries the person approvals tied to it.
 */
namespace CertAdmin.Schema.Model;

public class CertifiedPerson : Person
{
    public virtual IList<PersonApproval> PersonApprovals { get; set; }
}
