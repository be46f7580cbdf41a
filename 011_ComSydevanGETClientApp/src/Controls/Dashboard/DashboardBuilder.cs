using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientComponents;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard
{
    /// <summary>
    /// A simple detail structure netwotking a collection of <see cref="BO"/>
    /// corresponding to elements having problem(s) with one specific property.
    /// </summary>
    public sealed class AlertDetails
    {
        #region FIELDS

        private readonly List<BO> elmts;
        private readonly BOPropertyDef alertPty;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// First parameter constructor.
        /// </summary>
        /// <param name="bos"><see cref="BO"/> objects corresponding to elements having problem.</param>
        /// <param name="alertPty"><see cref="BOPropertyDef"/> target of the alert.</param>
        public AlertDetails( IEnumerable<BO> bos, BOPropertyDef alertPty )
        {
            this.elmts = new List<BO>( bos );
            this.alertPty = alertPty;
        }

        /// <summary>
        /// Second parameter constructor.
        /// </summary>
        /// <param name="bo"><see cref="BO"/> object corresponding to the unique element having problem/</param>
        /// <param name="alertPty"><see cref="BOPropertyDef"/> target of the alert.</param>
        public AlertDetails( BO bo, BOPropertyDef alertPty )
        {
            this.elmts = new List<BO>( 1 );
            this.elmts.Add( bo );
            this.alertPty = alertPty;
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public IList<BO> Elements { get { return this.elmts; } }

        public BOPropertyDef AlertPropertyDef { get { return this.alertPty; } }

        /// <summary>
        /// <see cref="Object.ToString"/> ovverriden.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        public override string ToString()
        {
            return string.Format( "{0} on {1} element{2}",
                this.AlertPropertyDef.Name,
                this.elmts.Count,
                this.elmts.Count > 1 ? "s" : "" );
        }

        #endregion PROPERTIES
    }

    /// <summary>
    /// Main dashboard builder providing factory methods capable of constructing
    /// standard dashboard components.
    /// </summary>
    public static class DashboardBuilder
    {
        public static Bitmap TransparentBitmap( Bitmap bitmap, int alpha )
        {
            Bitmap _image = new Bitmap( bitmap.Width, bitmap.Height );

            using( Graphics graphics = Graphics.FromImage( _image ) )
            {
                var colorMatrix = new ColorMatrix();
                colorMatrix.Matrix33 = alpha / 255f;

                var imageAttributes = new ImageAttributes();
                imageAttributes.SetColorMatrix( colorMatrix );

                graphics.DrawImage( bitmap,
                                   new Rectangle( 0, 0, bitmap.Width, bitmap.Height ),
                                   0, 0,
                                   bitmap.Width, bitmap.Height,
                                   GraphicsUnit.Pixel,
                                   imageAttributes );
            }

            return _image;
        }


        /// <summary>
        /// Adding all dashboard-related <see cref="BOColumn"/> into the table control.
        /// </summary>
        /// <param name="table">Table control into which <see cref="BOColumn"/> will be inserted.</param>
        /// <param name="descriptor">Descriptor object used to retrieved column definitions.</param>
        /// <param name="role">Role access level.</param>
        public static void InitializeDashboardColumns( BOTableControlEx table,
            DashboardDescriptor descriptor, BORole role, bool mini = false )
        {
            // SORTING
            BOPropertyDef sortProperty = descriptor.SortProperty;

            ICollection<BOColumnTag> alert = descriptor.AlertColumns;

            List<BOColumnTag> first = new List<BOColumnTag>( descriptor.FirstDisplayColumns );
            List<BOColumnTag> other = new List<BOColumnTag>( descriptor.OtherDisplayColumns );

            List<BOColumn> cols = new List<BOColumn>();

            Dictionary<string, BOColumn> mapping = new Dictionary<string, BOColumn>();

            if( !mini )
            {
                // Et l'on commence a remplir ce beau monde !
                foreach( BOColumnTag t in first )
                {
                    //add to columns
                    cols.Add( new BOColumn( t.Role,
                                            t.PropertyDef,
                                            t.Access,
                                            t.Order,
                                            2,
                                            true,
                                            false,
                                            false,
                                            ColumnType.Default,
                                            null ) );
                }
            }
            else
            {
                other.InsertRange( 0, first );
            }

            //add bo state icon on a non-resizable column
            cols.Add( new BOColumn( role,
                                    BOColumnMarker.BusinessIcon,
                                    true,
                                    false ) );

            if( descriptor.EntityFocus.CaseManaged )
            {
                //add case status in tooltip - added as a rule that if it's false - no column is showed in the table
                BOColumn colCaseStatus = new BOColumn(
                    role,
                    delegate( object dummy )
                    {
                        return UIDictionary.Instance.Translate( "m_CaseStatus" );
                    },
                    delegate( object tag )
                    {
                        if( tag is BO )
                        {
                            return ( tag as BO ).CaseStatus;
                        }
                        return null;
                    },
                    delegate( object tag )
                    {
                        if( tag is BO )
                        {
                            return UIDictionary.Instance.Translate( string.Format( "m_CaseMgt_CaseStatus_{0}", ( tag as BO ).CaseStatus ) );
                        }
                        return null;
                    } );

                cols.Add( colCaseStatus );
            }

            //add classic columns
            //SPECIAL TREATMENT SPECIFIC TO THE HIERARCHICAL DISPLAY
            //The alert columns are now serving another new purpose:
            // - they display alert icons like before using the regular property rendering
            // - BUT this time they also reference their superordinates or superordination rendering
            bool resizable;
            ColumnType ct;
            BOColumn col, parent, alertcol, child;

            foreach( BOColumnTag alertTag in alert )
            {
                if( ( mini && alertTag.MiniDashboard ) || !mini )
                {
                    resizable = false;

                    ct = alertTag.PropertyDef.TypeDef.IsNormalizable ? ColumnType.Normalizable : ColumnType.Default;

                    col = new BOColumn( alertTag,
                                       2,
                                       false,
                                       true,
                                       resizable,
                                       ct );

                    col.LinkedTag = alertTag.LinkedTag;

                    cols.Add( col );
                    mapping.Add( alertTag.PropertyDef.Name, col );
                }
            }

            IDictionary<BOPropertyDef, List<BOPropertyDef>> dependencies =
                DashboardDescriptor.Dependencies.GetDependencies( descriptor.EntityFocus );

            foreach( BOPropertyDef parentDef in dependencies.Keys )
            {
                if( mapping.ContainsKey( parentDef.Name ) )
                {
                    parent = mapping[ parentDef.Name ];

                    foreach( BOPropertyDef childDef in dependencies[ parentDef ] )
                    {
                        if( mapping.ContainsKey( childDef.Name ) )
                        {
                            child = mapping[ childDef.Name ];
                            child.ParentColumn = parent;
                        }
                    }

                    parent.Expandable = true;
                }
            }

            foreach( BOColumnTag t in other )
            {
                //add to columns
                cols.Add( new BOColumn( t.Role,
                                        t.PropertyDef,
                                        t.Access,
                                        t.Order,
                                        2,
                                        true,
                                        false,
                                        false,
                                        ColumnType.Default,
                                        null ) );
            }


            //CUSTOM COLUMNS
            //defines these columns in a tree table
            table.SetCustomColumns( cols );

            //ACTIVE ALERT COLUMN
            //if in the list of columns we have the active Alert one then select it
            BOColumn alertActiveColumn = null;
            foreach( BOColumn column in cols )
            {
                if( column.PropertyDef == sortProperty )
                {
                    alertActiveColumn = column;
                    break;
                }
            }

            if( alertActiveColumn != null )
            {
                table.ActiveAlertColumn = alertActiveColumn;
            }
        }

        public static void InitializeDashboardSubColumns( BOTableControlEx boTable, DashboardDescriptor descriptor )
        {
            List<BOColumn> cls = new List<BOColumn>();
            BOColumn col;
            BORole relationRole = ( descriptor.DetailsRelationRole == BORole.Subordinate ) ? BORole.Superordination : BORole.Subordinate;

            col = new BOColumn( relationRole, BOColumnMarker.BusinessIcon );
            cls.Add( col );

            if( descriptor.DetailsEntityFocus.CaseManaged )
            {
                //add case status in tooltip
                BOColumn colCaseStatus = new BOColumn(
                    relationRole,
                    delegate( object dummy )
                    {
                        return UIDictionary.Instance.Translate( "m_CaseStatus" );
                    },
                    delegate( object tag )
                    {
                        if( tag is BO )
                        {
                            return ( tag as BO ).CaseStatus;
                        }
                        return null;
                    },
                    delegate( object tag )
                    {
                        if( tag is BO )
                        {
                            return UIDictionary.Instance.Translate( string.Format( "m_CaseMgt_CaseStatus_{0}", ( tag as BO ).CaseStatus ) );
                        }
                        return null;
                    } );

                cls.Add( colCaseStatus );
            }

            foreach( BOColumnTag tag in descriptor.DetailsAlertColumns )
            {
                col = new BOColumn( tag.Role, tag.PropertyDef, tag.Access, tag.Order, 0, true, false, false, ColumnType.Normalizable, null );
                cls.Add( col );
            }

            foreach( BOColumnTag tag in descriptor.DetailsDefaultColumns )
            {
                col = new BOColumn( tag.Role, tag.PropertyDef, tag.Access, tag.Order, 0, true, false, false, ColumnType.Default, null );
                cls.Add( col );
            }

            boTable.SetChildCustomColumns( descriptor.DetailsEntityFocus, cls );
        }
    }
}
