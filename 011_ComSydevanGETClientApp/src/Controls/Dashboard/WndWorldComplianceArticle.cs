/*
 * Builds a read-only window for an Article2. The text box shows a header of name, category path,
 * country and source, positions and touch date, then a blank line and the content. Below it, one
 * link label per article URL is stacked top to bottom. Clicking a link passes its text to
 * Process.Start.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WorldComplianceObjects;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard
{
    /// <summary>
    /// Shows a World Compliance article read by WndAlertDetails: its entry fields, remark text
    /// and the URLs it quotes, each URL a link opened in the browser.
    /// </summary>
    public class WndWorldComplianceArticle : Form
    {
        public WndWorldComplianceArticle(Article2 article)
        {
            this.Text = article.Name;
            this.ClientSize = new Size(560, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(article.Name);
            sb.AppendLine(string.Format("{0} / {1} / {2}", article.EntryCategory, article.EntrySubCategory, article.EntryType));
            sb.AppendLine(string.Format("{0} - {1} ({2})", article.CountryCode, article.SourceName, article.SourceCode));
            sb.AppendLine(article.Positions);
            sb.AppendLine(article.TouchDate.ToShortDateString());
            sb.AppendLine();
            sb.Append(article.Content);

            TextBox txtContent = new TextBox();
            txtContent.Multiline = true;
            txtContent.ReadOnly = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            txtContent.Dock = DockStyle.Fill;
            // A multiline TextBox breaks lines only on CRLF. The first Replace turns every LF into
            // CRLF, and the second undoes the doubling of existing CRLFs: "a\r\nb" becomes
            // "a\r\r\nb", then "a\r\nb" again.
            txtContent.Text = sb.ToString().Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");

            FlowLayoutPanel links = new FlowLayoutPanel();
            links.Dock = DockStyle.Bottom;
            links.AutoSize = true;
            links.FlowDirection = FlowDirection.TopDown;
            foreach (ArticleUrl url in article.Urls)
            {
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Text = url.UrlString;
                // The URL is read from the clicked label's text through sender, rather than from
                // the loop variable.
                link.LinkClicked += (s, e) => System.Diagnostics.Process.Start(((LinkLabel)s).Text);
                links.Controls.Add(link);
            }

            // The text box is added before the links panel so docking places the bottom panel
            // first and the text box fills what remains.
            this.Controls.Add(txtContent);
            this.Controls.Add(links);
        }
    }
}
