/*
 * Sets or clears a favourite on a content node; the constructor requires both values.
 */
namespace DallaVik.ServiceAccess.Requests
{
    public class FavouriteRequest
    {
        public FavouriteRequest(int id, bool isFavourite)
        {
            UmbracoNodeId = id;
            IsFavourite = isFavourite;
        }
        public int UmbracoNodeId { get; set; }
        public bool IsFavourite { get; set; }
    }
}
