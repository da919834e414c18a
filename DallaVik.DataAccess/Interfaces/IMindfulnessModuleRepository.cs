/*
 * Mindfulness module repository that combines the storage, favourites and sync contracts with
 * audio-file operations: playback position tracking, download state keyed by module and media id,
 * and adding or updating audio file metadata.
 */
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IMindfulnessModuleRepository : IBaseRepository<MindfulnessModule>, IBaseFavouritableRepository<MindfulnessModule>, IBaseSynchronizableRepository<MindfulnessModule>
    {
        void UpdateMaxPlayingPosition(AudioFileMeta audioFileMeta, int maxPlayingPosition);
        void UpdateCurrentPosition(AudioFileMeta audioFileMeta, int currentPosition);
        void SetDownloading(int moduleId, int mediaId, bool downloading);
        /// <summary>
        /// T is unconstrained, so a response of any type can be applied to the given metadata.
        /// </summary>
        AudioFileMeta UpdateAudioFile<T>(T response, AudioFileMeta audioFileMeta);
        AudioFileMeta AddAudioFile(int id, AudioFileMeta audioFileMeta);
    }
}
