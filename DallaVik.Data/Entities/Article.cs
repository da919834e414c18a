/*
 * Defines the stored article record: its content, teaser text, favourite state and sync flags,
 * plus a list of content tags. Realm keeps one record per Id, while ApiId exists only in memory.
 */
using DallaVik.Data.Interfaces;
using Realms;
using System;
using System.Collections.Generic;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class Article : RealmObject, IIdentifiable, IFavouritable, ISynchronizable
    {
        [Preserve]
        public Article()
        {
        }

        /// <summary>
        /// Fills the tag list in the order given. A null sequence throws when it is enumerated, and
        /// a tag that appears twice in the input is added twice.
        /// </summary>
        public Article(IEnumerable<ContentTag> tags)
        {
            // Clearing first leaves the list holding exactly the tags passed in.
            ContentTags.RemoveAll();

            foreach(ContentTag tag in tags)
            {
                ContentTags.Add(tag);
            }
        }

        [PrimaryKey, Preserve]
        public int Id { get; set; }

        /// <summary>
        /// This value is not stored, so it goes back to null whenever the article is read from the
        /// database.
        /// </summary>
        [Ignored]
        public int? ApiId { get; set; }

        [Preserve]
        public String PageContent { get; set; }

        [Preserve]
        public String Title { get; set; }

        [Preserve]
        public String Introduction { get; set; }

        [Preserve]
        public String HeroImageUrl { get; set; }

        [Preserve]
        public String HeroVideoEmbed { get; set; }

        [Preserve]
        public int ImageId { get; set; }

        [Preserve]
        public String ImageUrlSrc { get; set; }

        [Preserve]
        public DateTimeOffset CreatedDate { get; set; }

        [Preserve]
        public String TeaserTitle { get; set; }

        [Preserve]
        public String TeaserDescription { get; set; }

        [Preserve]
        public String ArticleReadLength { get; set; }

        [Preserve]
        public String Url { get; set; }

        [Preserve]
        public int SortOrder { get; set; }

        [Preserve]
        public bool IsFavourite { get; set; }

        [Preserve]
        public DateTimeOffset? DateFavourited { get; set; }

        [Preserve]
        public bool IsRecommended { get; set; }

        /// <summary>
        /// The property has only a getter because Realm supplies the list. Change its contents with
        /// Add and RemoveAll instead of assigning a new list.
        /// </summary>
        [Preserve]
        public IList<ContentTag> ContentTags { get; }

        [Preserve]
        public bool IsSynced { get; set; }

        [Preserve]
        public bool IsDeleted { get; set; }

        [Preserve]
        public DateTimeOffset DateModified { get; set; }
    }
}
