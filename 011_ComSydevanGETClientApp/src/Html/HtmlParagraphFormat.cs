/*
 * Holds formatting settings for a paragraph: CSS class names for the title and subtitle,
 * background and border colors stored as strings, and a border switch. It is a plain property bag
 * with no validation. Unset strings stay null and UseBorder starts false.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    sealed class HtmlParagraphFormat
    {
        private string titleclass;
        private string subtitleclass;
        private string bgcolor;
        private string bordercolor;
        private bool useborder;

        public string TitleClass
        {
            get { return titleclass; }
            set { titleclass = value; }
        }
        public string SubtitleClass
        {
            get { return subtitleclass; }
            set { subtitleclass = value; }
        }
        public string BackgroundColor
        {
            get { return bgcolor; }
            set { bgcolor = value; }
        }
        public string BorderColor
        {
            get { return bordercolor; }
            set { bordercolor = value; }
        }
        public bool UseBorder
        {
            get { return useborder; }
            set { useborder = value; }
        }
    }
}
