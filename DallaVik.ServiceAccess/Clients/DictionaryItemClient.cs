/*
 * Fetches localized text: dictionary entries and core page entries for one language code. These
 * calls send no token, so GetAsync adds no Authorization header, though the shared cookie is still
 * attached. A 2xx reply is parsed as a JSON array and any other status throws a plain Exception.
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
    public class DictionaryItemClient : BaseClient, IDictionaryItemClient
    {
        private const string DICTIONARY_ROUTE = "umbraco/api/dictionaryapi/get?languageCode={0}";
        private const string CORE_PAGE_DICTIONARY_ROUTE = "umbraco/api/ContentApi/GetCorePages?languageCode={0}";

        [Android.Runtime.Preserve]
        public DictionaryItemClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// The language code goes unescaped into the query, e.g. "en" gives "get?languageCode=en".
        /// </summary>
        public async Task<IEnumerable<DictionaryItemResponse>> GetAll(string languageCode)
        {
            var response = await GetAsync(string.Format(DICTIONARY_ROUTE, languageCode));

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<DictionaryItemResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get dictionary items");
        }

        /// <summary>
        /// Same flow as GetAll but with a different route and element type.
        /// </summary>
        public async Task<IEnumerable<CorePageDictionaryResponse>> GetCorePages(string languageCode)
        {
            var response = await GetAsync(string.Format(CORE_PAGE_DICTIONARY_ROUTE, languageCode));

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<CorePageDictionaryResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get corepage dictionary items");
        }
    }
}
