/*
 * State of one audio file: duration, seek and furthest playing positions, download flags, version,
 * source URL, and the male-voice flag that MindfulnessModuleModel matches on.
 */
namespace DallaVik.Business.Models.Mindfulness
{
    public class AudioFileMetaModel
    {
        public double FileDurationInSeconds { get; set; }
        public int MediaId { get; set; }
        public int SeekPosition { get; set; }
        public int MaxPlayingPosition { get; set; }
        public bool IsDownloading { get; set; }
        public int AudioFileVersion { get; set; }
        public string AudioFileUrl { get; set; }
        public bool IsDownloaded { get; set; }
        public bool IsMaleAudio { get; set; }
    }
}
