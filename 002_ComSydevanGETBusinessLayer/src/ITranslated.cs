namespace Com.Sydevan.GET.BusinessLayer
{
    /// <summary>
    /// Interface for classes containing a ITranslator object
    /// </summary>
    public interface ITranslated
    {
        /// <summary>
        /// Lets the owner swap the translator used for its texts.
        /// </summary>
        ITranslator Translator
        {
            get;
            set;
        }
    }
}
