/*
 * Declares a grid column based on the image column whose cells are made from a
 * DataGridViewProgressCell template rather than a plain image cell.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;
using FileUpload_GetClientWindowsApp;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using System.Security.Cryptography;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Schema;

namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn()
        {
            // Each new row in this column gets a clone of this template, so every cell in the
            // column is a DataGridViewProgressCell.
            CellTemplate = new DataGridViewProgressCell();
        }
    }

}
