/*
 * Persists a quote and its attribution as a Realm object, carrying favourite state and sync
 * bookkeeping: a modification time, synced and deleted flags, and a nullable ApiId.
 */
using System;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
	[Preserve(AllMembers = true)]
	public class Quote : RealmObject, IIdentifiable, IFavouritable, ISynchronizable
	{
		[Preserve, PrimaryKey]
		public int Id { get; set; }

		[Preserve]
		public string Text { get; set; }

		[Preserve]
		public string Quotee { get; set; }

		[Preserve]
		public DateTimeOffset DateAdded { get; set; }

		[Preserve]
		public DateTimeOffset? DateFavourited { get; set; }

		[Preserve]
		public bool IsFavourite { get; set; }

		[Preserve]
		public DateTimeOffset DateModified { get; set; }

		[Preserve]
		public bool IsSynced { get; set; }

		[Preserve]
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Nullable, so a quote can be stored before any ApiId is set.
		/// </summary>
		[Preserve]
		public int? ApiId { get; set; }

		[Preserve]
		public Quote()
		{
		}
	}
}
