/*
 * A link between two member accounts: the link id, the requesting and approving member ids, the
 * approval status and a data-entry flag. It also holds the other party's name, email and
 * pseudo-member flag, and whether to show a rejection message.
 */
using DallaVik.Data.Enum;
using DallaVik.Data.Entities;

namespace DallaVik.Business.Models.AccountLink
{
    public class LinkAccountModel
    {
        public bool IsMemberRequesting { get; set; }
        public string LinkId { get; set; }
        public int MemberRequestingId { get; set; }
        public int MemberApprovingId { get; set; }
        public EApprovalStatus ApprovalStatus { get; set; }
        
        public bool IsDataEntryEnabled { get; set; }

        public string OtherPartyMemberName { get; set; }
        public string OtherPartyMemberEmail { get; set; }

        public bool OtherPartyIsPseudoMember { get; set; }
        public bool ShowRejectedNotificationMessage { get; set; }
    }
}
