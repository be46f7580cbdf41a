/*
 * Builds a fixed 250 by 50 white node that shows a company icon and the display name of the
 * VEntity taken from a vertex, and exposes that VEntity and its business entity.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.Business.Graph;
using Northwoods.Go;
using System.Drawing;


namespace GoVisualLib.Classes
{
    public class GoNodeHoris : GoTextNode
    {
        protected VEntity m_oVEntity;

        public VEntity oVEntity
        {
            get { return m_oVEntity; }

            set { m_oVEntity = value; }
        }
        public GoNodeHoris(NGenerics.DataStructures.General.Vertex<VEntity> v)
        {
            this.Brush = Brushes.White;
            this.Shadowed = false;
            this.AutoResizes = false;
            // Only the vertex's data is kept; the vertex itself is not stored.
            this.m_oVEntity = v.Data;

            #region texte
            GoText text = new GoText();
            text.Multiline = true;
            // The name passes through TextFormat.OptimiseSpace with 60 before display and is read
            // only here, so replacing oVEntity later does not update the text.
            text.Text = TextFormat.OptimiseSpace(m_oVEntity.DisplayName, 60);
            text.TextColor = Color.Black;
            text.Alignment = GoObject.TopCenter;
            text.TransparentBackground = true;
            text.Selectable = false;
            text.Editable = false;
            text.Wrapping = true;
            text.Font = new Font(new FontFamily("Arial"), 9.75f); ;
            text.Left = 50f;
            text.Top = 3;
            #endregion

            #region logo
            GoNodeIcon logo = new GoNodeIcon();
            logo.Image = Icons.picto_company;
            logo.Left = 20f;
            logo.Top = 20f;
            #endregion


            this.Add(logo);
            this.Add(text);
            // background
            GoRectangle background = new GoRectangle();

            background.AutoRescales = false;
            background.Resizable = false;
            background.Brush = Brushes.White;
            // With AutoResizes off and a non-resizable background, every node keeps this size
            // whatever the length of its text.
            background.Size = new SizeF(250, 50);

            this.Background = background;
        }

        public Com.Sydevan.GET.BusinessLayer.BusinessObjects.BOEntity Entity
        {
            // Reads through the current m_oVEntity, so it follows any value assigned through
            // oVEntity.
            get
            { return m_oVEntity.Entity; }
        }
    }
}
