/*
 * Carries a single consent flag in a request body.
 */
namespace DallaVik.ServiceAccess.Requests
{
    public class ConsentRequest
    {
        public bool Consented { get; set; }
    }
}
