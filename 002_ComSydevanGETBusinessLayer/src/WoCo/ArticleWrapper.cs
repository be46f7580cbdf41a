/*
 * Makes a WoCo Article2 serializable. WriteXml writes its scalar fields as attributes on the
 * element the caller has already opened. It then adds a remark child for the content and a Urls
 * child that has a count attribute and one Url child per link. ReadXml rebuilds a new Article2
 * from that same layout, so the two methods must change together. Equality and hashing defer to
 * the wrapped article.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using WorldComplianceObjects;

namespace Com.Sydevan.GET.BusinessLayer.WoCo
{
    /// <summary>
    /// Wrapper class for WoCo Article, provides IXmlSerializable implementation.
    /// </summary>
    public sealed class ArticleWrapper : IXmlSerializable
    {
        /// <summary>
        /// ReadXml and WriteXml share these names; renaming one makes previously written XML
        /// unreadable.
        /// </summary>
        const string _AttrEntityID = "eid";
        const string _AttrOriginEntityID = "origin_eid";
        const string _AttrCategory = "cat";
        const string _AttrSubCategory = "subcat";
        const string _AttrType = "type";
        const string _AttrCountryCode = "cc";
        const string _AttrSourceCode = "src_code";
        const string _AttrSourceName = "src_name";
        const string _AttrTouchDate = "touch";
        const string _AttrPositions = "pos";
        const string _AttrCount = "count";
        const string _AttrName = "name";

        const string _ElmtRemark = "remark";
        const string _ElmtUrls = "Urls";
        const string _ElmtUrl = "Url";

        Article2 article;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; ReadXml then supplies the article.
        /// </summary>
        public ArticleWrapper()
        {
            this.article = null;
        }

        public ArticleWrapper(Article2 article)
        {
            this.article = article;
        }

        public ArticleWrapper(Article article)
        {
            this.article = new Article2(article);
        }

        [Obsolete("Should use Article2 property instead")]
        public Article Article
        {
            get { return article.ToArticle(true); }
        }

        public Article2 Article2
        {
            get { return article; }
        }

        #region Object specifics

        public override string ToString()
        {
            if (this.Article2 == null)
                return "(No article)";
            return Article2.ToString();
        }

        /// <summary>
        /// Follows the wrapped article so it agrees with Equals; every empty wrapper hashes to
        /// zero.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Article2 == null)
                return 0;
            return Article2.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only exact ArticleWrapper or Article types can compare equal; a subclass of either
            // never does.
            if (obj.GetType() != typeof(ArticleWrapper) && obj.GetType() != typeof(Article))
                return false;

            // Against an Article, the result comes from Article.Equals given this wrapper's
            // Article2.
            if (obj is Article)
                return (obj as Article).Equals(Article2);

            if (obj is ArticleWrapper)
            {
                ArticleWrapper wrapper = obj as ArticleWrapper;
                // Two empty wrappers count as equal; one empty and one filled do not.
                if ((wrapper.Article2 == null) && (this.article == null))
                    return true;

                if ((wrapper.Article2 == null) || (this.article == null))
                    return false;

                return (Article2.Equals(wrapper.Article2));
            }

            // Strange !? Should never arrive here...
            return false;
        }

        #endregion

        #region IXmlSerializable Membres

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Initialize Article object
            article = new Article2();

            // Get main material attributes
            article.Name = reader.GetAttribute(_AttrName);
            // Both entity IDs are required: int.Parse throws if the attribute is missing or not a
            // number. The text attributes may simply be null.
            article.EntityId = int.Parse(reader.GetAttribute(_AttrEntityID));
            article.OriginEntityId = int.Parse(reader.GetAttribute(_AttrOriginEntityID));
            article.EntryCategory = reader.GetAttribute(_AttrCategory);
            article.EntrySubCategory = reader.GetAttribute(_AttrSubCategory);
            article.EntryType = reader.GetAttribute(_AttrType);
            article.CountryCode = reader.GetAttribute(_AttrCountryCode);
            article.SourceCode = reader.GetAttribute(_AttrSourceCode);
            article.SourceName = reader.GetAttribute(_AttrSourceName);
            article.Positions = reader.GetAttribute(_AttrPositions);
            // Parses the same yyyy-MM-dd invariant format that WriteXml uses, so any time of day
            // is lost on a round trip.
            article.TouchDate = DateTime.ParseExact(reader.GetAttribute(_AttrTouchDate), "yyyy-MM-dd", CultureInfo.InvariantCulture);

            // Get remark
            reader.ReadToDescendant(_ElmtRemark);
            // An empty remark means no content; WriteXml never emits one, because it writes
            // placeholder text instead.
            if (reader.IsEmptyElement)
                article.Content = null;
            else
            {
                // ReadString stops at the remark end tag, and ReadEndElement then consumes that
                // tag.
                article.Content = reader.ReadString();
                reader.ReadEndElement();
            }

            // Get URLs
            if (!reader.IsStartElement(_ElmtUrls))
                throw new ArgumentException();

            // The count attribute is required and sets how many Url elements are read.
            int count = int.Parse(reader.GetAttribute(_AttrCount));

            if (count > 0)
            {
                reader.ReadToDescendant(_ElmtUrl);
                string url;
                bool valid;
                // The array is sized from count, so the loop reads exactly that many Url elements
                // in order.
                ArticleUrl[] urls = new ArticleUrl[count];

                for (int i = 0; i < count; ++i)
                {
                    // A Url with no valid attribute is taken as valid.
                    valid = (reader.GetAttribute("valid") != null) ? bool.Parse(reader.GetAttribute("valid")) : true;
                    url = reader.ReadString();
                    urls[i] = new ArticleUrl(url, valid);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();

                // Urls is assigned only when count is above zero; otherwise the new Article2 keeps
                // its own default.
                article.Urls = urls;
            }
            else
                // Step past the empty Urls element, as the loop above steps past a full one.
                reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Write main material attributes
            writer.WriteAttributeString(_AttrName, Article2.Name);
            writer.WriteAttributeString(_AttrEntityID, Article2.EntityId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(_AttrOriginEntityID, Article2.OriginEntityId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(_AttrCategory, Article2.EntryCategory);
            writer.WriteAttributeString(_AttrSubCategory, Article2.EntrySubCategory);
            writer.WriteAttributeString(_AttrType, Article2.EntryType);
            writer.WriteAttributeString(_AttrCountryCode, Article2.CountryCode);
            writer.WriteAttributeString(_AttrSourceCode, Article2.SourceCode);
            writer.WriteAttributeString(_AttrSourceName, Article2.SourceName);
            writer.WriteAttributeString(_AttrTouchDate, Article2.TouchDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            writer.WriteAttributeString(_AttrPositions, Article2.Positions);

            // Write article's remark
            writer.WriteStartElement(_ElmtRemark);
            // Null or empty content is written as the text (empty article), so reading it back
            // gives that text, not null.
            if (!string.IsNullOrEmpty(article.Content))
                writer.WriteString(article.Content);
            else
                writer.WriteString("(empty article)");
            writer.WriteEndElement();

            // Write URLs
            writer.WriteStartElement(_ElmtUrls);
            // ReadXml reads exactly this many Url elements, so UrlCount must equal the number of
            // entries enumerated from Urls.
            writer.WriteAttributeString(_AttrCount, Article2.UrlCount.ToString());

            foreach (ArticleUrl url in Article2.Urls)
            {
                writer.WriteStartElement(_ElmtUrl);
                // A URL is valid only if IsValid is true and HasBadFormat is false. Valid URLs are
                // written from the Url object, others from the raw UrlString.
                bool valid = (url.IsValid && !url.HasBadFormat);
                writer.WriteAttributeString("valid", valid.ToString());
                writer.WriteString((valid) ? url.Url.ToString() : url.UrlString);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion
    }
}
