/*
 * Builds the playable URL for an audio module. A URL containing "http" in any letter case, which
 * includes https, is returned unchanged. Any other URL gets the website URL put in front with no
 * separator added, so "/media/a.mp3" becomes WebsiteUrl followed by "/media/a.mp3".
 */
using System;
using AutoMapper;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Data.Entities;
using DallaVik.ServiceAccess.Config;
using Unity;
using BusinessIoC = DallaVik.Business.DependencyResolution.IoC;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class ModuleUrlResolver : IValueResolver<AudioFileMeta, AudioFileMetaModel, string>
	{
		private const string scheme = "http";

		public string Resolve(AudioFileMeta source,
			AudioFileMetaModel destination,
			string destMember,
			ResolutionContext context)
		{
			var apiConfig = BusinessIoC.Container.Resolve<ApiConfig>();
			if (source.AudioFileUrl.ToLowerInvariant().Contains(scheme))
			{
				return source.AudioFileUrl;
			}
			return apiConfig.WebsiteUrl + source.AudioFileUrl;
		}
	}
}
