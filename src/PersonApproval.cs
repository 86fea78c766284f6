/*
 * Extends the shared approval entity with person certification data: the certified person,
 * employer, standard, level, discipline and scopes, plus an invoice-info flag. Its configuration
 * maps only the optional employer link. PersonApprovalScope is a join entity whose composite key
 * allows each scope once per approval.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Audit.EntityFramework;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace CertAdmin.Schema.Model
{
    [AuditInclude]
    public class PersonApproval : Approval
    {
        public virtual CertifiedPerson CertifiedPerson { get; set; }
        /// <summary>
        /// Non-nullable, so EF Core treats the link to the certified person as required.
        /// </summary>
        public int CertifiedPersonId { get; set; }

        [Display(Name = "Arbeidsgiver")]
        public virtual Company Employer { get; set; }
        public int? EmployerId { get; set; }

        [Display(Name = "Standard")]
        public virtual ApprovalStandard Standard { get; set; }
        public int? StandardId { get; set; }

        [Display(Name = "Nivå")]
        public virtual ApprovalLevel Level { get; set; }
        /// <summary>
        /// Level's key is LevelId further down; the ApprovalDiscipline pair in between is optional
        /// because its key is nullable.
        /// </summary>
        public int? ApprovalDisciplineId { get; set; }
        public virtual ApprovalDiscipline ApprovalDiscipline { get; set; }
        public virtual IList<PersonApprovalScope> PersonApprovalScopes { get; set; }
        public int? LevelId { get; set; }

        [Display(Name = "Mangler fakturainfo")]
        public bool MissingInvoiceInfo { get; set; }

        [Display(Name = "Mangler fakturainfo dato")]
        [DisplayFormat(DataFormatString = "{0:d}", ApplyFormatInEditMode = true)]
        public DateTime? MissingInvoiceInfoDate { get; set; }

    }

    public class PersonApprovalConfiguration : IEntityTypeConfiguration<PersonApproval>
    {
        public void Configure(EntityTypeBuilder<PersonApproval> builder)
        {
            // Employer goes to Company with no collection on the other side; the nullable
            // EmployerId keeps it optional.
            builder
                .HasOne(x => x.Employer)
                .WithMany()
                .HasForeignKey(x => x.EmployerId)
                ;
        }
    }

    public class PersonApprovalScope
    {
        public int ScopeId { get; set; }
        public virtual Scopes Scope { get; set; }
        public int PersonApprovalId { get; set; }
        public virtual PersonApproval PersonApproval { get; set; }
    }


    public class PersonApprovalScopeConfiguration : IEntityTypeConfiguration<PersonApprovalScope>
    {
        public void Configure(EntityTypeBuilder<PersonApprovalScope> builder)
        {
            // Approval id first, then scope id: a scope can appear at most once per approval.
            builder.HasKey(k => new { k.PersonApprovalId, k.ScopeId });
        }
    }

}
