/*
 * A mindfulness module with its audio files in both voices. The constructor taking entities
 * resolves IUserService from the Unity container, reads the current user's voice preference, picks
 * the first file with that voice as AudioFileMeta, and maps every file into AudioFileMetas with
 * the static AutoMapper mapper. The parameterless constructor leaves both audio properties null.
 * GetAudioFileMeta then lets a caller pick a voice explicitly from the mapped list.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Interfaces;
using DallaVik.Data.Entities;
using System;
using Unity;
using DallaVik.Business.DependencyResolution;

namespace DallaVik.Business.Models.Mindfulness
{
    public class MindfulnessModuleModel : IIdentifiable, IFavouritable
    {

        public MindfulnessModuleModel(IEnumerable<AudioFileMeta> audioFiles)
        {
            var userService = IoC.Container.Resolve<IUserService>();
            var user = userService.GetCurrentUser();
            // When no file has the preferred voice, file is null, and that null is what gets
            // mapped into AudioFileMeta.
            var file = audioFiles.FirstOrDefault(a => a.IsMaleAudio == user.MaleAudioGenderPreference);
            AudioFileMeta = Mapper.Map<AudioFileMetaModel>(file);

            AudioFileMetas = Mapper.Map<IEnumerable<AudioFileMetaModel>>(audioFiles);
        }

        public MindfulnessModuleModel()
        {
            
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsFavourite { get; set; }
        public DateTimeOffset? DateFavourited { get; set; }
        public AudioFileMetaModel AudioFileMeta { get; set; }

        public IEnumerable<AudioFileMetaModel> AudioFileMetas { get; set; }

        public IEnumerable<ContentTagModel> ContentTags { get; set; }

        public AudioFileMetaModel GetAudioFileMeta(bool isMaleVoice)
        {
            // First throws when no file has the requested voice, and it needs AudioFileMetas to be
            // set, which only the entity constructor or a caller does.
            return AudioFileMetas.First(a => a.IsMaleAudio == isMaleVoice);
        }
    }
}
