/*
 * Models files stored in the database. Document holds a file's name, type, date, language and raw
 * bytes, and ApprovalDocument adds a publish flag and an optional link to a ProductApproval.
 * DocumentLanguage lists the languages a document can be tagged with, and the two configuration
 * classes set column lengths and make the language link required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;
using Audit.EntityFramework;

namespace CertAdmin.Schema.Model
{
    [AuditInclude]
    public class Document
    {
        public int Id { get; set; }

        [Display(Name = "Filnavn")]
        public string FileName { get; set; }

        [Display(Name = "Beskrivelse")]
        public string Description { get; set; }

        /// <summary>
        /// Whole file content kept in the row; no length is configured, so EF Core maps it to an
        /// unbounded binary column.
        /// </summary>
        public byte[] FileData { get; set; }

        public string FileType { get; set; }

        public DateTime FileDate { get; set; }

        public virtual DocumentLanguage Language { get; set; }
        public int LanguageId { get; set; }

    }
    public class ApprovalDocument : Document
    {
        /// <summary>
        /// Nullable, so there are three states: published, not published, or not set.
        /// </summary>
        public bool? Publish { get; set; }

        public virtual ProductApproval Approval { get; set; }
        /// <summary>
        /// Optional and typed to ProductApproval, so these documents can belong only to product
        /// approvals, not to person approvals.
        /// </summary>
        public int? ApprovalId { get; set; }
    }

    public class DocumentConfiguration : IEntityTypeConfiguration<Document>
    {

        public void Configure(EntityTypeBuilder<Document> builder)
        {
            builder.Property(x => x.FileName).HasMaxLength(250);
            builder.Property(x => x.Description).HasMaxLength(250);
            builder.Property(x => x.FileType).HasMaxLength(50);

            // LanguageId is required, so we need to set up the relationship
            // This is a required relationship, so we need to set the foreign key
            builder
                .HasOne(a => a.Language)
                .WithMany()
                .IsRequired()
                .HasForeignKey(a => a.LanguageId);
        }
    }

    public class DocumentLanguage
    {
        public int Id { get; set; }

        [Display(Name = "Navn")]
        public string Name { get; set; }

        public string Suffix { get; set; }

        public string Code { get; set; }

        public bool Publish { get; set; }
    }

    public class DocumentLanguageConfiguration : IEntityTypeConfiguration<DocumentLanguage>
    {
        public void Configure(EntityTypeBuilder<DocumentLanguage> builder)
        {
            builder.Property(x => x.Name).IsRequired().HasMaxLength(50);
            builder.Property(x => x.Suffix).HasMaxLength(5);
            builder.Property(x => x.Code).HasMaxLength(10);
        }
    }
}
