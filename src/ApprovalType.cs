/*
 * Lookup entity for approval types keyed by an ApprovalTypeId value, with fluent rules that
 * CertContext applies in OnModelCreating.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CertAdmin.Schema.Utility;

namespace CertAdmin.Schema.Model;

public class ApprovalType
{
    /// <summary>
    /// ApprovalFee rows reference this key through their required ApprovalTypeId.
    /// </summary>
    public ApprovalTypeId Id { get; set; }

    [Display(Name = "Navn")]
    public string Name { get; set; }

    [Display(Name = "Beskrivelse")]
    public string Description { get; set; }

    /// <summary>
    /// Approval type code.
    /// </summary>
    [Display(Name = "Type")]
    public string Code { get; set; }
}

public class ApprovalTypeConfiguration : IEntityTypeConfiguration<ApprovalType>
{
    public void Configure(EntityTypeBuilder<ApprovalType> builder)
    {
        // Both name and code are required; the name may hold fifty characters and the code ten.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(50);
        builder.Property(x => x.Code).IsRequired().HasMaxLength(10);
    }
}
