/*
 * Holds formatting options for an HTML table as a mutable property bag. The options are class
 * names for the table, title, header and odd and even rows, a width, cell spacing and padding, a
 * border switch and an image path. Nothing is validated, and values are simply stored and
 * returned.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    sealed class HtmlTableFormat
    {
        private string tableclass;
        private string titleclass;
        private string oddrowclass;
        private string evenrowclass;
        /// <summary>
        /// The boolean switches start false and the class name strings start null until they are
        /// set.
        /// </summary>
        private bool useoddeven;
        private string headerclass;
        private bool useborder;
        /// <summary>
        /// Defaults to full width and is stored as a string such as this percentage rather than as
        /// a number.
        /// </summary>
        private string tablewidth = "100%";
        private int cellspacing;
        /// <summary>
        /// Padding defaults to 3, while spacing keeps the int default of 0.
        /// </summary>
        private int cellpadding = 3;
        private string imgreplacer;

        /// <summary>
        /// Даем возможность четным строкам выводить другим цветом.
        /// </summary>
        public bool UseOddEvenClasses
        {
            get { return useoddeven; }
            set { useoddeven = value; }
        }
        /// <summary>
        /// Выводить специальную разметку для таблицы. 
        /// </summary>
        public bool UseTableBorder
        {
            get { return useborder; }
            set { useborder = value; }
        }
        /// <summary>
        /// Размер отступ между ячейками
        /// </summary>
        public int CellSpacing
        {
            get { return cellspacing; }
            set { cellspacing = value; }
        }
        /// <summary>
        /// Внутренний отступ текста в ячейках.
        /// </summary>
        public int CellPadding
        {
            get { return cellpadding; }
            set { cellpadding = value; }
        }
        public string TitleClass
        {
            get { return titleclass; }
            set { titleclass = value; }
        }
        public string TableClass
        {
            get { return tableclass; }
            set { tableclass = value; }
        }
        public string HeaderClass
        {
            get { return headerclass; }
            set { headerclass = value; }
        }
        public string OddRowClass
        {
            get { return oddrowclass; }
            set { oddrowclass = value; }
        }
        public string EvenRowClass
        {
            get { return evenrowclass; }
            set { evenrowclass = value; }
        }
        public string TableWidth
        {
            get { return tablewidth; }
            set { tablewidth = value; }
        }

        public string ReplacingImagePath
        {
            get { return imgreplacer; }
            set { imgreplacer = value; }
        }
    }
}
