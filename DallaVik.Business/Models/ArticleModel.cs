/*
 * Holds one full article for display: body, title, introduction, hero image and video, date and
 * read-time text, sort order, content tags and favourite state, and implements IIdentifiable and
 * IFavouritable.
 */
using System;
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models
{
	public class ArticleModel : IIdentifiable, IFavouritable
	{
		public int Id { get; set; }
		public string PageContent { get; set; } 
		public string Title { get; set; }
		public string Introduction { get; set; }
		public string HeroImageUrl { get; set; }
		public string HeroVideoEmbed { get; set; }
		public string DateAndReadTimeText { get; set; }
		public bool IsFavourite { get; set; }
		/// <summary>
		/// Nullable, so the model can carry no favourite date at all.
		/// </summary>
		public DateTimeOffset? DateFavourited { get; set; }
		public int SortOrder { get; set; }
		public List<ContentTagModel> ContentTags { get; set; }
	}
}
