/*
 * One selectable interest: its node id, display text and icon class name.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class InterestResponse
    {
        public int Id { get; set; }
        public string DisplayText { get; set; }
        public string IconClass { get; set; }
    }
}
