using System;
using System.Collections.Generic;
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

#pragma warning disable 1591

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class MindfulnessModule : RealmObject,
        IIdentifiable,
        IFavouritable,
        ISynchronizable
    {
        [Preserve]
        public MindfulnessModule()
        {
        }

        public MindfulnessModule(IEnumerable<ContentTag> tags)
        {
            this.ContentTags.RemoveAll();

            foreach (var tag in tags)
            {
                this.ContentTags.Add(tag);
            }
        }

        [PrimaryKey]
        [Preserve]
        public int Id { get; set; }                             // PK

        [Preserve]
        public string Title { get; set; }                       // Title

        [Preserve]
        public string Description { get; set; }                 // Description

        [Preserve]
        public IList<AudioFileMeta> AudioFiles { get; }         // One to Many Relationship with Tb_AudioFiles

        [Preserve]
        public bool IsDownloading { get; set; } = false;        // IsDownloading Locally?

        [Preserve]
        public bool IsFavourite { get; set; } = false;          // IsFavourite to Display 'Favourites' Label

        [Preserve]
        public DateTimeOffset? DateFavourited { get; set; }     // Added to Datatbase as Favourite as UtcNow DateTimeOffset

        [Preserve]
        public bool IsSynced { get; set; } = false;             // Actually Synced with Server

        [Preserve]
        public bool IsDeleted { get; set; } = false;            // Marked as Deleted avoid numbering bug when server deletes

        [Preserve]
        public DateTimeOffset DateModified { get; set; }        // Supports Last Write Win Logic

        [Ignored]
        public int? ApiId { get; set; } = null;                 // Api Id

        [Preserve]
        public IList<ContentTag> ContentTags { get; }           // Many to Many Relationship with Tb_ContentTags

        [Preserve]
        public int SortOrder { get; set; }                      // Sort Order - default 0 orders by DateCreated

        [Preserve]
        public bool IsRecommended { get; set; } = false;        // IsRecommended - indicates if this module works with a recommended activity

        public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<MindfulnessModule>();
    }
}
