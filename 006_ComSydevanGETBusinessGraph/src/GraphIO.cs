/*
 * Formats vertices and edges as text blocks of the form node: { ... } and edge: { ... }. An edge
 * names its endpoints with the same DisplayName_ID string that a vertex uses as its title. For
 * example, a vertex with DisplayName A and ID 7 is titled "A_7", and edges pointing to it use
 * targetname "A_7".
 */
using System;
using System.Text;
using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.Business.Graph
{
    public class GraphIO{
        private static String writeEdge(Edge<VEntity> e) {
            StringBuilder e_str = new StringBuilder("edge: {");

            // Only processed LEdge instances are drawn with thickness 4.
            if ((e is LEdge)&&((LEdge)e).processed)
                e_str.Append(" thickness: 4");

            e_str.Append(" sourcename: \"" + e.FromVertex.Data.DisplayName + "_" + e.FromVertex.Data.ID + "\"");
            e_str.Append(" targetname: \"").Append(e.ToVertex.Data.DisplayName).Append("_").Append(e.ToVertex.Data.ID).Append("\"");

            // LEdge labels show the raw data weight rather than the -log Weight.
            if (e is LEdge)
                e_str.Append(" label: \"" + ((LEdge)e).dataLinkWeight + "\" }");
            else
                e_str.Append(" label: \"" + e.Weight + "\" }");

            return e_str.ToString();
        }

        private static String writeVertex(Vertex<VEntity> v, bool level, int init, int centralNodeId) {
            int pos;
            StringBuilder v_str = new StringBuilder("node: {");
            v_str.Append(" title: \"").Append(v.Data.DisplayName).Append("_").Append(v.Data.ID).Append("\"");
            if (level) {
                v_str.Append(" vertical_order: ");
                pos = v.Data.levelFromZero(init);
                v_str.Append(pos.ToString());
            }
            // Marks the vertex whose ID equals centralNodeId with a triangle shape.
            if (centralNodeId == v.Data.ID)
                v_str.Append(" shape: triangle");

            v_str.Append(" }");
            return v_str.ToString();
        }
    }
}
