/*
 * Plain data holder for an id, display text and icon class.
 */
namespace DallaVik.Business.Models
{
    public class InterestModel
    {
        public int Id { get; set; }
        public string DisplayText { get; set; }
        public string IconClass { get; set; }
    }
}
