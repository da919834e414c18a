/*
 * Chooses the hero image for an article. HeroImageUrl is used only when its lower-cased text
 * contains one of the listed extensions anywhere; otherwise ImageUrlSrc is used.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DallaVik.Business.Models;
using DallaVik.Data.Entities;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class ArticleHeroImageResolver : IValueResolver<Article, ArticleModel, string>
	{
		private readonly List<string> ImageFileTypes;
		public ArticleHeroImageResolver()
		{
			ImageFileTypes = new List<string>()
			{
				"png",
				"jpeg",
				"tiff",
				"gif"
			};
		}
		public string Resolve(Article source,
			ArticleModel destination,
			string destMember,
			ResolutionContext context)
		{
			// This is a substring match, so "a.jpg" does not contain "jpeg" and falls back to
			// ImageUrlSrc.
			var containsImageFile = ImageFileTypes.Any(source.HeroImageUrl.ToLowerInvariant().Contains);
			return !containsImageFile ? source.ImageUrlSrc : source.HeroImageUrl;
		}
	}
}
