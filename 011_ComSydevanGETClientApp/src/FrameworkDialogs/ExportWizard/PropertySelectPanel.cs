using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
    /// <summary>
    /// Clase que implementa la pantalla de selección de propiedades a exportar
    /// </summary>
    public partial class PropertySelectPanel : GETUserControl, IWizardPanel
    {
        /// <summary>
        /// Datos de exportación
        /// </summary>
        private ExportData data;
        /// <summary>
        /// Pantalla anterior
        /// </summary>
        private IWizardPanel previous;
        /// <summary>
        /// Tipo principal
        /// </summary>
        private BODef main;
        /// <summary>
        /// Tipo asociado al origen de una relación binaria
        /// </summary>
        private BODef source;
        /// <summary>
        /// Tipo asociado al destino de una relación binaria
        /// </summary>
        private BODef dest;
        /// <summary>
        /// Fichero que contiene las plantillas de propiedad
        /// </summary>
        private PropertyTemplateFile templates;
        /// <summary>
        /// Indica si la exportación es de una relación binaria o no
        /// </summary>
        private bool relation;

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertySelectPanel()
        {
            //
            // Requerido para admitir el Diseñador de Windows Forms
            //
            InitializeComponent();
            Translate();

            // Cargamos el fichero de plantillas
            try
            {
                string fileName = UserSettings.PropertyTemplatesFileName;
                // This throws NullReferenceException when the setting is null; that exception is
                // not caught below.
                if (fileName.Contains("%USER%"))
                {
                    // %USER% is replaced before %CONFIG%. If the user configuration path itself
                    // contains %CONFIG%, that text is also replaced in the next step.
                    fileName = fileName.Replace("%USER%", ClientSettings.UserConfigurationPath);
                }
                if (fileName.Contains("%CONFIG%"))
                {
                    fileName = fileName.Replace("%CONFIG%", ClientSettings.ConfigurationPath);
                }
                // If the file fails to load, templates stays null and the editors below get a null
                // template file. Only PropertyTemplateFileException is caught; any other exception
                // ends the constructor.
                templates = new PropertyTemplateFile(fileName);
            }
            catch (PropertyTemplateFileException ptfe)
            {
                TraceLog.Append( Severity.Alert, ptfe );
                // The template error is shown as a warning and the panel keeps going, so the user
                // can still pick properties without saved templates.
                GETMessageBox.Show( _T( "m_Export" ), string.Format( _T( "m_ExportTemplateException" ), ptfe.Message ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            // Y lo pasamos a los componentes
            ptedDest.TemplateFile = ptedSource.TemplateFile = ptedMain.TemplateFile = templates;
        }

        /// <summary>
        /// Evento de operación finalizada
        /// </summary>
        public event EventHandler<WizardEventArgs> OperationDone;

        /// <summary>
        /// Inicialización de los datos de exportación
        /// </summary>
        /// <param name="data">Datos de exportación</param>
        public void InitializeData(object data)
        {
            // The stored field is set before the type check, so after a failed call it holds null.
            this.data = data as ExportData;
            if (this.data == null)
            {
                throw new ArgumentException();
            }
            // En el caso de que los elementos sean de tipo RemoteBusinessObject, se deshabilitan
            // las pestañas de propiedades de relaciones
            if (((ExportData)data).SourceItems.Status == BOListTypeEnum.RemoteBusinessObjects)
            {
                // For remote business objects the source and destination tabs are removed from the
                // tab control, not just hidden. The relation flag can still be set below, so
                // NextPanel may still read properties from editors the user never saw.
                tabPropertyTab.TabPages.Remove(tabSourcePropertyPane);
                tabPropertyTab.TabPages.Remove(tabDestPropertyPane);
            }
            // y asociamos el tipo del elemento seleccionado a la pantalla de propiedades principal
            BODef type = this.data.SelectedItems[0].Type;

            // Only the first selected item's type is used, so all selected items are treated as
            // that type. An empty SelectedItems list throws here, after the tabs have already been
            // removed.
            ptedMain.Type = main = type;            
            // en caso de que el tipo sea un tipo de relación, asociamos la pantalla de propiedades de 
            // los ojetos origen y destino y a la de propiedades de la relación
            if (type is BORelationDef)
            {
                // relation is only ever set to true. A second InitializeData call with a
                // non-relation type keeps the earlier source and destination settings.
                ptedSource.Type = source = (type as BORelationDef).SrcType;
                ptedDest.Type = dest = (type as BORelationDef).DestType;
                relation = true;
            }
        }

        /// <summary>
        /// Propiedad show next
        /// </summary>
        public bool ShowNext
        {
            // Next is always shown and Finish never is; this panel cannot end the wizard itself.
            get { return true; }
        }

        /// <summary>
        /// Propiedad ShowPrevious
        /// </summary>
        public bool ShowPrevious
        {
            get { return true; }
        }

        /// <summary>
        /// Propiedad ShowFinish
        /// </summary>
        public bool ShowFinish
        {
            get { return false; }
        }

        /// <summary>
        /// Propiedad ShoCancel
        /// </summary>
        public bool ShowCancel
        {
            get { return true; }
        }

        /// <summary>
        /// Propiedad siguiente panel
        /// </summary>
        public IWizardPanel NextPanel
        {
            get
            {
                // Reading NextPanel writes the chosen properties into the export data as a side
                // effect, so the selection is only saved when the wizard asks for the next panel.
                // Each read also builds a new ExportControlsPanel.
                data.PropertiesToExport = ptedMain.Properties;
                // Source and destination properties are stored only for relation types. For other
                // types, anything left over from an earlier export data object stays as it was.
                if (relation)
                {
                    data.SetPropertiesToExport(BORole.Source, ptedSource.Properties);
                    data.SetPropertiesToExport(BORole.Destination, ptedDest.Properties);
                }
                IWizardPanel next = new ExportControlsPanel();
                next.PreviousPanel = this;
                return next;
            }
        }

        /// <summary>
        /// Propiedad panel anterior
        /// </summary>
        public IWizardPanel PreviousPanel
        {
            get
            {
                return this.previous;
            }
            set
            {
                this.previous = value;
            }
        }

        /// <summary>
        /// Propiedad texto botón siguiente
        /// </summary>
        public string CustomTextNext
        {
            get { return null; }
        }

        /// <summary>
        /// Propiedad texto botón anterior
        /// </summary>
        public string CustomTextPrevious
        {
            get { return null; }
        }

        /// <summary>
        /// Propiedad texto botón finalizar
        /// </summary>
        public string CustomTextFinish
        {
            get { return null; }
        }

        /// <summary>
        /// Evento de pulsación en el botón siguiente
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento</param>
        /// <param name="e">Argumentos del evento</param>
        public void OnNextButtonPessed(object sender, EventArgs e)
        {
            if (OperationDone != null)
            {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Next));
            }
        }

        /// <summary>
        /// Evento de pulsación en el botón anterior
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento</param>
        /// <param name="e">Argumentos del evento</param>
        public void OnPreviousButtonPressed(object sender, EventArgs e)
        {
            if (OperationDone != null)
            {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Previous));
            }
        }

        /// <summary>
        /// Evento de pulsación en el botón finalizar
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento</param>
        /// <param name="e">Argumentos del evento</param>
        public void OnFinishButtonPressed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Evento de pulsación en el botón cancelar
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento</param>
        /// <param name="e">Argumentos del evento</param>
        public void OnCancelButtonPressed(object sender, EventArgs e)
        {
            // Cancelling clears the shared SelectedItems list before notifying listeners, so later
            // steps see no selection.
            data.SelectedItems.Clear();
            if (OperationDone != null)
            {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Cancel));
            }
        }
    }
}
