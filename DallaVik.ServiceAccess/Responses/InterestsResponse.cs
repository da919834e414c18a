/*
 * Carries the list of interest node ids sent back by the service.
 */
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses
{
    public class InterestsResponse
    {
        public List<int> InterestNodeIds { get; set; }
    }
}
