/*
 * Stores one audio file's URL, version, duration and media id, along with playback progress and a
 * downloading flag. It has no primary key, so identical rows can exist side by side.
 */
using System;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class AudioFileMeta : RealmObject
    {
        [Preserve]
        public String AudioFileUrl { get; set; }

        [Preserve]
        public bool IsMaleAudio { get; set; }

        [Preserve]
        public double FileDurationInSeconds { get; set; }

        [Preserve]
        public int AudioFileVersion { get; set; }

        [Preserve]
        public int MediaId { get; set; }

        [Preserve]
        public int SeekPosition { get; set; }

        [Preserve]
        public int MaxPlayingPosition { get; set; }

        [Preserve]
        public bool IsDownloading { get; set; }
    }
}
