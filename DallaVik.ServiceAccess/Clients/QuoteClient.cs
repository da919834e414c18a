/*
 * Fetches the quotes for one language with an authenticated GET. A 2xx reply is parsed into
 * QuoteResponse items and any other status throws a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class QuoteClient : BaseClient, IQuoteClient
    {
        const string GET_ALL_QUOTE_ROUTE = "umbraco/api/QuoteOfWeekAPI/GetQuotes?languageCode={0}";

        [Android.Runtime.Preserve]
        public QuoteClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// For example, "en" yields "GetQuotes?languageCode=en". The result is the whole list as
        /// the server returns it.
        /// </summary>
        public async Task<IEnumerable<QuoteResponse>> GetAll(string authToken, string languageCode)
        {

            var response = await GetAsync(string.Format(GET_ALL_QUOTE_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<QuoteResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get Quotes");
        }
    }
}
