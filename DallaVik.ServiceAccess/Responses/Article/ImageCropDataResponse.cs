/*
 * A named crop alias with its width and height as integers.
 */
namespace DallaVik.ServiceAccess.Responses.Article
{
    public class ImageCropDataResponse
    {
        public string Alias { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
