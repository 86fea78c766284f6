/*
 * Named product standard entity, linked to product approvals through
 * ProductApprovalProductStandard join rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model;

public class ProductStandard
{
    public int Id { get; set; }

    [MaxLength(100)]
    public string Name { get; set; }

    public virtual IList<ProductApprovalProductStandard> ProductApprovalProductStandards { get; set; }
}
