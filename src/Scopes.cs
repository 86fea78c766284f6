using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertAdmin.Schema.Model;

public class Scopes
{
    public int Id { get; set; }

    [Display(Name = "Navn")]
    public string Name { get; set; }

    [Required]
    [ForeignKey("ApprovalDisciplines")]
    public int ApprovalDisciplineId { get; set; }                                            //will reference the ID of the Foreign Key Relation

    public virtual IList<PersonApprovalScope> PersonApprovalScopes { get; set; }
    public virtual ApprovalDiscipline ApprovalDisciplines { get; set; }                                                      //implements the One side of the One-To-Many relationship
}
