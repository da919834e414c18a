/*
 * Header of an article page: title, introduction, hero image URL or video embed, read time and
 * creation date.
 */
using System;

namespace DallaVik.ServiceAccess.Responses.Article
{
    public class ArticleHeaderResponse
    {
        public string Title { get; set; }

        public string Introduction { get; set; }

        public string HeroImageUrl { get; set; }

        public string HeroVideoEmbed { get; set; }

        public string ArticleReadTime { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
