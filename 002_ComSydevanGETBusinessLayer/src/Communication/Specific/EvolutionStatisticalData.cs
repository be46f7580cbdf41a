/*
 * Bundles the figures for the project-evolution indicators: three project counters, a
 * case-statistics DataTable and a list of business objects. WriteXml emits an optional CasesTable
 * element with its schema and a ProjectsList element of BOelement children. ReadXml reads the same
 * layout back and appends to the table and list the constructor created. The counters are not part
 * of the XML, so after a read they keep their prior values, zero for a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Specific
{
    /// <summary>
    /// Container which groups all the information needed to display the project evolution indicators.
    /// </summary>
    public class EvolutionStatisticalData : IXmlSerializable
    {
        public EvolutionStatisticalData()
        {
            // Both containers start empty and non-null, so ReadXml can fill them directly.
            this.CasesTable = new DataTable("GetWlcWndCaseStats");
            this.ProjectsList = new BOList();
        }

        /// <summary>
        /// The number of opened projects
        /// </summary>
        public Int32 CountOpenedProject
        {
            get;
            set;
        }

        /// <summary>
        /// The number of closed projects
        /// </summary>
        public Int32 CountClosedProject
        {
            get;
            set;
        }

        /// <summary>
        /// The number of defitely cancelled projects
        /// </summary>
        public Int32 CountCancelledProject
        {
            get;
            set;
        }

        /// <summary>
        /// The table of case statistics
        /// </summary>
        public DataTable CasesTable
        {
            get;
            set;
        }

        /// <summary>
        /// The list of projects
        /// </summary>
        public BOList ProjectsList
        {
            get;
            set;
        }

        #region IXmlSerializable Membres

        /// <summary>
        /// Not used
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Restores the object from XML, so that a previously stored calculation can be reused.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Consumes the enclosing element's start tag so the reader sits on the first child.
            reader.ReadStartElement();

            // Read the Cases table
            if(reader.IsStartElement("CasesTable"))
            {
                reader.ReadStartElement();
                // Rows are loaded into the existing table, using the schema that WriteXml stored
                // with it.
                this.CasesTable.ReadXml(reader);
                reader.ReadEndElement();
            }

            // Read the list of Projects
            if (reader.IsStartElement("ProjectsList"))
            {
                List<BO> projectsList = new List<BO>();

                // Captured before ReadStartElement because an empty ProjectsList has no end tag,
                // so the ReadEndElement below must be skipped for it.
                bool isEmptyList = reader.IsEmptyElement;
                reader.ReadStartElement();

                while (reader.IsStartElement("BOelement"))
                {
                    // Each BOelement is the project itself, as WriteXml writes it; with no type
                    // attribute it is read as an entity.
                    String projectClassName = reader.GetAttribute("type") ?? typeof(BOEntity).FullName;
                    Type projectClassType = typeof(BO);
                    // The type name is resolved only within the assembly that defines BO and must
                    // be a concrete BO subclass. Any other name stops the read with an
                    // XmlException.
                    Type elementType = projectClassType.Assembly.GetType(projectClassName);
                    if (elementType == null || elementType.IsAbstract || !projectClassType.IsAssignableFrom(elementType))
                        throw new XmlException(String.Format("Unexpected project type '{0}'", projectClassName));
                    
                    BO project = (BO)Activator.CreateInstance(elementType);
                    // The loop relies on BO.ReadXml moving the reader past this BOelement;
                    // otherwise the same element would be read again.
                    project.ReadXml(reader);
                    projectsList.Add(project);
                }

                if (!isEmptyList)
                    reader.ReadEndElement();
                // Projects are appended only after the whole list has been read, so a failure
                // partway through leaves ProjectsList unchanged.
                this.ProjectsList.AddRange(projectsList);
            }

            // The closing tag is left to the caller, DataResponse, which reads it.
        }

        /// <summary>
        /// Writes the current objet to XML, so that the calculation can be re-used later.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Store the Cases table
            if (this.CasesTable!= null)
            {
                writer.WriteStartElement("CasesTable");
                // Writing the schema lets ReadXml rebuild the columns in a table that starts with
                // none.
                this.CasesTable.WriteXml(writer, XmlWriteMode.WriteSchema);
                writer.WriteEndElement();
            }

            // Store the projects list
            if (this.ProjectsList != null)
            {
                writer.WriteStartElement("ProjectsList");
                foreach (BO project in this.ProjectsList)
                {
                    writer.WriteStartElement("BOelement");
                    project.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
