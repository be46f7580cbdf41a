/*
 * Builds a diagram node for an MEntity whose BoType (physique, logique or groupe) decides its
 * label text, fonts, colours and icon, all taken from a NodeTemplate. The constructor computes
 * isPC, then builds the label, then calls InitIcon, which reads isPC, so that order must hold.
 * Highlight and the selection handlers later restore type-specific colours that mirror those set
 * in the constructor. The show, hide and web methods walk the node's links, casting each one to
 * GoEdgeF, and toggle visibility or highlighting on the links and the nodes at their far ends.
 */
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Northwoods.Go;
using System.Collections.Generic;
using System.Drawing;
using System;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GoVisualLib.Classes
{
    public class GoNodeF : GoIconicNode
    {
        /// <summary>
        /// Almost every member switches on m.type, and most dereference m without a null check;
        /// only EntityType and IsNavigable handle a null m.
        /// </summary>
        public MEntity m;
        protected GoBalloon balloon;
        protected NodeTemplate template;
        /// <summary>
        /// Set only in the constructor; true marks a single physique entity flagged as a company,
        /// which keeps the company icon and makes IsEntryPoint leave the icon alone.
        /// </summary>
        private bool isEntryPoint;
        private bool isPC;

        public GoNodeF()
        {

        }
        // \brief Constructeur du GoNodeF, noeud qui représente une entité 
        //        on lui passe en paramètre l'entité qu'il doit représenter et
        //        le template contenant les paramètres de l'affichage du GoNodeF
        public GoNodeF(MEntity m, NodeTemplate template)
            : this()
        {
            this.template = template;
            this.m = m;

            if (m.type == BoType.physique)
            {
                BOEntity firstEntity = Entities.First;
                if (firstEntity.Properties.ContainsKey("is_company"))
                {
                    // A node grouping several entities is never treated as a company, even if its
                    // first entity carries the flag.
                    this.isPC = Convert.ToBoolean(Entities.First.Properties["is_company"]) && !IsMultiple;
                }
                else
                {
                    isPC = false;
                }
            }
            else
            {
                isPC = false;
            }
            #region Labels
            GoText text = new GoText();
            text.AutoResizes = true;
            text.WrappingWidth = 200f;
            text.Wrapping = true;
            text.Multiline = true;

            // Alignment
            text.Alignment = IsMultiple ? GoObject.MiddleLeft : GoObject.Middle;
            text.Alignment = GoObject.Middle;

            text.BackgroundOpaqueWhenSelected = true;
            text.TransparentBackground = true;
            text.BackgroundColor = template.NodeBackColor;

            switch (m.type)
            {
                case BoType.physique:
                    List<string> ls_TextList = new List<string>();
                    foreach (BOEntity en in m.listEntity) 
                        ls_TextList.Add(en.DisplayName);
                    // Names are sorted before joining, so the multi-line label lists them
                    // alphabetically, one per line.
                    ls_TextList.Sort();
                    // prefix a corp or person with '·'
                    if (template.BulletCharacter != (char)0)
                    {
                        // A zero BulletCharacter turns prefixing off; otherwise each sorted name
                        // gets the bullet and a space, so with '·' the name X becomes '· X'.
                        for (int i = 0; i < ls_TextList.Count; ++i)
                            ls_TextList[i] = string.Format("{0} {1}", template.BulletCharacter, ls_TextList[i]);
                    }
                    text.Text = string.Join("\n", ls_TextList.ToArray());
                    text.Font = template.NodeTextFont;
                    // Entities marked IsSelected get the navigable colour and an underline, the
                    // same rule that OnLostSelection and Highlight(false) reapply.
                    text.TextColor = m.IsSelected ? template.NavigableNodeTextColor : template.NodeTextColor;
                    text.Underline = m.IsSelected;
                    break;

                case BoType.logique:
                    // Logical nodes show only how many entities they hold, such as 3.
                    text.Text = m.listEntity.Count.ToString();
                    text.TextColor = template.NodeSubTextColor;
                    text.Font = template.NodeSubTextFont;
                    break;

                case BoType.groupe:
                    text.Text = m.Name;
                    text.TextColor = template.NodeTextColor;
                    text.Font = template.NodeSubTextFont;
                    break;
            }
            text.Selectable = false;
            this.Label = text;
            #endregion

            #region Icon
            this.InitIcon();
            #endregion

            #region Port
            GoPort port = new GoPort();
            port.Center = this.Center;
            port.Style = GoPortStyle.None;
            // The port is invisible and sets no link spot.
            port.FromSpot = port.ToSpot = GoObject.NoSpot;
            Port = port;
            #endregion

            this.ToolTipText = m.Name;
            // Every new node starts at the same position, (400, 200).
            this.Center = new PointF(400f, 200f);

            this.Label.Editable = false;
            this.Movable = true;
        }




        // \brief Permet d'initialiser l'icone du GoNodeF en fonction de son type
        //        semi-hardcodé car utilise l'enumeration AM
        public void InitIcon()
        {
            // Each call builds a fresh non-interactive image and replaces Icon; for physique nodes
            // the choice relies on isPC already being set.
            GoImage icon = new GoImage();
            icon.Selectable = icon.Movable = icon.Resizable = false;

            switch (m.type)
            {
                case BoType.logique:
                    icon.Image = IsMultiple ? Icons.picto_companies_soft : Icons.picto_company_soft;
                    break;

                case BoType.physique:
                    if (isPC)
                        icon.Image = Icons.picto_company32;
                    else
                        icon.Image = IsMultiple ? Icons.picto_individuals32 : Icons.picto_individual32;
                    break;

                case BoType.groupe:
                    icon.Image = Icons.picto_group;
                    break;
            }

            Icon = icon;


            // Also forces the label background to be transparent, overriding the template back
            // colour set in the constructor.
            this.Label.TransparentBackground = true;
            this.Label.BackgroundColor = Color.Transparent;
            
        }

        public bool IsEntryPoint
        {
            get { return this.isEntryPoint; }
            set
            {
                // The flag is stored before the type checks, so IsEntryPoint reads back the new
                // value even when a company node returns early without changing its icon.
                this.isEntryPoint = value;

                switch (m.type)
                {
                    case BoType.logique:
                        break;

                    case BoType.physique:
                        if (this.isPC)
                        {
                            return;
                        }

                        if (this.isEntryPoint)
                        {
                            (Icon as GoImage).Image = IsMultiple ? Icons.picto_individuals32_HL : Icons.picto_individua32_HL;
                        }
                        else
                        {
                            (Icon as GoImage).Image = IsMultiple ? Icons.picto_individuals32 : Icons.picto_individual32;
                        }

                        break;

                    case BoType.groupe:
                        (Icon as GoImage).Image = isEntryPoint ? Icons.picto_group_HL : Icons.picto_group;
                        // For groups, the label also switches to the sub-text font and colour, and
                        // these are not restored when the flag is cleared.
                        Label.Font = template.NodeSubTextFont;
                        Label.TextColor = template.NodeSubTextColor;
                        break;
                }

            }
        }

        public BOEntityList Entities
        {
            // Wraps m.listEntity in a new BOEntityList on every read.
            get { return new BOEntityList(m.listEntity); }
        }

        public BOEntityDef EntityDef
        {
            get
            {
                // An MEntity with no entities yields null rather than throwing.
                if (m.listEntity.Count == 0)
                    return null;
                else
                    return m.listEntity[0].Type;
            }
        }
        public bool IsMultiple
        {
            // Two or more entities make the node multiple, which picks plural icons and turns off
            // company handling.
            get { return m.listEntity.Count > 1; }
        }
        public BoType EntityType
        {
            get
            {
                // A node built with the parameterless constructor has no m and reports groupe.
                if (m != null)
                    return m.type;
                else return BoType.groupe;
            }
        }

        public bool IsNavigable
        {
            get
            {
                if (m == null)
                    return false;
                else
                    return m.IsSelected;
            }
        }


        public void Highlight(bool hl)
        {
            if (hl)
            {
                // Highlighting changes only the text colour, using the highlight brush's colour;
                // the false branch restores the per-type colour set in the constructor.
                Label.TextColor = this.template.HighlightBrush.Color;
                return;
            }

            switch (m.type)
            {
                case BoType.logique:
                    Label.TextColor = template.NodeSubTextColor;
                    break;

                case BoType.groupe:
                    Label.TextColor = template.NodeTextColor;
                    break;

                case BoType.physique:
                    Label.TextColor = m.IsSelected ? template.NavigableNodeTextColor : template.NodeTextColor;
                    break;
            }

        }

        // \brief Permet d'afficher les relations entre les GoNodeF stockés dans le GoNodeF
        public void ShowWeb()
        {
            // Clears the highlight on every GoEdgeF in the whole document first, so that only this
            // node's links stay highlighted after the call.
            GoDocument myDocument = Document;
            foreach (GoObject l in myDocument)
            {
                if (l is GoEdgeF)
                {
                    (l as GoEdgeF).Highlight(false);
                }
            }
            // Every link of this node must be a GoEdgeF, or the cast throws InvalidCastException.
            foreach (IGoLink l in Links)
            {
                GoEdgeF link = (GoEdgeF)l;
                link.Highlight(true);
                link.ShowWeb(this);
            }
        }
        // \brief Fonction appellée lorsque l'on joue un GoNodeF
        public override void OnGotSelection(GoSelection sel)
        {
            // Only physique nodes restyle their label on selection; other types keep their current
            // colours.
            if (m.type == BoType.physique)
            {
                Label.TextColor = template.NodeHighlightColor;
                Label.Underline = m.IsSelected;
            }
            base.OnGotSelection(sel);
        }

        // \brief Fonction appellée lorsque l'on déjoue un GoNodeF
        public override void OnLostSelection(GoSelection sel)
        {
            if (m.type == BoType.physique)
            {
                Label.TextColor = m.IsSelected ? template.NavigableNodeTextColor : template.NodeTextColor;
                Label.Underline = m.IsSelected;
            }

            base.OnLostSelection(sel);
        }



        // \brief Permet de cacher le GoNodeF
        public void HideMeAndEmergingLinks()
        {
            GoNodeF nold;

            // Each link is hidden before its far node is checked, so a neighbour linked only to
            // this node loses its last visible link and is hidden too, while a neighbour with
            // another visible link stays shown.
            foreach (IGoLink l in this.Links)
            {
                GoEdgeF link = (GoEdgeF)l;
                link.Visible = false;

                if (link.FromNode == this)
                {
                    nold = link.ToNode as GoNodeF;
                }
                else
                {
                    nold = link.FromNode as GoNodeF;
                }

                // The far end must be a GoNodeF; otherwise nold is null and this line throws
                // NullReferenceException.
                if (!nold.HasVisibleLinks)
                {
                    nold.Visible = false;
                }
            }
            this.Visible = false;
        }

        // \brief Permet de montrer le GoNodeF
        public void ShowMeAndEmergingLinks()
        {
            GoNodeF nold;

            foreach (IGoLink l in this.Links)
            {
                GoEdgeF link = (GoEdgeF)l;

                link.Visible = true;

                if (link.FromNode == this)
                {
                    nold = link.ToNode as GoNodeF;
                }
                else
                {
                    nold = link.FromNode as GoNodeF;
                }

                // Showing does not mirror hiding: every neighbour is made visible, whatever its
                // other links.
                nold.Visible = true;
            }
            this.Visible = true;
        }
        // \brief Fonction qui permet de savoir si un GoNodeF a au moins UNE relation visible qui en part
        public bool HasVisibleLinks
        {
            get
            {
                // Stops at the first visible link; a node with no links returns false.
                bool letJump = false;
                foreach (IGoLink l in this.Links)
                {
                    GoEdgeF link = (GoEdgeF)l;
                    if (link.Visible)
                    {
                        letJump = true;
                        break;
                    }
                }
                return letJump;
            }
        }


        // \brief Permet de changer la couleur du label du node
        public void SetLabelColor(Color col)
        {
            // Color.Transparent acts as a reset value and restores a transparent label background
            // instead of painting it.
            if (col == Color.Transparent)
            {
                Label.BackgroundColor = Color.White;
                Label.TransparentBackground = true;
            }
            else
            {
                Label.BackgroundColor = col;
                Label.TransparentBackground = false;
            }
        }
    }
}
