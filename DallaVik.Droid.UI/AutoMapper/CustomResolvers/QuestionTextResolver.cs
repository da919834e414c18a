/*
 * Picks the wording of each quality-of-life question by role: a carer gets CarerQuestionText and
 * any other member gets Question. The role check goes through the container's user service on
 * every mapping, so the text reflects the role at the moment of mapping.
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
	public class QuestionTextResolver : IValueResolver<QolQuestion, QolQuestionModel, string>
	{
		public string Resolve(QolQuestion source,
			QolQuestionModel destination,
			string destMember,
			ResolutionContext context)
		{
			var userService = BusinessIoC.Container.Resolve<IUserService>();

			//Override the question text for Carers if required
			return userService.IsInRole(EMemberType.Carer)
				? source.CarerQuestionText
				: source.Question;
		}
	}
}
