/*
 * Entity Framework entity for a planned or completed follow-up action on a product, with its
 * fluent configuration. Product and type are required links. Manufacturer, officer and result are
 * optional, because their foreign keys are nullable. Product and Employee expose back-collections,
 * while type and manufacturer are configured without one.
 */
using System.ComponentModel.DataAnnotations;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class FollowUp
{
    /// <summary>
    /// Unique id
    /// </summary>
    public int Id { get; set; }

    [Display(Name = "Produkt")] public virtual Product Product { get; set; }

    public int ProductId { get; set; }

    [Display(Name = "Produsent")] public virtual Company Manufacturer { get; set; }

    public int? ManufacturerId { get; set; }

    [Display(Name = "Handling")] public virtual FollowUpType Type { get; set; }

    public int TypeId { get; set; }

    [Display(Name = "Inspektør")] public virtual Employee Officer { get; set; }

    public int? OfficerId { get; set; }

    /// <summary>
    /// The {0:d} format shows only the date part, both when the value is displayed and when it is
    /// edited.
    /// </summary>
    [Display(Name = "Planlagt dato")]
    [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
    public DateTime? PlannedDate { get; set; }

    [Display(Name = "Utført dato")]
    [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
    public DateTime? DoneDate { get; set; }

    /// <summary>
    /// Kept as its own column next to DoneDate and is not derived from it.
    /// </summary>
    [Display(Name = "Utført")] public bool Done { get; set; }

    [Display(Name = "Rapportdato")]
    [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
    public DateTime? ReportDate { get; set; }

    [Display(Name = "Resultat")] public virtual FollowUpResult Result { get; set; }

    public int? ResultId { get; set; }

    [Display(Name = "Kommentar")] public string Comment { get; set; }
}

/// <summary>
/// Configures the database model for the <see cref="FollowUp"/> entity using Entity Framework Core's Fluent API.
/// </summary>
public class FollowUpConfiguration : IEntityTypeConfiguration<FollowUp>
{
    /// <summary>
    /// Configures the database model for the <see cref="FollowUp"/> entity.
    /// </summary>
    /// <param name="builder">The <see cref="EntityTypeBuilder{FollowUp}"/> used to configure the <see cref="FollowUp"/> entity.</param>
    public void Configure(EntityTypeBuilder<FollowUp> builder)
    {
        // IsRequired matches the non-nullable ProductId. Product.FollowUps is filled from this
        // relationship.
        builder.HasOne(x => x.Product)
            .WithMany(y => y.FollowUps)
            .HasForeignKey(x => x.ProductId)
            .IsRequired();

        // WithMany() with no lambda gives FollowUpType no collection of follow-ups.
        builder.HasOne(x => x.Type)
            .WithMany()
            .IsRequired()
            .HasForeignKey(x => x.TypeId);

        // OfficerId is nullable, so a follow-up can exist without an assigned inspector.
        // Employee.FollowUps lists the follow-ups where the employee is the officer.
        builder.HasOne(x => x.Officer)
            .WithMany(y => y.FollowUps)
            .HasForeignKey(x => x.OfficerId);

        // Optional because ManufacturerId is nullable. Company gets no inverse collection, so this
        // link stays separate from Company's other lists.
        builder.HasOne(x => x.Manufacturer)
            .WithMany()
            .HasForeignKey(x => x.ManufacturerId);
    }
}
