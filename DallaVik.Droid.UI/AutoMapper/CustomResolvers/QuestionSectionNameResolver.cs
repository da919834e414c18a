/*
 * Picks the quality-of-life section heading for each user: carers get CarerSectionText and
 * everyone else gets SectionName. The user service is resolved from the container for every mapped
 * section, so the role is read at mapping time and never cached here.
 */
using AutoMapper;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;
using Unity;
using BusinessIoC = DallaVik.Business.DependencyResolution.IoC;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class QuestionSectionNameResolver : IValueResolver<QolQuestionSection, QolQuestionSectionModel, string>
	{
		public string Resolve(QolQuestionSection source,
			QolQuestionSectionModel destination,
			string destMember,
			ResolutionContext context)
		{
			var userService = BusinessIoC.Container.Resolve<IUserService>();

			//Override the section name for Carers if required
			return userService.IsInRole(EMemberType.Carer)
				? source.CarerSectionText
				: source.SectionName;
		}
	}
}
