/*
 * An audio module with its files, tags, sort order, and favourite and recommendation flags.
 */
using DallaVik.ServiceAccess.Responses.Article;
using DallaVik.Data.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Mindfulness
{
    public class MindfulnessModuleResponse : IIdentifiable
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public IEnumerable<AudioFileMetaResponse> AudioFiles { get; set; }
        /// <summary>
        /// The JSON key IsFavourited maps onto IsFavourite; DateFavourited is nullable, so a module
        /// that is not a favourite can carry no date.
        /// </summary>
        [JsonProperty(PropertyName = "IsFavourited")]
        public bool IsFavourite { get; set; }
        public DateTimeOffset? DateFavourited { get; set; }
        public IEnumerable<ContentTagResponse> ContentTags { get; set; }
        public int SortOrder { get; set; }
        public bool IsRecommended { get; set; }
    }
}
