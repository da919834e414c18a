/*
 * Updates a link's approval state; ApprovalStatus is a string here, but AccountLinkResponse
 * returns it as an integer.
 */
using System;

namespace DallaVik.ServiceAccess.Requests.LinkAccount
{
    public class UpdateLinkRequest
    {
        public string Id { get; set; }
        public int MemberRequestingId { get; set; }
        public int MemberApprovingId { get; set; }
        public string ApprovalStatus { get; set; }
        public DateTime ApprovalRequested { get; set; }
        public DateTime ApprovalLastUpdated { get; set; }
    }
}
