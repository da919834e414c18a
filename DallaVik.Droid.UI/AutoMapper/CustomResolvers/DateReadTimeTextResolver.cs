/*
 * Builds the date and read-time line for article preview cards: the creation date as
 * day-month-two-digit-year, a bar, then the read length as stored. For example, 5 March 2021 with
 * "4 min" gives "05-03-21 | 4 min".
 */
using AutoMapper;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Data.Entities;
using Unity;
using BusinessIoC = DallaVik.Business.DependencyResolution.IoC;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class DateReadTimeTextResolver : IValueResolver<Article, ArticlePreviewModel, string>
	{
		public string Resolve(Article source,
			ArticlePreviewModel destination,
			string destMember,
			ResolutionContext context)
		{
			var dictionaryItemService = BusinessIoC.Container.Resolve<IDictionaryItemService>();
			var readLength = source.ArticleReadLength;
			return $"{source.CreatedDate:dd-MM-yy} | {readLength}";
		}
	}
}
