/*
 * Stores a tag's display text under a unique Id, so many articles can share one record for each
 * tag.
 */
using DallaVik.Data.Interfaces;
using Realms;
using System;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class ContentTag : RealmObject
    {
        [Preserve]
        public String DisplayText { get; set; }

        [PrimaryKey]
        [Preserve]
        public int Id { get; set; }
    }
}
