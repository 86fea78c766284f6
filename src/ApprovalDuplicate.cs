using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CertAdmin.Schema.Model
{

    /// <summary>
    /// Links a main certificate to its duplicate; deleting the main one is blocked while links
    /// exist, because the delete rule is NoAction.
    /// </summary>
    public class ApprovalDuplicate
    {
        public int Id { get; set; }
        [Display(Name = "Hovedsertifikat")]
        public virtual Approval MainCertificate { get; set; }
        public int MainCertificateId { get; set; }
        [Display(Name = "Duplikat")]
        public virtual Approval DuplicateCertificate { get; set; }
        public int DuplicateCertificateId { get; set; }

        [Display(Name = "Opprettet")]
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;

        [Display(Name = "Opprettet av")]
        public string CreatedBy { get; set; }
    
        [Display(Name = "Kommentar")]
        public string Comment { get; set; }

    }



}
