/*
 * Teaser data for listing an article: the image and crop sizes, title, description, read length,
 * link, sort order, tags and favourite flag.
 */
using DallaVik.Data.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Article
{
    public class ArticlePreviewResponse : IIdentifiable
    {
        public int Id { get; set; }
        public int ImageId { get; set; }
        public string ImageUrlSrc { get; set; }
        public IEnumerable<ImageCropDataResponse> TeaserImageCrops { get; set; }
        public DateTime CreatedDate { get; set; }
        public string TeaserDescription { get; set; }
        public int SortOrder { get; set; }
        public string ArticleReadLength { get; set; }
        public string TeaserTitle { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// The JSON key IsFavourited maps onto IsFavourite, as in the mindfulness module shape.
        /// </summary>
        [JsonProperty(PropertyName = "IsFavourited")]
        public bool IsFavourite { get; set; }
        public IEnumerable<ContentTagResponse> ContentTags { get; set; }
    }
}
