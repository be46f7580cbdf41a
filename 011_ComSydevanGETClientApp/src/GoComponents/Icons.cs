using System.Resources;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    /// <summary>
    /// The default node icons of the graphs (Icons.resx), one per entity type, keyed by the
    /// lower-cased type name.
    /// </summary>
    internal class Icons
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Com.Sydevan.GET.ClientApp.GoComponents.Icons", typeof(Icons).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
