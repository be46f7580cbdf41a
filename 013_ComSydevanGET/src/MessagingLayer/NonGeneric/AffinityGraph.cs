using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.MessagingLayer.NonGeneric
{
    /// <summary>
    /// The affinity graph around one person: the limits of the query, and the companies, people,
    /// legal links and management links that <see cref="Messaging.LoadAffinityGraph"/> fills in.
    /// </summary>
    public class AffinityGraph
    {
        public AffinityGraph(int nofAffinityJumps, int nofLegalJumps, int maxNofPeople, int maxNofCompanies)
        {
            NofAffinityJumps = nofAffinityJumps;
            NofLegalJumps = nofLegalJumps;
            MaxNofPeople = maxNofPeople;
            MaxNofCompanies = maxNofCompanies;
            LegalLinks = new BORelationList();
            ManagementLinks = new BORelationList();
            Companies = new BOEntityList();
            People = new BOEntityList();
        }

        /// <summary>
        /// Person-to-person jumps asked for; after loading, the number the service used.
        /// </summary>
        public int NofAffinityJumps { get; set; }

        /// <summary>
        /// Company-to-company (legal link) jumps.
        /// </summary>
        public int NofLegalJumps { get; set; }

        public int MaxNofPeople { get; set; }

        public int MaxNofCompanies { get; set; }

        public BORelationList LegalLinks { get; private set; }

        /// <summary>
        /// Links from a person to a company.
        /// </summary>
        public BORelationList ManagementLinks { get; private set; }

        public BOEntityList Companies { get; private set; }

        public BOEntityList People { get; private set; }
    }
}
