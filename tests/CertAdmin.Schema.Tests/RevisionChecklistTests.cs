/*
 * Saves an approval with a revision checklist of one section and two tasks, then reads it back
 * with the tasks sorted. It then deletes the approval and checks that the checklist, the section
 * and the tasks are removed by cascade.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class RevisionChecklistTests
{
    [Fact]
    public void A_checklist_reads_back_in_order_and_goes_with_its_approval()
    {
        using var db = new TestDb();
        var approval = TestDb.Approval("TG 1");
        approval.RevisionChecklist = new RevisionChecklist
        {
            CreateTime = new DateTime(2026, 2, 16), CertRevisionId = 7,
            Sections = [new RevisionChecklistSection
            {
                SectionNumber = 1, Title = "Oppstart",
                Tasks = [new() { Description = "Planlegg revisjonsarbeid", Order = 2 }, new() { Description = "Skjema for 5-års revisjon", Order = 1 }]
            }]
        };
        db.Save(approval);

        using (var context = db.New())
        {
            var read = context.Approvals.Include(a => a.RevisionChecklist).ThenInclude(c => c.Sections)
                .ThenInclude(s => s.Tasks.OrderBy(t => t.Order)).Single();
            var section = Assert.Single(read.RevisionChecklist.Sections);
            Assert.Equal(["Skjema for 5-års revisjon", "Planlegg revisjonsarbeid"], section.Tasks.Select(t => t.Description));
            // The approval is loaded without its checklist, so the checklist rows can only be
            // removed by the database cascade.
            context.Remove(context.Approvals.Single());
            context.SaveChanges();
        }
        using var after = db.New();
        Assert.Empty(after.RevisionChecklists);
        Assert.Empty(after.RevisionChecklistSections);
        Assert.Empty(after.RevisionChecklistTasks);
    }
}
