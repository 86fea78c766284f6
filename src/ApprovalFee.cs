using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CertAdmin.Schema.Utility;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Fees are divided on ApprovalTypeId and PriceCode.
/// Each fee is valid over a certain interval (in years).
/// </summary>
public class ApprovalFee
{
    public int Id { get; set; }

    /// <summary>
    /// Approval type navigation for <see cref="ApprovalTypeId"/>.
    /// </summary>
    public virtual ApprovalType ApprovalType { get; set; }

    /// <summary>
    /// Approval type for this fee.
    /// </summary>
    public ApprovalTypeId ApprovalTypeId { get; set; }

    /// <summary>
    /// The Norwegian Communications Authority Nkom's fee (standard) code for this fee/price.
    /// </summary>
    [Display(Name = "Priskode")]
    public string PriceCode { get; set; }

    /// <summary>
    /// The fee amount in NOK for this approval type and price code.
    /// </summary>
    public int Fee { get; set; }

    /// <summary>
    /// The interval (in years) for which this fee is valid.
    /// </summary>
    /// <remarks>
    /// 1 =&gt; Annual
    /// </remarks>
    public int Interval { get; set; }

    public string Description { get; set; }
}

public class ApprovalFeeConfiguration : IEntityTypeConfiguration<ApprovalFee>
{
    public void Configure(EntityTypeBuilder<ApprovalFee> builder)
    {
        builder.Property(x => x.ApprovalTypeId).IsRequired();
        // Required, with at most 50 characters.
        builder.Property(x => x.PriceCode).IsRequired().HasMaxLength(50);
        builder.Property(x => x.Description).HasMaxLength(255);
    }
}
