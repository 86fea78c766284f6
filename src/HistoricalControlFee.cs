/*
 * Records the fee, as a whole number, that was charged for one product approval in a given year.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class HistoricalControlFee
{
    public int Id { get; set; }

    [Display(Name = "Godkjenning")] public virtual ProductApproval ProductApproval { get; set; }

    public int ProductApprovalId { get; set; }

    [Display(Name = "År")] public int Year { get; set; }

    [Display(Name = "Gebyr")] public int Fee { get; set; }
}

public class HistoricalControlFeeConfiguration : IEntityTypeConfiguration<HistoricalControlFee>
{
    public void Configure(EntityTypeBuilder<HistoricalControlFee> builder)
    {
        // WithMany() without an argument gives ProductApproval no collection of these fees. They
        // are found by querying this set on ProductApprovalId.
        builder.HasOne(x => x.ProductApproval)
            .WithMany()
            .HasForeignKey(x => x.ProductApprovalId);
    }
}
