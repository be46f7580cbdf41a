/*
 * Fetches one World Compliance article through the data proxy for the connected user, and reports
 * the outcome in the out MessagingError.
 */
using System;
using System.Security.Authentication;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.WoCo;
using WorldComplianceObjects;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Loads the World Compliance article with the given id.
        /// </summary>
        public static Article2 GetWorldComplianceArticle2(int articleId, out MessagingError err)
        {
            // With no connected user this throws before err is set.
            if (!UserConnected) throw new AuthenticationException();

            DataResponse<ArticleWrapper> r;
            try
            {
                r = _dataProxy.FindArticle(ClientChunk, articleId);
            }
            catch (Exception ex)
            {
                // Any exception from the proxy becomes a communication error and a null result.
                err = new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
                return null;
            }

            err = new MessagingError(r.Status, r.IsolationStatus, r.Exception, r.Message, r.ExtraValue);
            // err always carries the server's status, but the article is returned only on success
            // with content.
            if (r.Status == ResponseStatus.Success && r.HasContent)
                return r.Content.Article2;
            return null;
        }
    }
}
