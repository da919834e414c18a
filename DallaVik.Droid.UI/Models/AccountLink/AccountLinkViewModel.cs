/*
 * Holds one account link request for a swipe-to-delete list. It carries the requester and approver
 * ids, the approval status with its request and last-update times, and the other party's name,
 * email and pseudo-member flag.
 */
using System;
using DallaVik.Droid.Business.Enums;
using DallaVik.Data.Enum;
using DallaVik.Droid.UI.Interfaces;

namespace DallaVik.Droid.UI.Models.AccountLink
{
	public class AccountLinkViewModel : ISwipeToDelete
	{
		public int Id { get; set; }
		public EDataListViewType ViewType { get; set; }
		public int MemberRequestingId { get; set; }
		public int MemberApprovingId { get; set; }
		public EApprovalStatus ApprovalStatus { get; set; }
		public DateTimeOffset ApprovalRequested { get; set; }
		public DateTimeOffset? ApprovalLastUpdated { get; set; }
		public string OtherPartyMemberName { get; set; }
		public string OtherPartyMemberEmail { get; set; }
		public bool OtherPartyIsPseudoMember { get; set; }
		public bool ShowRejectedNotificationMessage { get; set; }
	}
}
