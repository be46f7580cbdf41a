/*
 * A plain result holder filled by GDataSource.loadData. Each pair or triple of lists is parallel
 * and read by index: FromNodes/ToNodes/EdgeWeights, EntityIds/EntityNames, groupId/groupName, and
 * relGroupId/relGroupCompanyId. idUltimate stays 0 when no ultimate company is found.
 */
using NGenerics.DataStructures.General;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph
{
    public class GraphData
    {
        public int idUltimate;
        public List<int> FromNodes = new List<int>();
        public List<int> ToNodes = new List<int>();
        public List<double> EdgeWeights = new List<double>();
        public List<int> EntityIds = new List<int>();
        public List<string> EntityNames = new List<string>();
        public List<int> groupId = new List<int>();
        public List<string> groupName = new List<string>();
        public List<int> relGroupId = new List<int>();
        public List<int> relGroupCompanyId = new List<int>();
    }
}
