/*
 * Holds the checklist recorded against an approval: a checked flag and a notes field for each
 * planning check, the closing remarks and letter-of-intent fields, and the sections it owns. The
 * configuration ties each checklist one-to-one to an approval and indexes CertRevisionId, both
 * alone and together with CreateTime. Sections and their tasks hang off the checklist through
 * RevisionChecklistSection.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

/// <summary>
/// The revision checklist of one approval, with its sections and their tasks.
/// </summary>
public class RevisionChecklist
{
    public int Id { get; set; }

    public virtual Approval Approval { get; set; }
    public int ApprovalId { get; set; }

    public DateTime CreateTime { get; set; }
    public int CreateUserId { get; set; }
    public int CertRevisionId { get; set; }

    public bool PlanSubmissionReqChecked { get; set; }
    public string PlanSubmissionReqNotes { get; set; }
    public bool SetbackDistancesChecked { get; set; }
    public string SetbackDistancesNotes { get; set; }
    public bool BuildingHeightChecked { get; set; }
    public string BuildingHeightNotes { get; set; }
    public bool BuildingCoverageChecked { get; set; }
    public string BuildingCoverageNotes { get; set; }
    public bool LotCoverageChecked { get; set; }
    public string LotCoverageNotes { get; set; }
    public bool ParkingChecked { get; set; }
    public string ParkingNotes { get; set; }
    public bool InfrastructureChecked { get; set; }
    public string InfrastructureNotes { get; set; }

    public string OtherReqsMet { get; set; }
    public bool LOIGiven { get; set; }
    public string LOIRequirements { get; set; }
    public string OtherRevisionNotes { get; set; }
    public string UserFullName { get; set; }

    /// <summary>
    /// Starts as an empty list, so sections can be added to a new checklist before anything is
    /// loaded.
    /// </summary>
    public virtual IList<RevisionChecklistSection> Sections { get; set; } = new List<RevisionChecklistSection>();
}

public class RevisionChecklistConfiguration : IEntityTypeConfiguration<RevisionChecklist>
{
    public void Configure(EntityTypeBuilder<RevisionChecklist> builder)
    {
        // HasForeignKey<RevisionChecklist> puts the key on this side. In a one-to-one relationship
        // that key is unique, so an approval has at most one checklist.
        builder.HasOne(x => x.Approval)
            .WithOne(x => x.RevisionChecklist)
            .HasForeignKey<RevisionChecklist>(x => x.ApprovalId);

        builder.HasIndex(x => x.CertRevisionId);
        // Both indexes lead with CertRevisionId. The second one also orders rows within each
        // revision by CreateTime.
        builder.HasIndex(x => new { x.CertRevisionId, x.CreateTime });
    }
}
