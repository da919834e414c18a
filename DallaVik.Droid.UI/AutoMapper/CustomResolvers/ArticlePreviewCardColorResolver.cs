/*
 * Supplies the integer for the card colour member of ArticlePreviewModel, and returns the same
 * fixed value for every article whatever its content.
 */
using AutoMapper;
using DallaVik.Business.Models;
using DallaVik.Data.Entities;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class ArticlePreviewCardColorResolver : IValueResolver<Article, ArticlePreviewModel, int>
	{
		public int Resolve(Article source, ArticlePreviewModel destination, int destMember,
			ResolutionContext context)
		{
			return Resource.Color.articlePreviewThirdCardColor;
		}
	}
}
