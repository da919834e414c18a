/*
 * Stores mindfulness modules and their audio files locally, refreshing them from the server while
 * keeping the stored audio records, and it tracks playback position and download state per audio
 * file. Favourites handling comes from the base class, which works on the repository set in the
 * constructor. GetAllMindfulnessModules expands each module into one model per voice, and
 * GetRecommended returns the server-flagged subset in server order.
 */
using Android.Runtime;
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses.Mindfulness;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DallaVik.Business.Services
{
    public class MindfulnessModuleService : BaseFavouritableService<IMindfulnessModuleRepository, MindfulnessModule, MindfulnessModuleModel>, IMindfulnessModuleService
    {
        private readonly IMindfulnessModuleClient _mindfulnessModuleClient;
        private readonly IUserRepository _userRepository;
        private readonly ApiConfig _apiConfig;

        //Design time constructor do not delete!
        [Preserve]
        public MindfulnessModuleService(IMindfulnessModuleRepository mindfulnessModuleRepository, IUserRepository userRepository,
            IMindfulnessModuleClient mindfulnessModuleClient, IFavouritesClient favouritesClient, IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient, IAuthenticationService authenticationService, ServiceConfig serviceConfig, ApiConfig apiConfig) :
            base(favouritesClient, accountStoreHelper, authenticationService, accountClient, serviceConfig)
        {
            // The base class reads and writes modules through EntityRepository, so it must be
            // assigned here before any other member is used.
            this.EntityRepository = mindfulnessModuleRepository;
            this._userRepository = userRepository;
            this._mindfulnessModuleClient = mindfulnessModuleClient;
            this._apiConfig = apiConfig;
        }

        /// <summary>
        /// Returns false without any network call when there is no auth token. Existing audio
        /// records are captured by module id before DeleteAll, so a refreshed module with the same
        /// id gets its stored audio record back, updated from the response, instead of a freshly
        /// mapped one.
        /// </summary>
        public override async Task<bool> PullFromServerAsync(string languageCode)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();

            if (!string.IsNullOrEmpty(authToken))
            {
                var moduleResponse = await this._mindfulnessModuleClient.Get(authToken, languageCode);
                var recommendedModuleResponse = await this._mindfulnessModuleClient.GetRecommended(authToken, languageCode);

                var existingAudioFiles = EntityRepository.GetAll().ToDictionary(a => a.Id, a => a.AudioFiles.ToList());
                EntityRepository.DeleteAll();

                var counter = 0;
                foreach (var item in moduleResponse)
                {
                    // SortOrder is the position in the server response, numbered 0, 1, 2 and so
                    // on. GetRecommended orders by it.
                    item.SortOrder = counter;
                    item.IsRecommended = recommendedModuleResponse.Any(a => a.Id == item.Id);

                    var entity = EntityRepository.UpdateEntity(item);

                    foreach (AudioFileMetaResponse audio in item.AudioFiles)
                    {
                        // At most one stored audio file is expected per IsMaleAudio value. Two
                        // stored files with the same value would make SingleOrDefault throw.
                        var existingAudio = existingAudioFiles.GetValueOrDefault(entity.Id)?.SingleOrDefault(a => a.IsMaleAudio == audio.IsMaleAudio);
                        if (existingAudio != null)
                        {
                            EntityRepository.UpdateAudioFile(audio, existingAudio);
                            EntityRepository.AddAudioFile(entity.Id, existingAudio);
                        }
                        else
                        {
                            EntityRepository.AddAudioFile(entity.Id, Mapper.Map<AudioFileMeta>(audio));
                        }
                    }

                    counter++;
                }

                return true;
            }

            return false;
        }

        public IEnumerable<MindfulnessModuleModel> GetMindfulnessModules()
        {
            return Mapper.Map<IEnumerable<MindfulnessModuleModel>>(this.EntityRepository.GetAll());
        }

        /// <summary>
        /// Produces one model per audio file. For i = 0, Convert.ToBoolean gives false (the
        /// non-male voice), and for i = 1 it gives true. A module with both voices therefore yields
        /// two entries, non-male first, and a module with no audio yields none.
        /// </summary>
        public IEnumerable<MindfulnessModuleModel> GetAllMindfulnessModules()
        {
            var mindfulnessModules = this.EntityRepository.GetAll();

            var convertedModules = Mapper.Map<List<MindfulnessModuleModel>>(mindfulnessModules);

            var finalList = new List<MindfulnessModuleModel>();
            foreach (var model in convertedModules)
            {
                var entity = mindfulnessModules.First(a => a.Id == model.Id);
                {
                    for (var i = 0; i < 2; i++)
                    {
                        // A fresh model is mapped on each pass so that the two entries do not
                        // share one AudioFileMeta.
                        var newModel = Mapper.Map<MindfulnessModuleModel>(entity);
                        var audioFileEntity = entity.AudioFiles.FirstOrDefault(a => a.IsMaleAudio == Convert.ToBoolean(i));

                        if (audioFileEntity != null)
                        {
                            newModel.AudioFileMeta = Mapper.Map<AudioFileMetaModel>(audioFileEntity);
                            finalList.Add(newModel);
                        }
                    }
                }
            }

            return finalList;
        }

        public MindfulnessModuleModel GetById(int id)
        {
            var module = this.EntityRepository.GetById(id);
            var user = this._userRepository.Get();
            return Mapper.Map<MindfulnessModuleModel>(module);
        }

        /// <summary>
        /// Single throws unless the module has exactly one audio file with this mediaId. The same
        /// holds for UpdateCurrentPosition.
        /// </summary>
        public void UpdateMaxPlayingPosition(int id, int mediaId, int maxPlayingPosition)
        {
            var module = this.EntityRepository.GetById(id);
            var audioFile = module.AudioFiles.Single(a => a.MediaId == mediaId);

            this.EntityRepository.UpdateMaxPlayingPosition(audioFile, maxPlayingPosition);
        }

        public void UpdateCurrentPosition(int id, int mediaId, int currentPosition)
        {
            var module = this.EntityRepository.GetById(id);
            var audioFile = module.AudioFiles.Single(a => a.MediaId == mediaId);

            this.EntityRepository.UpdateCurrentPosition(audioFile, currentPosition);
        }

        public void SetDownloading(int moduleId, int mediaId, bool downloading)
        {
            this.EntityRepository.SetDownloading(moduleId, mediaId, downloading);
        }

        /// <summary>
        /// First throws if the module has no audio file with this mediaId.
        /// </summary>
        public bool IsDownloading(int moduleId, int mediaId)
        {
            var module = this.EntityRepository.GetById(moduleId);
            return module.AudioFiles.First(a => a.MediaId == mediaId).IsDownloading;
        }

        /// <summary>
        /// Clears the downloading flag for the first non-male and first male audio file of every
        /// module. This lets stale flags, such as one left by an interrupted download, stop
        /// blocking new downloads.
        /// </summary>
        public void ResetAllDownloadingStates()
        {
            var mindfulnessModules = this.EntityRepository.GetAll();

            var convertedModules = Mapper.Map<List<MindfulnessModuleModel>>(mindfulnessModules);

            foreach (var model in convertedModules)
            {
                var entity = mindfulnessModules.First(a => a.Id == model.Id);
                {
                    for (var i = 0; i < 2; i++)
                    {
                        var audioFileEntity = entity.AudioFiles.FirstOrDefault(a => a.IsMaleAudio == Convert.ToBoolean(i));
                        if (audioFileEntity != null)
                        {
                            SetDownloading(entity.Id, audioFileEntity.MediaId, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recommendation is the IsRecommended flag set during PullFromServerAsync, and the results
        /// come back in server order via SortOrder.
        /// </summary>
        public IEnumerable<MindfulnessModuleModel> GetRecommended()
        {
         return Mapper.Map<IEnumerable<MindfulnessModuleModel>>(EntityRepository.GetAll().ToList().Where(a => a.IsRecommended).OrderBy(a => a.SortOrder));
        }
    }
}
