/*
 * Carries a single email marketing subscription flag.
 */
namespace DallaVik.ServiceAccess.Requests
{
    public class MarketingConsentRequest
    {
        public bool SubscribeToEmailMarketing { get; set; }
    }
}
