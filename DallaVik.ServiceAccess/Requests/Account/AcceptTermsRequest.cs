/*
 * Body for AcceptLatestTerms, which carries the email marketing choice.
 */
namespace DallaVik.ServiceAccess.Requests.Account
{
    public class AcceptTermsRequest
    {
        public bool SubscribeToEmailMarketing { get; set; }
    }
}
