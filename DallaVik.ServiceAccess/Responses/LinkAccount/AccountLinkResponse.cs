/*
 * A link between two member accounts: the requesting and approving member ids, the approval status
 * as an integer, and details of the other party.
 */
namespace DallaVik.ServiceAccess.Responses.LinkAccount
{
    public class AccountLinkResponse
    {
        public string Id { get; set; }
        public int MemberRequestingId { get; set; }
        public int MemberApprovingId { get; set; }
        public int ApprovalStatus { get; set; }
        public string OtherPartyMemberName { get; set; }
        public string OtherPartyMemberEmail { get; set; }
        public bool OtherPartyIsPseudoMember { get; set; }
        public bool ShowRejectedNotificationMessage { get; set; }
    }
}
