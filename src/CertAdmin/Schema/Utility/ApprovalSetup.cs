/*
 * Declares two enums with fixed integer values, one for snapshot categories and one for approval
 * types.
 */
using CertAdmin.Schema.Model;

namespace CertAdmin.Schema.Utility
{
    public enum ApprovalSnapshotCategory
    {
        ApprovalType = 0,
        ProductGroup = 1,
        CprGroup = 2
    }

    public enum ApprovalTypeId
    {
        /// <summary>
        /// Zero is None, so a default ApprovalTypeId reads as None.
        /// </summary>
        None = 0,
        TG = 1,
        PS = 2,
        ETA = 3,
        Person = 4,
        EPD = 5,
        AVCP = 6,
        NGS = 7,
        MiljøS = 8
    }
}
