// Stands in for the outside WorldComplianceObjects library (not served by any registry):
// one URL of a World Compliance article, written from the GET client's calls.
using System;

namespace WorldComplianceObjects
{
    /// <summary>
    /// A URL quoted by an article: the string as given, whether the source marked it valid, and
    /// the parsed Uri when the string is a well-formed absolute URL.
    /// </summary>
    public class ArticleUrl
    {
        private readonly string urlString;
        private readonly bool isValid;
        private readonly Uri url;

        public ArticleUrl(string url, bool valid)
        {
            this.urlString = url;
            this.isValid = valid;
            Uri parsed;
            this.url = (url != null && Uri.TryCreate(url.Trim(), UriKind.Absolute, out parsed)) ? parsed : null;
        }

        /// <summary>The URL exactly as it was given.</summary>
        public string UrlString
        {
            get { return urlString; }
        }

        /// <summary>Whether the source marked this URL valid.</summary>
        public bool IsValid
        {
            get { return isValid; }
        }

        /// <summary>True when the string is not a well-formed absolute URL; Url is then null.</summary>
        public bool HasBadFormat
        {
            get { return url == null; }
        }

        public Uri Url
        {
            get { return url; }
        }

        public override string ToString()
        {
            return urlString;
        }
    }
}
