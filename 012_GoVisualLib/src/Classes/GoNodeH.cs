using System;
using System.Collections.Generic;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Northwoods.Go;
using NGenerics.DataStructures.General;
using System.Drawing;

namespace GoVisualLib.Classes
{
    /// <summary>
    /// Un noeud de visualisation horizontale
    /// </summary>
    public class GoNodeH : GoMultiTextNode
    {
        /// <summary>
        /// Copied from entity.ID in the constructor.
        /// </summary>
        public int id;
        /// <summary>
        /// Surcouche du champ agreg
        /// </summary>
        public List<AVertex> NodeInside;
        private BOEntity entity;
        private NodeTemplate template;
        private GoNodeIcon _icon;
        private GoText maintext;
        /// <summary>
        /// peut être nul!!!
        /// </summary>
        private GoText aggtext;
        public FromLayout BelongLayout;

        /// <summary>
        /// Visibilité du texte.
        /// </summary>
        private bool textvisible = true;
        private event EventHandler TextVisibleChanged;

        /// <summary>
        /// Une visualisation H doit être instanciée directement via un AVertex
        /// qui est souvent un ensemble de noeuds agrgés (ou non). 
        /// </summary>
        public GoNodeH(AVertex v, NodeTemplate template)
            : this(
               (
                    (v as LVertex)
                    .Data as VEntity
                ).Entity,
                v.children,
                template    
             )
        { }

        /// <summary>
        /// Constructeur de surcharge pour créer un noeud vide.
        /// </summary>
        /// <param name="entity"></param>
        public GoNodeH(BOEntity entity, NodeTemplate template)
            : this(entity, null, template)
        { }

        // \brief Constructeur du GoNodeH, noeud qui représente une entité dans le multigraphe 
        //        on lui passe en paramètre l'entité qu'il doit représenter
        public GoNodeH(BOEntity entity, IEnumerable<AVertex> children, NodeTemplate template)
        {
            // sanity
            if (template == null)
                template = new NodeTemplate();

            // template
            this.template = template;

            /*
             * propriétés de l'entité
             */
            this.id = entity.ID;
            // entity must not be null, because its ID and DisplayName are read here.
            this.entity = entity;


            /*
             * On rétabli la surcouche, le noeud prend la liste des 
             * autres noeuds, les originaux, à l'intérieur.
             */
            this.NodeInside = new List<AVertex>();
            // A null children list gives an empty NodeInside, so the node is not aggregated.
            if (children != null)
                this.NodeInside.AddRange(children);

            // On prend la couleur en fonction de si agreg ou pas
            Brush = IsAggregated ? template.AggBackBrush : template.BackBrush;
            
            Spacing = 8f;
            BorderPen = template.BorderPen;
            LinePen = IsAggregated ? template.AggLinePen : template.LinePen;
            Shadowed = template.Shadowed;


            #region icone

            // Le noeud a le nom de l'entité, 
            // ajouter un picto pour distinguer le type de l'entité ? (non demandé pour le moment)
            
            /// GoNodeIcon {picture}
            _icon = new GoNodeIcon();
            _icon.Image = Icons.picto_company32;
            // On met l'icon dans le noeud
            this.AddItem(_icon, null, null);

			#endregion

            #region text
            /// GoText {nom de l'entité}
            maintext = new GoText();
            maintext.Multiline = true;
            maintext.Text = entity.DisplayName;
			maintext.TextColor = template.NodeTextColor;
			maintext.Alignment = GoObject.TopCenter;
            maintext.TransparentBackground = true;
            maintext.Selectable = false;
            maintext.Editable = false;
            maintext.Wrapping = true;
            maintext.WrappingWidth = 160f; 
            maintext.Font = template.NodeTextFont;
            // On met le texte dans le noeud
            this.AddItem(maintext, null, null);
			#endregion

			// The count line exists only for aggregated nodes, so aggtext stays null otherwise;
			// every use of it checks for null.
			if (this.IsAggregated)
			{
				GoText agtext = new GoText();
				agtext.Multiline = false;
                // AggregateInfoFormat receives the number of inner vertices as {0}.
                agtext.Text = string.Format(template.AggregateInfoFormat, this.NodeInside.Count);
				agtext.Editable = false;
				agtext.Selectable = false;
				agtext.TransparentBackground = true;
				agtext.Wrapping = false;
                agtext.Font = template.NodeSubTextFont;
                agtext.TextColor = template.NodeSubTextColor;

				this.AddItem(agtext, null, null);

                // stock the reference.
                this.aggtext = agtext;
			}

            // lors d'un changement sur le groupe des texts, on actualise la visibilité de ces derniers.
            this.TextVisibleChanged += new EventHandler(GoNodeH_TextVisibleChanged);
        }

        /// <summary>
        /// Fait une update de la visibilité du text lorsque cette dernière
        /// est changée.
        /// </summary>
        void GoNodeH_TextVisibleChanged(object sender, EventArgs e)
        {
            // Applies the current textvisible value to both texts, hiding them or showing them
            // again.
            maintext.Visible = textvisible;
            if( aggtext != null )
                aggtext.Visible = textvisible;
        }





        // \brief permet de savoir si le noeud est multiple (si il est compressé)
        public bool IsAggregated
        {
            get 
            {
                return this.NodeInside.Count > 0;
            }

        }

        // \brief getter de l'icone de l'entité
        public Image Icon
        {
            get { return _icon.Image; }
            set { _icon.Image = value; } // ici mettre les différentes icones des entités
        }


        /// <summary>
        /// Les entités des noeuds agrégés.
        /// </summary>
        public IEnumerable<BOEntity> AggregatedEntities
        {
            get
            {
                foreach (AVertex av in this.NodeInside)
                { 
                    // The cast assumes every inner vertex is an LVertex, as in the AVertex
                    // constructor.
                    yield return ((LVertex)av).Data.Entity;
                }
            }
        }

        // \brief getter de l'entité de la classe
        public BOEntity Entity
        {
            get { return this.entity; }
        }



        // \brief getter du GoPort du GoNodeH
        // @note fonction depreciee, les ports s'ajoutant maintenant à tous les noeuds
        public GoPort Port
        {
            // Links attach to the bottom port.
            get { return (GoPort)this.BottomPort; }
        }

        /// <summary>
        /// Permet de changer la couleur de remplissage.
        /// </summary>
        public void ResetColor(BOEntity focus)
        {
            // Resets the icon and the text background, then either highlights the node if it is
            // the focus entity or restores the normal or aggregated fill.
            this.Icon = Icons.picto_company32;
            maintext.BackgroundColor = Color.FromArgb(255, 255, 255, 255);
            maintext.TransparentBackground = true;

            // Equals is called on this.Entity, so a null focus just means no focus.
            if (this.Entity.Equals(focus))
            {
                SetFocus();
                return;
            }

            Brush = IsAggregated ? template.AggBackBrush : template.BackBrush;
        }


        public override void OnGotSelection(GoSelection sel)
        {
            base.OnGotSelection(sel);

            BorderPen = template.SelectedBorderPen;
        }
        public override void OnLostSelection(GoSelection sel)
        {
            base.OnLostSelection(sel);

            BorderPen = template.BorderPen;
        }

        public void SetFocus()
        {
            Brush = template.HighlightBrush;
        }

        public void KillFocus()
        {
            Brush =  IsAggregated ? template.AggBackBrush : template.BackBrush;
        }

        /// <summary>
        /// gradient is not used; only the main text background changes.
        /// </summary>
        public void SetColor(System.Drawing.Color col, bool gradient)
        {
            maintext.BackgroundColor = col;
            maintext.TransparentBackground = false;
        }

        public bool TextEnabled
        {
            get { return textvisible; }
            set
            {
                textvisible = value;
                if (TextVisibleChanged != null)
                    TextVisibleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Permet de voir si le texte doit être visible.
        /// </summary>
        public override bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            // When text is hidden, hovering over the node shows it for a moment and leaving hides
            // it again; when text is visible, nothing here changes.
            if (!textvisible)
            {
                // on quitte la zone du node
                if (this == from)
                {
                    maintext.Visible = false;
                    if( aggtext != null )
                         aggtext.Visible = false;
                }
                // on entre dans la zone du node
                else if (this == to)
                {
                    maintext.Visible = true;
                    if( aggtext != null )
                        aggtext.Visible = true;
                }
            }
            
            return base.OnEnterLeave(from, to, view);
        }
    }
}
