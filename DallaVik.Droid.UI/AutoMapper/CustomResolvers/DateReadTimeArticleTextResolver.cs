/*
 * Builds the same date and read-time text as the preview resolver, but for the full ArticleModel.
 * If one format changes without the other, the cards and the article pages will disagree.
 */
using AutoMapper;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Data.Entities;
using Unity;
using BusinessIoC = DallaVik.Business.DependencyResolution.IoC;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class DateReadTimeArticleTextResolver : IValueResolver<Article, ArticleModel, string>
	{
		public string Resolve(Article source,
			ArticleModel destination,
			string destMember,
			ResolutionContext context)
		{
			var dictionaryItemService = BusinessIoC.Container.Resolve<IDictionaryItemService>();
			var readLength = source.ArticleReadLength;
			return $"{source.CreatedDate:dd-MM-yy} | {readLength}";
		}
	}
}
