// Stands in for the outside WorldComplianceObjects library (not served by any registry):
// the first form of a World Compliance article, written from the GET client's calls.
using System;

namespace WorldComplianceObjects
{
    /// <summary>
    /// A World Compliance article in its first form, whose URLs are plain strings.
    /// Article2 converts from and to it.
    /// </summary>
    public class Article
    {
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
        public string[] Urls { get; set; }

        public Article()
        {
            this.Urls = new string[0];
        }

        /// <summary>
        /// An article is the same as an Article or Article2 of the same entry (entity ids) at the
        /// same touch day.
        /// </summary>
        public override bool Equals(object obj)
        {
            Article2 other2 = obj as Article2;
            if (other2 != null)
                return Article2.SameEntry(EntityId, OriginEntityId, TouchDate, other2.EntityId, other2.OriginEntityId, other2.TouchDate);

            Article other = obj as Article;
            if (other != null)
                return Article2.SameEntry(EntityId, OriginEntityId, TouchDate, other.EntityId, other.OriginEntityId, other.TouchDate);

            return false;
        }

        public override int GetHashCode()
        {
            return Article2.EntryHash(EntityId, OriginEntityId, TouchDate);
        }
    }
}
