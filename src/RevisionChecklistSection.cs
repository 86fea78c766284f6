/*
 * One numbered section of a revision checklist. It has an internal and an external title and
 * description, and it owns its list of tasks.
 */
using System.Collections.Generic;

namespace CertAdmin.Schema.Model;

public class RevisionChecklistSection
{
    public int Id { get; set; }

    public virtual RevisionChecklist RevisionChecklist { get; set; }
    public int RevisionChecklistId { get; set; }

    public int SectionNumber { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string ExternalTitle { get; set; }
    public string ExternalDescription { get; set; }

    /// <summary>
    /// Starts as an empty list, so tasks can be added to a new section directly.
    /// </summary>
    public virtual IList<RevisionChecklistTask> Tasks { get; set; } = new List<RevisionChecklistTask>();
}
