/*
 * Metadata for one audio file: its URL, voice gender flag, duration in seconds, version and media
 * id.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Responses.Mindfulness
{
    public class AudioFileMetaResponse
    {
        public string AudioFileUrl { get; set; }
        public bool IsMaleAudio { get; set; }
        public double FileDurationInSeconds { get; set; }
        public int AudioFileVersion { get; set; }
        public int MediaId { get; set; }
    }
}
