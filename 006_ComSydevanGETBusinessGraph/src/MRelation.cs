/*
 * Holds one link weight, WeightLink, which starts at 1 and can be set to any value.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph
{
    public class MRelation
    {
        private float weightLink = 1;
        public float WeightLink
        {
            get { return weightLink; }          
            set{weightLink = value;}
        }

        public MRelation()
        {
           
        }

    }
}
