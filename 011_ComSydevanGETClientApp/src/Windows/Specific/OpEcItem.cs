/*
 * Plain data holder that pairs a display description and a string value with an optional image and
 * a free-form Tag object. It has no behaviour of its own, only constructors that set these
 * properties.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.MessagingLayer;
using System.Drawing;
using Telerik.WinControls.Data;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Model;
using Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces;
using Model.WelcomeWindow;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Action = System.Action;
using Image = System.Drawing.Image;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    /// <summary>
    /// OPsEC specific item
    /// </summary>
    public class OpEcItem
    {
        /// <summary>
        /// OpsEcItem
        /// </summary>
        public OpEcItem() { }

        /// <summary>
        /// OpEcItem
        /// </summary>
        /// <param name="description"></param>
        /// <param name="value"></param>
        public OpEcItem(string description, string value) : this()
        {
            // Chains to the parameterless constructor, so Image and Tag stay null.
            Description = description;
            Value = value;
        }

        /// <summary>
        /// OpEcItem
        /// </summary>
        /// <param name="value"></param>
        /// <param name="description"></param>
        /// <param name="image"></param>
        public OpEcItem(string value, string description, Image image) : this(description, value)
        {
            // The parameters come value first, then description, the reverse of the two-argument
            // constructor, which receives them swapped back. For example, new OpEcItem("7",
            // "Seven", img) sets Value to "7" and Description to "Seven".
            Image = image;
        }

        #region Properties
        /// <summary>
        /// OpEcItem.Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// OpEcItem.Image
        /// </summary>
        public Image Image { get; set; }
        /// <summary>
        /// OpEcItem.Tag
        /// </summary>
        public object Tag { get; set; }
        /// <summary>
        /// OpEcItem.Value
        /// </summary>
        public string Value { get; set; }
        #endregion

    }
}
