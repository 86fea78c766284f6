/*
 * Defines the EF Core model for approvals. The Approval base entity holds the fields shared by
 * every approval kind, and derived types such as ProductApproval add their own. All of them share
 * one table, which the Discriminator column splits by concrete type. Each IEntityTypeConfiguration
 * class refines its entity's mapping when EF Core builds the model: column lengths, required
 * relationships, delete behaviour and indexes, including a filtered unique index on approval
 * numbers. Three small join entities with composite keys link a ProductApproval to its product
 * groups, Cpr groups and product standards. Display attributes carry the Norwegian labels and date
 * formats that forms show.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Audit.EntityFramework;

namespace CertAdmin.Schema.Model
{
    /// <summary>
    /// Base entity for every approval kind; it is not abstract, and rows of the different kinds are
    /// told apart only through Discriminator, as mapped in ApprovalConfiguration.
    /// </summary>
    public class Approval
    {
        /// <summary>
        /// Primary key by EF Core's Id convention; ApprovalConfiguration also adds a second index
        /// on it that carries Discriminator.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Checked as required and non-empty during validation; the database caps it at 25
        /// characters and enforces uniqueness only for the ETA approval type.
        /// </summary>
        [Display(Name = "Nummer")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Nummer er obligatorisk")]
        public string Number { get; set; }

        [Display(Name = "Accredited")]
        public string Accredited { get; set; }

        [Display(Name = "Navn")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Navn er obligatorisk")]
        public string Name { get; set; }

        [Display(Name = "Type")]
        public virtual ApprovalType ApprovalType { get; set; }
        /// <summary>
        /// Non-nullable foreign key typed as ApprovalTypeId, so every approval must name a type;
        /// its integer value is also what the filtered unique index on Number tests.
        /// </summary>
        public ApprovalTypeId ApprovalTypeId { get; set; }

        /// <summary>
        /// Issuer and Holder both point at Company; their nullable keys make either link optional.
        /// </summary>
        [Display(Name = "Utsteder")]
        public virtual Company Issuer { get; set; } // Certification body
        public int? IssuerId { get; set; }

        [Display(Name = "Innehaver")]
        public virtual Company Holder { get; set; }
        public int? HolderId { get; set; }

        [Display(Name = "Utarb. prosjekt")]
        public virtual Project InitialProject { get; set; }
        public int? InitialProjectId { get; set; }

        [Display(Name = "Saksbehandler")]
        public virtual Person ApprovalOfficer { get; set; }
        public int? ApprovalOfficerId { get; set; }

        [Display(Name = "Status")]
        public virtual ApprovalStatus ApprovalStatus { get; set; }
        /// <summary>
        /// Non-nullable and configured as a required relationship: left at its default of 0, the
        /// insert fails unless a status with Id 0 exists.
        /// </summary>
        public int ApprovalStatusId { get; set; }

        /// <summary>
        /// StatusDate and StatusChangedBy describe the last status change, but nothing in this
        /// model fills them when ApprovalStatusId changes; StatusChangedBy is capped at 50
        /// characters.
        /// </summary>
        [Display(Name = "Status dato")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? StatusDate { get; set; }

        [Display(Name = "Status endret av")]
        public string StatusChangedBy { get; set; }

        [Display(Name = "Beskrivelse")]
        public string Description { get; set; }

        [Display(Name = "Søknadsdato")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ApplicationDate { get; set; }

        [Display(Name = "Utstedt")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? IssuedDate { get; set; }

        [Display(Name = "Revisjonsdato")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? RevisedDate { get; set; }

        [Display(Name = "Gyldig til")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ValidToDate { get; set; }

        [Display(Name = "Corrected")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? CorrectedDate { get; set; }

        [Display(Name = "Trukket tilbake")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? RevocedDate { get; set; }

        [Display(Name = "Fornying sendt")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? RenewalSentDate { get; set; }

        [Display(Name = "Fornying mottatt")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? RenewalRecvDate { get; set; }

        [Display(Name = "Forskningsleder")]
        public virtual Employee HeadOfResearch { get; set; }
        public int? HeadOfResearchId { get; set; }

        [Display(Name = "Forskingsleders kommentar")]
        [DataType(DataType.MultilineText)]
        public string HeadOfResearchComment { get; set; }

        [Display(Name = "5-års revisjon PL")]
        public virtual Employee RevisionOfficer { get; set; }
        public int? RevisionOfficerId { get; set; }

        /// <summary>
        /// Plain integer amount, shown with thousands separators and no decimals; it is stored
        /// apart from ApprovalFeeClass, and nothing here keeps the two in step.
        /// </summary>
        [Display(Name = "Årlig gebyr")]
        [DisplayFormat(DataFormatString = "{0:N0}", ApplyFormatInEditMode = false)]
        public int? ApprovalFee { get; set; } // Skal være tall

        [Display(Name = "Årlig gebyr")]
        public virtual ApprovalFee ApprovalFeeClass { get; set; }
        public int? ApprovalFeeId { get; set; }

        [Display(Name = "Kommentar")]
        [DataType(DataType.MultilineText)]
        public string Comment { get; set; }

        [Display(Name = "Status kommentar")]
        public string StatusComment { get; set; }

        /// <summary>
        /// Rows where this approval is the main certificate; the list starts empty on a new
        /// instance, and the database does not cascade deletes of the approval to these rows.
        /// </summary>
        [Display(Name = "Duplikater")]
        public virtual IList<ApprovalDuplicate> Duplicates { get; set; } = [];

        /// <summary>
        /// Coverage rows where this approval does the covering; like Duplicates, they are not
        /// removed by the database when the approval is deleted.
        /// </summary>
        [Display(Name = "Dekker sertifikater")]
        public virtual IList<ApprovalCoverage> CoveredCertificates { get; set; } = [];

        /// <summary>
        /// Coverage rows where this approval is the one covered; these are the only coverage rows
        /// the database deletes along with the approval.
        /// </summary>
        [Display(Name = "Dekkes av")]
        public virtual IList<ApprovalCoverage> CoveredBy { get; set; } = [];

        /// <summary>
        /// English counterparts of Name and Description; unlike Name, neither has a length cap or
        /// Required check.
        /// </summary>
        public string EnName { get; set; }
        public string EnDescription { get; set; }

        /// <summary>
        /// Tells EF Core which derived type to build from a row in the shared table; the
        /// configuration makes it required and at most 128 characters.
        /// </summary>
        public string Discriminator { get; set; } // Produktgodkjenning/Personsertifisering

        [Display(Name = "Revisjonssjekkliste")]
        public virtual RevisionChecklist RevisionChecklist { get; set; }
    }

    /// <summary>
    /// Shapes the shared approvals table, so its settings apply to every derived type as well.
    /// </summary>
    public class ApprovalConfiguration : IEntityTypeConfiguration<Approval>
    {
        public void Configure(EntityTypeBuilder<Approval> builder)
        {
            // Map Discriminator
           builder.HasDiscriminator(x => x.Discriminator);
           // Required with a 128-character cap, so each row must carry a type value that fits.
           builder.Property(x => x.Discriminator).HasMaxLength(128).IsRequired();

            // Secondary index on Id that also includes Discriminator, so a lookup by Id can read
            // the row's type from the index alone.
            builder.HasIndex(a => a.Id)
                   .IncludeProperties(a => a.Discriminator);

            // The filter below takes its number from ApprovalTypeId.ETA when the model is built,
            // so changing that value reaches the database only through a new migration.
            builder.Property(x => x.Number).HasMaxLength(25).IsRequired();
            // Number is unique only among ETA rows; other types may reuse a number. The filter is
            // raw SQL text, so renaming the column must be mirrored here.
            builder.HasIndex(x => new { x.ApprovalTypeId, x.Number })
                    .IsUnique()
                    .HasFilter($"[ApprovalTypeId] = {(int)ApprovalTypeId.ETA}");

            // Required and capped at 250 characters, matching the Required attribute used in form
            // validation.
            builder.Property(x => x.Name).HasMaxLength(250).IsRequired();
            builder.Property(x => x.StatusChangedBy).HasMaxLength(50);

            // ApprovalTypeId is required, so we need to set up the relationship
            // This is a required relationship, so we need to set the foreign key
            builder
                .HasOne(a => a.ApprovalType)
                .WithMany()
                .IsRequired()
                .HasForeignKey(a => a.ApprovalTypeId);

            // ApprovalStatusId is required, so we need to set up the relationship
            // This is a required relationship, so we need to set the foreign key
            builder
                .HasOne(a => a.ApprovalStatus)
                .WithMany()
                .IsRequired()
                .HasForeignKey(a => a.ApprovalStatusId);

            // ApprovalOfficerId is optional, so we configure it as optional
            builder
                .HasOne(a => a.ApprovalOfficer)
                .WithMany(x => x.ApprovalOfficerForApprovals)
                .HasForeignKey(x => x.ApprovalOfficerId);

            // Optional because HeadOfResearchId is nullable; no collection on Employee points
            // back. RevisionOfficer, the other Employee link, is left to EF Core conventions.
            builder.HasOne(a => a.HeadOfResearch)
                .WithMany()
                .HasForeignKey(x => x.HeadOfResearchId);

            // NoAction here and on CoveredCertificates: ApprovalDuplicate and ApprovalCoverage
            // each reference Approval twice, and SQL Server rejects more than one cascade path
            // into one table, so the caller must remove these rows before deleting their approval.
            builder.HasMany(a => a.Duplicates)
                .WithOne(d => d.MainCertificate)
                .HasForeignKey(d => d.MainCertificateId)
                .OnDelete(DeleteBehavior.NoAction);

            builder.HasMany(a => a.CoveredCertificates)
                .WithOne(c => c.CoveringApproval)
                .HasForeignKey(c => c.CoveringApprovalId)
                .OnDelete(DeleteBehavior.NoAction);

            // The single cascading path from ApprovalCoverage to Approval: deleting an approval
            // removes the rows that mark it as covered.
            builder.HasMany(a => a.CoveredBy)
                .WithOne(c => c.CoveredCertificate)
                .HasForeignKey(c => c.CoveredCertificateId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }

    /// <summary>
    /// Audited product approval stored in the shared approvals table; unlike the base lists, its
    /// collections are null on a new instance until set or loaded.
    /// </summary>
    [AuditInclude]
    public class ProductApproval : Approval
    {
        // M:M
        [UIHint("ProductGroups")]
        [Display(Name = "Produktgruppe")]
        public virtual IList<ProductApprovalProductGroup> ProductApprovalProductGroups { get; set; }

        // M:M
        [UIHint("ProductApprovalCprGroups")]
        [Display(Name = "Cprgruppe")]
        public virtual IList<ProductApprovalCprGroup> ProductApprovalCprGroups { get; set; }

        // M:M
        [UIHint("ProductStandards")]
        [Display(Name = "Produktstandard")]
        public virtual IList<ProductApprovalProductStandard> ProductApprovalProductStandards { get; set; }

        /// <summary>
        /// Optional contact person at the holder, listed back on Person through
        /// ContactForProductApprovals.
        /// </summary>
        [Display(Name = "Kontaktperson")]
        public virtual Person HolderContact { get; set; }
        public int? HolderContactId { get; set; }

        [Display(Name = "Kontrollprosjekt")]
        public virtual Project ControlProject { get; set; }
        public int? ControlProjectId { get; set; }

        [UIHint("Products")]
        [Display(Name = "Produkter")]
        public virtual IList<Product> Products { get; set; }

        [Display(Name = "Kontrakt sendt")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ContractSentDate { get; set; }

        [Display(Name = "Kontrakt mottatt")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ContractReceivedDate { get; set; }

        [Display(Name = "Sendt til regnskap")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ConfirmationSendtDate { get; set; }

        [Display(Name = "Miljødeklarasjon")]
        public bool EnvironmentalDeclaration { get; set; }

        [Display(Name = "Inspeksjonsfrekvens")]
        public virtual FollowUpFrequency InspectionFrequency { get; set; }
        /// <summary>
        /// Non-nullable and configured as required, so each product approval must reference a
        /// FollowUpFrequency row for inspection; ControlFrequencyId below has the same rule.
        /// </summary>
        public int InspectionFrequencyId { get; set; }

        [Display(Name = "Kontrollfrekvens")]
        public virtual FollowUpFrequency ControlFrequency { get; set; }
        public int ControlFrequencyId { get; set; }

        [Display(Name = "Utløpsdato for ISO-sertifikat")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? CertificateExpirationDate { get; set; }

        [Display(Name = "Standard kommentar")]
        public string ProductStandardComment { get; set; }

        [Display(Name = "Under revisjon")]
        public bool UnderRevision { get; set; }

        public virtual IList<ProductApprovalNobb> ProductApprovalNobbs { get; set; }

        public virtual IList<ProductApprovalNrf> ProductApprovalNrfs { get; set; }

        public virtual IList<ProductApprovalGtin> ProductApprovalGtins { get; set; }

        [Display(Name = "Arkivert")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? ArchievedDate { get; set; }
    }

    /// <summary>
    /// Adds the product-only relationships; ApprovalConfiguration already applies to this type
    /// through the base class.
    /// </summary>
    public class ProductApprovalConfiguration : IEntityTypeConfiguration<ProductApproval>
    {
        public void Configure(EntityTypeBuilder<ProductApproval> builder)
        {
            // InspectionFrequencyId is required, so we need to set up the relationship
            // This is a required relationship, so we need to set the foreign key
            builder
                .HasOne(a => a.InspectionFrequency)
                .WithMany()
                .IsRequired()
                .HasForeignKey(a => a.InspectionFrequencyId);

            // ControlFrequencyId is required, so we need to set up the relationship
            // This is a required relationship, so we need to set the foreign key
            // NoAction, as a second cascade from FollowUpFrequencies into Approvals would be
            // rejected by SQL Server.
            builder
                .HasOne(a => a.ControlFrequency)
                .WithMany()
                .IsRequired()
                .HasForeignKey(a => a.ControlFrequencyId)
                .OnDelete(DeleteBehavior.NoAction);

            // Optional because HolderContactId is nullable; deleting a Person is not configured to
            // cascade here.
            builder
                .HasOne(a => a.HolderContact)
                .WithMany(x => x.ContactForProductApprovals)
                .HasForeignKey(x => x.HolderContactId);
                
        }
    }

    // M:M: ProductApproval - ProductGroup
    public class ProductApprovalProductGroup
    {
        /// <summary>
        /// Both ids together form the key set in ProductApprovalProductGroupConfiguration, so a
        /// group is linked to a given approval at most once.
        /// </summary>
        public virtual ProductApproval ProductApproval { get; set; }
        public int ProductApprovalId { get; set; }
        public virtual ProductGroup ProductGroup { get; set; }
        public int ProductGroupId { get; set; }
    }

    // M:M: ProductApproval - CprGroup
    public class ProductApprovalCprGroup
    {
        /// <summary>
        /// Same pattern for Cpr groups: the id pair is the key, so each group is linked once per
        /// approval.
        /// </summary>
        public virtual ProductApproval ProductApproval { get; set; }
        public int ProductApprovalId { get; set; }
        public virtual CprGroup CprGroup { get; set; }
        public int CprGroupId { get; set; }
    }

    public class ProductApprovalProductGroupConfiguration : IEntityTypeConfiguration<ProductApprovalProductGroup>
    {
        public void Configure(EntityTypeBuilder<ProductApprovalProductGroup> builder)
        {
            // Approval id comes first in the key, so the key's index serves lookups of all groups
            // for one approval.
            builder.HasKey(k => new { k.ProductApprovalId, k.ProductGroupId });
        }
    }
    public class ProductApprovalCprGroupConfiguration : IEntityTypeConfiguration<ProductApprovalCprGroup>
    {
        public void Configure(EntityTypeBuilder<ProductApprovalCprGroup> builder)
        {
            builder.HasKey(k => new { k.ProductApprovalId, k.CprGroupId });
        }
    }


    // M:M: ProductApproval - StandardProduct
    public class ProductApprovalProductStandard
    {
        /// <summary>
        /// Key is the id pair set below, so a standard is attached to a given approval at most
        /// once.
        /// </summary>
        public virtual ProductApproval ProductApproval { get; set; }
        public int ProductApprovalId { get; set; }
        public virtual ProductStandard ProductStandard { get; set; }
        public int ProductStandardId { get; set; }
    }

    public class ProductApprovalProductStandardConfiguration : IEntityTypeConfiguration<ProductApprovalProductStandard>
    {
        public void Configure(EntityTypeBuilder<ProductApprovalProductStandard> builder)
        {
            builder.HasKey(k => new { k.ProductApprovalId, k.ProductStandardId });
        }
    }
}
