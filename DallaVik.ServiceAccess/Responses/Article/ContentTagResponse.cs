/*
 * A tag attached to content, given as an id and display text.
 */
namespace DallaVik.ServiceAccess.Responses.Article
{
    public class ContentTagResponse
    {
        public int Id { get; set; }

        public string DisplayText { get; set; }
    }
}
