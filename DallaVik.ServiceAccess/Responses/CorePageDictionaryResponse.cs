/*
 * Pairs a page's document type name, title and subtitle with its content node id.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class CorePageDictionaryResponse
    {
        public string DocTypeName { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public int NodeId { get; set; }
    }
}
