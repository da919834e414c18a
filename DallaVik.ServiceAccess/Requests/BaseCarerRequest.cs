/*
 * Abstract base that gives requests a PatientId string.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests
{
    public abstract class BaseCarerRequest
    {
        public string PatientId { get; set; }
    }
}
