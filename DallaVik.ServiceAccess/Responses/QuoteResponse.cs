/*
 * A quote with its favourite state; JsonProperty maps the service's QuoteText and QuoteDate onto
 * Text and DateAdded.
 */
using Newtonsoft.Json;
using System;

namespace DallaVik.ServiceAccess.Responses
{
    public class QuoteResponse
    {
        public int Id { get; set; }

        [JsonProperty(PropertyName = "QuoteText")]
        public string Text { get; set; }

        public string Quotee { get; set; }

        [JsonProperty(PropertyName = "QuoteDate")]
        public DateTime DateAdded { get; set; }

        public bool IsFavourited { get; set; }

        /// <summary>
        /// Null when the quote is not a favourite.
        /// </summary>
        public DateTime? DateFavourited { get; set; }
    }
}
