/*
 * Holds the shorter preview form of an article for lists: teaser, image, colour resource id,
 * creation date, sort order, content tags and favourite state, and implements IIdentifiable and
 * IFavouritable.
 */
using System;
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models
{
	public class ArticlePreviewModel : IIdentifiable, IFavouritable
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public string Teaser { get; set; }
		public string ImageUrl { get; set; }
		public string DateAndReadTimeText { get; set; }
		public int ColorResId { get; set; }
		public bool IsFavourite { get; set; }
		public DateTimeOffset? DateFavourited { get; set; }
		public DateTime CreatedDate { get; set; }
		public int SortOrder { get; set; }
		public List<ContentTagModel> ContentTags { get; set; }
	}
}
