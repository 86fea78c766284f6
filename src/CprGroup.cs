/*
 * Named group entity whose name is capped at 150 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class CprGroup
{
    public int Id { get; set; }

    [Display(Name = "Navn")]
    [MaxLength(150)]
    public string Name { get; set; }
}
