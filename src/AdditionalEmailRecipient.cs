/*
 * Entity holding one extra e-mail address of at most 255 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class AdditionalEmailRecipient
{
    public int Id { get; set; }

    [Display(Name = "E-post")]
    [MaxLength(255)]
    public string Email { get; set; }
}
