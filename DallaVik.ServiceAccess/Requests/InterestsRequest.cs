/*
 * Sends the chosen interest node ids as one list.
 */
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Requests
{
    public class InterestsRequest
    {
        public List<int> InterestNodeIds { get; set; }
    }
}
