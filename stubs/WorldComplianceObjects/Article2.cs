// Stands in for the outside WorldComplianceObjects library (not served by any registry):
// a World Compliance article, written from the GET client's calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace WorldComplianceObjects
{
    /// <summary>
    /// A World Compliance article: the entry's name, ids, category, country, source, positions,
    /// touch (last change) date, remark text and the URLs it quotes.
    /// </summary>
    public class Article2
    {
        private ArticleUrl[] urls;

        public string Name { get; set; }
        public int EntityId { get; set; }
        public int OriginEntityId { get; set; }
        public string EntryCategory { get; set; }
        public string EntrySubCategory { get; set; }
        public string EntryType { get; set; }
        public string CountryCode { get; set; }
        public string SourceCode { get; set; }
        public string SourceName { get; set; }
        public string Positions { get; set; }
        public DateTime TouchDate { get; set; }
        public string Content { get; set; }

        public Article2()
        {
            this.urls = new ArticleUrl[0];
        }

        /// <summary>
        /// Converts an article of the first form; its URLs are taken as valid.
        /// </summary>
        public Article2(Article article)
            : this()
        {
            if (article == null)
                throw new ArgumentNullException("article");

            Name = article.Name;
            EntityId = article.EntityId;
            OriginEntityId = article.OriginEntityId;
            EntryCategory = article.EntryCategory;
            EntrySubCategory = article.EntrySubCategory;
            EntryType = article.EntryType;
            CountryCode = article.CountryCode;
            SourceCode = article.SourceCode;
            SourceName = article.SourceName;
            Positions = article.Positions;
            TouchDate = article.TouchDate;
            Content = article.Content;
            if (article.Urls != null)
                urls = Array.ConvertAll(article.Urls, u => new ArticleUrl(u, true));
        }

        /// <summary>Never null: setting null leaves no URL.</summary>
        public ArticleUrl[] Urls
        {
            get { return urls; }
            set { urls = value ?? new ArticleUrl[0]; }
        }

        public int UrlCount
        {
            get { return urls.Length; }
        }

        /// <summary>
        /// Converts to the first form, whose URLs are plain strings. With validOnly, the URLs
        /// that are marked invalid or badly formatted are left out.
        /// </summary>
        public Article ToArticle(bool validOnly)
        {
            List<string> kept = new List<string>();
            foreach (ArticleUrl url in urls)
            {
                if (!validOnly || (url.IsValid && !url.HasBadFormat))
                    kept.Add(url.UrlString);
            }

            Article article = new Article();
            article.Name = Name;
            article.EntityId = EntityId;
            article.OriginEntityId = OriginEntityId;
            article.EntryCategory = EntryCategory;
            article.EntrySubCategory = EntrySubCategory;
            article.EntryType = EntryType;
            article.CountryCode = CountryCode;
            article.SourceCode = SourceCode;
            article.SourceName = SourceName;
            article.Positions = Positions;
            article.TouchDate = TouchDate;
            article.Content = Content;
            article.Urls = kept.ToArray();
            return article;
        }

        #region Object specifics

        /// <summary>
        /// An article is the same as an Article2 or Article of the same entry (entity ids) at the
        /// same touch day (the wire carries the day only).
        /// </summary>
        public override bool Equals(object obj)
        {
            Article2 other2 = obj as Article2;
            if (other2 != null)
                return SameEntry(EntityId, OriginEntityId, TouchDate, other2.EntityId, other2.OriginEntityId, other2.TouchDate);

            Article other = obj as Article;
            if (other != null)
                return SameEntry(EntityId, OriginEntityId, TouchDate, other.EntityId, other.OriginEntityId, other.TouchDate);

            return false;
        }

        public override int GetHashCode()
        {
            return EntryHash(EntityId, OriginEntityId, TouchDate);
        }

        public override string ToString()
        {
            return Describe(Name, EntityId, TouchDate);
        }

        internal static bool SameEntry(int eid, int originEid, DateTime touch, int otherEid, int otherOriginEid, DateTime otherTouch)
        {
            return eid == otherEid && originEid == otherOriginEid && touch.Date == otherTouch.Date;
        }

        internal static int EntryHash(int eid, int originEid, DateTime touch)
        {
            return (eid * 397) ^ originEid ^ touch.Date.GetHashCode();
        }

        internal static string Describe(string name, int eid, DateTime touch)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} (#{1}, {2:yyyy-MM-dd})", name, eid, touch);
        }

        #endregion
    }
}
