/*
 * Mindfulness modules with favourites: listed, fetched by id or recommended, with playback
 * positions and download flags tracked per media item.
 */
using DallaVik.Business.Models.Mindfulness;
using System.Collections.Generic;

namespace DallaVik.Business.Interfaces
{
    public interface IMindfulnessModuleService 
        : IBaseFavouritableService<MindfulnessModuleModel>
    {
        IEnumerable<MindfulnessModuleModel> GetMindfulnessModules();
        IEnumerable<MindfulnessModuleModel> GetAllMindfulnessModules();
        MindfulnessModuleModel GetById(int Id);
        /// <summary>
        /// A module can hold several media, so positions and download flags are addressed by the
        /// pair of module id and media id.
        /// </summary>
        void UpdateMaxPlayingPosition(int id, int mediaId, int maxPlayingPosition);
        void UpdateCurrentPosition(int id, int mediaId, int currentPosition);
        void SetDownloading(int moduleId, int mediaId, bool downloading);
        bool IsDownloading(int moduleId, int mediaId);
        /// <summary>
        /// Clears download flags at once, without a module or media id.
        /// </summary>
        void ResetAllDownloadingStates();
        IEnumerable<MindfulnessModuleModel> GetRecommended();
    }
}
