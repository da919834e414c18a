/*
 * Approval states; Pending is the zero value, so it is the default.
 */
namespace DallaVik.Data.Enum
{
    public enum EApprovalStatus
    {
        Pending,
        Approved,
        Rejected
    }
}
