using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.MessagingLayer.NonGeneric
{
    /// <summary>
    /// The legal links between the member companies of two groups, filled in by
    /// <see cref="Messaging.LoadTwoGroupGraph"/>.
    /// </summary>
    public class TwoGroupGraph
    {
        public TwoGroupGraph(BOEntity sourceEntity, BOEntity destEntity)
        {
            SourceEntity = sourceEntity;
            DestEntity = destEntity;
            LeftCompanies = new BOEntityList();
            RightCompanies = new BOEntityList();
            LegalLinks = new BORelationList();
        }

        /// <summary>
        /// The group on the left side.
        /// </summary>
        public BOEntity SourceEntity { get; private set; }

        /// <summary>
        /// The group on the right side.
        /// </summary>
        public BOEntity DestEntity { get; private set; }

        /// <summary>
        /// Companies of the left group that have a legal link to the right group.
        /// </summary>
        public BOEntityList LeftCompanies { get; private set; }

        public BOEntityList RightCompanies { get; private set; }

        /// <summary>
        /// Legal links between a company of one side and a company of the other.
        /// </summary>
        public BORelationList LegalLinks { get; private set; }
    }
}
