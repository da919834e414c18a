/*
 * Realm entity for the one stored carer–patient link row. LinkAccountService replaces this row on
 * each pull. The two member ids show which side asked for the link and which side approves it.
 */
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class AccountLink : RealmObject, IIdentifiable
    {
        [Preserve]
        public AccountLink()
        {
        }

        [PrimaryKey, Preserve]
        public int Id { get; set; }

        [Preserve]
        public string LinkId { get; set; }

        /// <summary>
        /// LinkAccountService compares this with the local user's Id to set IsMemberRequesting.
        /// </summary>
        [Preserve]
        public int MemberRequestingId { get; set; }

        [Preserve]
        public int MemberApprovingId { get; set; }

        [Preserve]
        public int ApprovalStatus { get; set; }

        [Preserve]
        public string OtherPartyMemberName { get; set; }

        [Preserve]
        public string OtherPartyMemberEmail { get; set; }

        /// <summary>
        /// When true, a carer can enter data before the link is approved.
        /// </summary>
        [Preserve]
        public bool OtherPartyIsPseudoMember { get; set; }

        [Preserve]
        public bool ShowRejectedNotificationMessage { get; set; }
    }
}
