/*
 * Stores mindfulness modules with the favouriting and sync handling of its base, and manages the
 * AudioFileMeta objects in each module's AudioFiles list. It marks a file as downloading, saves
 * playback positions, maps a response onto a file's metadata and appends new files. Each change
 * runs in its own Write transaction, which Realm requires for changing stored objects.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;
using System.Linq;
using AutoMapper;

namespace DallaVik.DataAccess.Repositories
{
    public class MindfulnessModuleRepository : BaseFavouritableRepository<MindfulnessModule>, IMindfulnessModuleRepository
        {
        [Preserve]
        public MindfulnessModuleRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public void SetDownloading(int moduleId, int mediaId, bool downloading)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var module = GetById(moduleId);

            realm.Write(() =>
            {
                // The file is chosen by MediaId; First throws when the module has no file with
                // that id.
                module.AudioFiles.First(a => a.MediaId == mediaId).IsDownloading = downloading;
            });
        }

        /// <summary>
        /// Changes the passed object in place; it does not look the file up, so the caller supplies
        /// the AudioFileMeta to change.
        /// </summary>
        public void UpdateCurrentPosition(AudioFileMeta audioFileMeta, int currentPosition)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                audioFileMeta.SeekPosition = currentPosition;
            });
        }

        public void UpdateMaxPlayingPosition(AudioFileMeta audioFileMeta, int maxPlayingPosition)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                audioFileMeta.MaxPlayingPosition = maxPlayingPosition;
            });
        }

        public AudioFileMeta UpdateAudioFile<T>(T response, AudioFileMeta audioFileMeta)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            AudioFileMeta current = null;

            realm.Write(() =>
            {
                // AutoMapper copies matching members of the response onto the existing metadata
                // object, which is then returned.
                current = Mapper.Map(response, audioFileMeta);
            });

            return current;
        }

        public AudioFileMeta AddAudioFile(int id, AudioFileMeta audioFileMeta)
        {
            var realm = Realm.GetInstance(_realmConfiguration);
            var current = realm.Find<MindfulnessModule>(id);

            realm.Write(() =>
            {
                current.AudioFiles.Add(audioFileMeta);
            });
            return audioFileMeta;
        }
    }
}
