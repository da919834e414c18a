/*
 * Plain holder for a tag's numeric id and its display text.
 */
namespace DallaVik.Business.Models
{
    public class ContentTagModel
    {
        public string DisplayText { get; set; }
        public int Id { get; set; }
    }
}
