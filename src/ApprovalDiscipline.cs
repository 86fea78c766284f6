/*
 * Entity grouping approval standards and scopes under one discipline, with optional minimum and
 * maximum approval numbers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class ApprovalDiscipline
{
    public int Id { get; set; }

    [MaxLength(100)]
    public string Name { get; set; }

    [MaxLength(250)]
    public string Description { get; set; }

    public virtual IList<ApprovalStandard> ApprovalStandards { get; set; }

    public virtual IList<Scopes> Scopes { get; set; }

    [Display(Name = "Name")]
    [MaxLength(150)]
    public string EnName { get; set; }

    /// <summary>
    /// Nullable like the maximum below, so either bound may be absent.
    /// </summary>
    public int? MinApprovalNumber { get; set; }

    public int? MaxApprovalNumber { get; set; }
}
