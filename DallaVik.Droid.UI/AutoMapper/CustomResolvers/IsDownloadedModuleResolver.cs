/*
 * Marks an audio module as downloaded when its file exists on the device. The folder comes from
 * the config's files directory and the file name from the media id plus the audio file version, so
 * a newer version reads as not downloaded.
 */
using System.IO;
using AutoMapper;
using DallaVik.Business.Constants;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Data.Entities;
using Unity;
using BusinessIoC = DallaVik.Business.DependencyResolution.IoC;

namespace DallaVik.Droid.UI.AutoMapper.CustomResolvers
{
	public class IsDownloadedModuleResolver : IValueResolver<AudioFileMeta, AudioFileMetaModel, bool>
	{
		public bool Resolve(AudioFileMeta source,
			AudioFileMetaModel destination,
			bool destMember,
			ResolutionContext context)
		{
			var config = BusinessIoC.Container.Resolve<DallaVik.Business.Config.Models.ServiceConfig>();
			var path = string.Format(Constants.ModuleDocumentsPath, config.FilesDirectory);
			var name = string.Format(Constants.ModuleNameFormatted, source.MediaId, source.AudioFileVersion);
			return File.Exists(Path.Combine(path, name));
		}
	}
}
