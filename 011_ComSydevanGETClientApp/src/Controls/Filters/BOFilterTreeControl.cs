/*
 * Lets a user build a boolean filter over a BODef as a tree of And/Or/Not group nodes and atomic
 * property conditions, where each TreeNode's Tag holds its BOFilterNode and group tags are kept in
 * step with the visible tree through Add and Remove calls. Setting Definition raises
 * DefinitionChanged, which empties the tree and hands the definition to the property picker.
 * Adding a condition inserts a placeholder node with a null Tag, locks the tree and shows the
 * bottom toolstrip. Validate then builds a BOAtomicFilterNode from the chosen property, operator
 * and value and links it into the parent group, while cancel drops the placeholder. The field
 * lastInserted is shared by these steps as the node under edit and as the fallback parent, and
 * GetFilter wraps the root's tag in a BOFilter.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Collections.Generic;
using Com.BelroNex.Elements;
using Com.Sydevan.Utilities;
using System.Drawing;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;

namespace Com.Sydevan.GET.ClientApp.Controls.Filters
{
    internal sealed class BOFilterTreeControl : GETUserControl
    {
        /// <summary>
        /// The control subscribes its own handler in the constructor, so OnDefinitionChanged runs
        /// before any handler added later by a caller.
        /// </summary>
        public event EventHandler DefinitionChanged;

        /// <summary>
        /// Operators offered for String properties (BeginsWith, Contains, EndsWith). They are
        /// filled once and copied into stripCbOperator on each property pick.
        /// </summary>
        private List<ComboBoxElement<AtomicOperatorEnum>> lStringOp;
        /// <summary>
        /// Operators offered for properties that are not String, Enum or Boolean: Equal, Greater,
        /// GreaterOrEq, Less and LessOrEq.
        /// </summary>
        private List<ComboBoxElement<AtomicOperatorEnum>> lValueOp;
        /// <summary>
        /// The node being edited by the atomic toolstrip, and the parent AppendNode falls back to
        /// when nothing is selected. Validate, cancel, delete and double-click all read or move it.
        /// </summary>
        private TreeNode lastInserted;
        private BODef boDef;
        /// <summary>
        /// Selects which single value editor EnableControl leaves visible in the atomic toolstrip.
        /// </summary>
        private enum ControlToEnable
        {
            TextField,
            ComboBox,
            MultiEnum
        }
        /// <summary>
        /// Created at runtime rather than in the designer. It is inserted at index 1 of
        /// stripAtomicOp, so it sits after stripLabel and before stripCbOperator.
        /// </summary>
        private ToolStripPropertyPicker stripPropPick;
        /// <summary>
        /// Multi-select value editor, shown only while the Within operator is chosen. It is placed
        /// directly after stripTxtValue.
        /// </summary>
        private ToolStripEnumMultipleSelection stripEnum;

        private System.ComponentModel.IContainer components;
        private TreeView treeFilter;
        private ContextMenuStrip ctxtGeneral;
        private ToolStripMenuItem mBooleanOperatorToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem ctxtAddAtomic;
        private ToolStripMenuItem ctxtAddAnd;
        private ToolStripMenuItem ctxtAddOr;
        private ToolStripMenuItem ctxtAddNot;
        private ToolStrip stripAtomicOp;
        private ToolStripComboBox stripCbOperator;
        private ToolStripTextBox stripTxtValue;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ctxtDelete;
        private ToolStripLabel stripLabel;
        private ToolStripButton stripBtnValidate;
        private ImageList ilIcons;
        private ToolStripButton stripBtnCancel;
        private ToolStripComboBox stripCbEnum;

        /// <summary>
        /// Exactly one of the three editors ends up visible. The switch covers every member of
        /// ControlToEnable, so no call leaves two editors shown.
        /// </summary>
        private void EnableControl(ControlToEnable ctrl)
        {
            switch (ctrl)
            {
                case ControlToEnable.ComboBox:
                    stripCbEnum.Visible = true;
                    stripTxtValue.Visible = false;
                    stripEnum.Visible = false;
                    break;
                case ControlToEnable.TextField:
                    stripCbEnum.Visible = false;
                    stripTxtValue.Visible = true;
                    stripEnum.Visible = false;
                    break;
                case ControlToEnable.MultiEnum:
                    stripCbEnum.Visible = false;
                    stripTxtValue.Visible = false;
                    stripEnum.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because InitializeRuntimeComponents adds images to
        /// ilIcons and items to stripAtomicOp, both of which are created there.
        /// </summary>
        public BOFilterTreeControl()
        {
            InitializeComponent();
            InitializeRuntimeComponents();
            DefinitionChanged += OnDefinitionChanged;
        }

        /// <summary>
        /// The setter raises DefinitionChanged on every assignment, even of the same BODef. Each
        /// set therefore discards the filter tree currently being built.
        /// </summary>
        public BODef Definition
        {
            get { return boDef; }
            set { boDef = value; if (DefinitionChanged != null) DefinitionChanged(this, new EventArgs()); }
        }

        private void InitializeRuntimeComponents()
        {
            // Both lists get fresh ComboBoxElement instances here. The Equal entry shown for Enum
            // and Boolean properties is built separately in ForceEqualOperator.
            lStringOp = new List<ComboBoxElement<AtomicOperatorEnum>>();
            lValueOp = new List<ComboBoxElement<AtomicOperatorEnum>>();

            ComboBoxElement<AtomicOperatorEnum> newElement =
                new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.BeginsWith,
                                                        _T("m_BeginsWith"));
            lStringOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Contains,
                                                                 _T("m_Contains"));
            lStringOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.EndsWith,
                                                                 _T("m_EndsWith"));
            lStringOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Equal,
                                                                 _T("m_operator_Equal"));

            lValueOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Greater,
                                                                 _T("m_operator_Greater"));

            lValueOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.GreaterOrEq,
                                                                 _T("m_operator_GreaterOrEqual"));
            lValueOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Less,
                                                                 _T("m_operator_Less"));
            lValueOp.Add(newElement);

            newElement = new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.LessOrEq,
                                                                 _T("m_operator_LessOrEqual"));
            lValueOp.Add(newElement);

            // Image keys used on nodes: "pre" marks an atomic placeholder, "prop" a validated
            // condition, "warn" a group with no operand yet, and "and"/"or"/"not" a group that has
            // one.
            ilIcons.Images.Add("and", GeneralResources.filter_and);
            ilIcons.Images.Add("or", GeneralResources.filter_or);
            ilIcons.Images.Add("not", GeneralResources.filter_not);
            ilIcons.Images.Add("prop", GeneralResources.filter_prop);
            ilIcons.Images.Add("pre", GeneralResources.filter_prepare);
            ilIcons.Images.Add("warn", GeneralResources.filter_warning);

            stripPropPick = new ToolStripPropertyPicker();
            stripPropPick.PropertySelected += stripPropPick_PropertySelected;
            stripPropPick.Width = 120;
            // Index 0 is stripLabel, so the picker lands between the label and the operator combo.
            stripAtomicOp.Items.Insert(1, stripPropPick);

            stripEnum = new ToolStripEnumMultipleSelection();
            // The same width as the text box, so swapping between editors keeps the toolstrip
            // layout steady.
            stripEnum.Width = stripTxtValue.Width;
            stripEnum.Visible = false;
            stripAtomicOp.Items.Insert(stripAtomicOp.Items.IndexOf(stripTxtValue) + 1, stripEnum);
        }

        /// <summary>
        /// Returns null for an empty tree. Otherwise only the root node's Tag is used, because the
        /// group tags already contain their operands. A root that is still an unvalidated
        /// placeholder has a null Tag, and that null is passed on.
        /// </summary>
        public BOFilter GetFilter()
        {
            if (treeFilter.Nodes.Count == 0)
                return null;

            TreeNode root = treeFilter.Nodes[0];
            BOFilterNode node = root.Tag as BOFilterNode;

            return new BOFilter(Definition, node);
        }

        private void OnDefinitionChanged(object sender, EventArgs e)
        {
            // The old nodes carry property definitions from the previous BODef, so they are
            // dropped before the picker is pointed at the new one.
            treeFilter.Nodes.Clear();

            stripPropPick.Definition = Definition;
        }

        /// <summary>
        /// A new group starts with the "warn" icon because it has no operand yet. SetBooleanIcon
        /// swaps it once a child is appended. A refused placement only beeps.
        /// </summary>
        private void ctxtAddAnd_Click(object sender, EventArgs e)
        {
            BOBooleanFilterNode node = new BOBooleanFilterNode(CombinationOperatorEnum.And);

            TreeNode tnode = new TreeNode(_T("m_operator_And"));
            tnode.ImageKey = tnode.SelectedImageKey = "warn";
            tnode.Tag = node;

            if(!AppendNode(tnode))
                Util.Beep(MessageBeepType.Error);
        }

        private void ctxtAddOr_Click(object sender, EventArgs e)
        {
            BOBooleanFilterNode node = new BOBooleanFilterNode(CombinationOperatorEnum.Or);

            TreeNode tnode = new TreeNode(_T("m_operator_Or"));
            tnode.ImageKey = tnode.SelectedImageKey = "warn";
            tnode.Tag = node;

            if (!AppendNode(tnode))
                Util.Beep(MessageBeepType.Error);
        }

        private void ctxtAddNot_Click(object sender, EventArgs e)
        {
            BOBooleanFilterNode node = new BOBooleanFilterNode(CombinationOperatorEnum.Not);

            TreeNode tnode = new TreeNode(_T("m_operator_Not"));
            tnode.ImageKey = tnode.SelectedImageKey = "warn";
            tnode.Tag = node;

            if (!AppendNode(tnode))
                Util.Beep(MessageBeepType.Error);
        }

        /// <summary>
        /// Chooses the parent for a new node and links the tags. On an empty tree the node becomes
        /// the root. Otherwise the parent is the selected node, then lastInserted, then the root.
        /// For example, with a root And, no selection and lastInserted pointing at an Or child, the
        /// node goes under that Or. Returns false without changes when the parent holds an atomic
        /// condition or is a Not that already has its operand.
        /// </summary>
        private bool AppendNode(TreeNode tnode)
        {
            TreeNode activeParent = treeFilter.SelectedNode;

            if(activeParent == null && treeFilter.Nodes.Count == 0)
            {
                // No tag linking is needed for the root, since it has no parent group.
                treeFilter.Nodes.Add(tnode);

                lastInserted = tnode;

                return true;
            }

            if (activeParent == null)
            {
                if (lastInserted != null)
                    activeParent = lastInserted;
                else
                    activeParent = treeFilter.Nodes[0];
            }

            // Conditions are leaves and cannot take children.
            if (activeParent.Tag is BOAtomicFilterNode)
                return false;

            // Not takes a single operand, so a second child is refused.
            if ((activeParent.Tag as BOBooleanFilterNode).Operator == CombinationOperatorEnum.Not
                && activeParent.Nodes.Count == 1)
                return false;
          
            activeParent.Nodes.Add(tnode);

            lastInserted = tnode;

            // Expanding the parent keeps the new child visible.
            activeParent.Expand();
            
            // link il tag tree a filter tree
            TreeNode parent = tnode.Parent;

            if(parent != null)
            {
                BOBooleanFilterNode bPar = parent.Tag as BOBooleanFilterNode;
                BOFilterNode bFil = tnode.Tag as BOFilterNode;

                // An atomic placeholder still has a null Tag, so it is not added to the group
                // here. stripBtnValidate_Click links it once it is built.
                if(bPar != null && bFil != null)
                {
                    bPar.Add(tnode.Tag as BOFilterNode);
                }

                // The parent now has at least one child, so its "warn" icon gives way to its
                // operator icon.
                SetBooleanIcon(parent);
            }
            // fine link

            return true;
        }

        /// <summary>
        /// A right-click also selects the node, so the context menu's add and delete actions apply
        /// to the node that was clicked.
        /// </summary>
        private void treeFilter_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                treeFilter.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// The placeholder keeps a null Tag until it is validated. On success the tree is disabled
        /// and the toolstrip shown, so the user must validate or cancel before making any other
        /// edit.
        /// </summary>
        private void ctxtAddAtomic_Click(object sender, EventArgs e)
        {
            TreeNode tnode = new TreeNode(_T("m_AtomicOperator"));
            tnode.ImageKey = tnode.SelectedImageKey = "pre";
            tnode.Tag = null;

            if(AppendNode(tnode))
            {
                lastInserted = tnode;
                treeFilter.Enabled = false;
                stripAtomicOp.Visible = true;
            }
        }

        /// <summary>
        /// If the edited node is still a placeholder (null Tag), it is removed and selection falls
        /// back to its parent. A condition reopened by double-click keeps its old Tag, so
        /// cancelling leaves it unchanged.
        /// </summary>
        private void stripBtnCancel_Click(object sender, EventArgs e)
        {
            treeFilter.Enabled = true;
            stripAtomicOp.Visible = false;

            if(lastInserted.Tag == null)
            {
                TreeNode par = lastInserted.Parent;

                lastInserted.Remove();
                lastInserted = par;
                treeFilter.SelectedNode = par;
            }
        }

        /// <summary>
        /// Reconfigures the operator combo and value editor for the picked property's base type.
        /// String gets lStringOp and the text box; Enum gets Equal plus Within and a list of
        /// values; Boolean gets only Equal and Yes/No; any other type gets lValueOp and the text
        /// box with a range tooltip. Only the Enum and Boolean paths preselect an operator.
        /// </summary>
        private void stripPropPick_PropertySelected(object sender, EventArgs e)
        {
            BOPropertyDef boProp = stripPropPick.SelectedProperty;
            if (boProp == null)
                return;

            stripCbOperator.Items.Clear();
            if (boProp.TypeDef.BaseType == BOBaseTypeEnum.String)
            {
                stripCbOperator.Items.AddRange(lStringOp.ToArray());
                ShowValue(boProp.TypeDef);
            }
            else if (boProp.TypeDef.BaseType == BOBaseTypeEnum.Enum)
            {
                ForceEqualOperator(true);
                ShowEnum(boProp.TypeDef);
            }
            else if (boProp.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
            {
                ForceEqualOperator(false);
                ShowBoolean();
            }
            else
            {
                stripCbOperator.Items.AddRange(lValueOp.ToArray());
                ShowValue(stripPropPick.SelectedProperty.TypeDef);
            }
        }

        /// <summary>
        /// Equal is selected before Within is added, so Equal stays the default and
        /// SelectedIndexChanged fires for it. For an enum with allowWithin true, the combo ends as
        /// [Equal, Within] with index 0 selected.
        /// </summary>
        private void ForceEqualOperator(bool allowWithin)
        {
            stripCbOperator.Items.Clear();
            stripCbOperator.Items.Add(new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Equal,
                _T("m_operator_Equal")));

            stripCbOperator.SelectedIndex = 0;

            if (allowWithin)
                stripCbOperator.Items.Add(new ComboBoxElement<AtomicOperatorEnum>(AtomicOperatorEnum.Within,
                    _T("m_operator_WithinList")));
        }

        /// <summary>
        /// Works on lastInserted, either a new placeholder or a condition reopened by double-click.
        /// If GetAtomicFilterNode fails it has already shown a message, and the toolstrip stays
        /// open so the value can be corrected.
        /// </summary>
        private void stripBtnValidate_Click(object sender, EventArgs e)
        {
            TreeNode cr = lastInserted;
            TreeNode crParent = cr.Parent;

            cr.ImageKey = cr.SelectedImageKey = "prop";
            BOAtomicFilterNode filterNode = GetAtomicFilterNode();

            if (filterNode == null)
                return;

            treeFilter.Enabled = true;
            stripAtomicOp.Visible = false;
           
            // When an existing condition is edited, its old tag is removed from the parent group
            // first, so the group does not keep both the old and the new condition.
            if (cr.Tag != null && crParent != null)
            {
                BOBooleanFilterNode b = crParent.Tag as BOBooleanFilterNode;

                b.Remove(cr.Tag as BOFilterNode);
            }

            cr.Tag = filterNode;

            string valueStr;
            
            // Enum values are labelled with the same "m_{type}_{value}" pattern as ShowEnum. A
            // type named Color with values 1 and 3 gives "m_Color_1, m_Color_3" before lookup.
            // Other types show only the first value.
            if (filterNode.Property.TypeDef.IsEnum)
            {
                List<string> lEnumStr = new List<string>();

                foreach(object ob in filterNode.Values)
                {
                    lEnumStr.Add(_T(string.Format("m_{0}_{1}",
                        filterNode.Property.TypeDef.Name, ob)));
                }

                valueStr = string.Join(", ", lEnumStr.ToArray());
            }
            else
            {
                valueStr = string.Format("{0}", filterNode.Values[0]);
            }

            // The node caption is property label, operator label and value text, joined by spaces.
            cr.Text = string.Format("{0} {1} {2}", _T(string.Format("m_property_{0}", filterNode.Property.Name)),
                _T(string.Format("m_operator_{0}", filterNode.Operator)),
                valueStr);
            
            // A condition at the root has no parent group to join, so only its Tag is set.
            if(crParent != null)
            {
                // link logico tag albero
                BOBooleanFilterNode b = crParent.Tag as BOBooleanFilterNode;

                b.Add(filterNode);

                SetBooleanIcon(crParent);
            }
        }

        /// <summary>
        /// Non-group nodes are left alone. This method never sets "warn"; only DeleteNode restores
        /// it when a group empties.
        /// </summary>
        private void SetBooleanIcon(TreeNode node)
        {
            BOBooleanFilterNode boolNode = node.Tag as BOBooleanFilterNode;

            if (boolNode == null)
                return;

            switch (boolNode.Operator)
            {
                case CombinationOperatorEnum.Or:
                    node.ImageKey = node.SelectedImageKey = "or";
                    break;
                case CombinationOperatorEnum.And:
                    node.ImageKey = node.SelectedImageKey = "and";
                    break;
                case CombinationOperatorEnum.Not:
                    node.ImageKey = node.SelectedImageKey = "not";
                    break;
            }
        }

        /// <summary>
        /// Builds a condition from the toolstrip. It returns null after showing a message when no
        /// operator is chosen or the value is missing or invalid.
        /// </summary>
        private BOAtomicFilterNode GetAtomicFilterNode()
        {
            BOPropertyDef bProperty = stripPropPick.SelectedProperty;
            
            ComboBoxElement<AtomicOperatorEnum> selectedItem = stripCbOperator.SelectedItem as ComboBoxElement<AtomicOperatorEnum>;

            // operatore mancante
            if (selectedItem == null)
            {
                GETMessageBox.Show(_T("m_ATF_NoOperatorSelected"));
                return null;
            }

            AtomicOperatorEnum oper = selectedItem.Value;
            List<object> lValues = new List<object>();

            // For Within, every value ticked in stripEnum is collected. Otherwise one value comes
            // from stripCbEnum. BOEnumDefData items are unwrapped to their Value in both cases.
            if (bProperty.TypeDef.BaseType == BOBaseTypeEnum.Boolean ||
                bProperty.TypeDef.BaseType == BOBaseTypeEnum.Enum)
            {
                if (oper == AtomicOperatorEnum.Within)
                {
                    foreach (object ob in stripEnum.SelectedValues)
                    {
                        if (ob is BOEnumDefData)
                            lValues.Add((ob as BOEnumDefData).Value);
                        else
                            lValues.Add(ob);
                    }
                }
                else
                {
                    // The interface is used because stripCbEnum holds ComboBoxElement<int> for
                    // enums and ComboBoxElement<bool> for booleans.
                    IComboBoxElement selectedValue = stripCbEnum.SelectedItem as IComboBoxElement;
                    if (selectedValue == null)
                    {
                        GETMessageBox.Show(_T("m_ATF_ValueOutOfRange"));
                        return null;
                    }
                    object ob = selectedValue.Value;
                    if (ob is BOEnumDefData)
                        lValues.Add((ob as BOEnumDefData).Value);
                    else
                        lValues.Add(ob);
                }
            }
            else if (bProperty.TypeDef.BaseType == BOBaseTypeEnum.String)
            {
                // String text is taken as typed, and an empty string is accepted here.
                lValues.Add(stripTxtValue.Text);
            }
            else
            {
                try
                {
                    // Convert.ChangeType parses with the current culture. For an Int32 property,
                    // "12" gives 12, "abc" throws FormatException and "99999999999" throws
                    // OverflowException, and both exceptions show the same message.
                    lValues.Add(Convert.ChangeType(stripTxtValue.Text, bProperty.TypeDef.BaseCsType));
                }
                catch (FormatException)
                {
                    GETMessageBox.Show(_T("m_ATF_ValueOutOfRange"));
                    return null;
                }
                catch (OverflowException)
                {
                    GETMessageBox.Show(_T("m_ATF_ValueOutOfRange"));
                    return null;
                }
            }

            object[] actValues = lValues.ToArray();

            BOAtomicFilterNode filterNode = null;

            try
            {
                // An ArgumentException from the node's constructor is reported with the same
                // out-of-range message as a parse failure.
                filterNode = new BOAtomicFilterNode(bProperty, oper, actValues);
            }
            catch (ArgumentException)
            {
                GETMessageBox.Show(_T("m_ATF_ValueOutOfRange"));
                return null;
            }

            return filterNode;
        }

        /// <summary>
        /// Shows the text box for free input. Numeric types get right alignment and a range
        /// tooltip, with "&lt;-" or "-&gt;" for a missing bound: MinVal 0 and no MaxVal gives "0 to
        /// -&gt;". The existing text is not cleared.
        /// </summary>
        private void ShowValue(BOTypeDef valueType)
        {
            EnableControl(ControlToEnable.TextField);
            stripCbEnum.Items.Clear();

            if (valueType.IsNumeric)
            {
                string minStr = "<-";
                string maxStr = "->";

                if (valueType.MaxVal != null) 
                    maxStr = string.Format("{0}", valueType.MaxVal);

                if (valueType.MinVal != null)
                    minStr = string.Format("{0}", valueType.MinVal);

                stripTxtValue.ToolTipText = string.Format("{0} to {1}", minStr, maxStr);
                stripTxtValue.TextBoxTextAlign = HorizontalAlignment.Right;
            }
            else
            {
                stripTxtValue.TextBoxTextAlign = HorizontalAlignment.Left;
                stripTxtValue.ToolTipText = string.Empty;
            }
        }

        /// <summary>
        /// Each enumeration value becomes an int-valued item, labelled with the same key pattern
        /// that validate uses for the node caption.
        /// </summary>
        private void ShowEnum(BOTypeDef td)
        {
            EnableControl(ControlToEnable.ComboBox);

            stripTxtValue.Text = string.Empty;
            stripCbEnum.Items.Clear();

            foreach (BOEnumDefData bo in td.Enumeration.Values)
            {
                ComboBoxElement<int> enumElement = new ComboBoxElement<int>(bo.Value,
                    _T(string.Format("m_{0}_{1}", td.Name, bo.Value)));

                stripCbEnum.Items.Add(enumElement);
            }
        }

        /// <summary>
        /// The Boolean choices carry true and false as their values, which GetAtomicFilterNode
        /// passes on unchanged.
        /// </summary>
        private void ShowBoolean()
        {
            EnableControl(ControlToEnable.ComboBox);

            stripCbEnum.Items.Clear();
            ComboBoxElement<bool> b = new ComboBoxElement<bool>(true, _T("m_Yes"));
            stripCbEnum.Items.Add(b);

            b = new ComboBoxElement<bool>(false, _T("m_No"));
            stripCbEnum.Items.Add(b);
        }

        /// <summary>
        /// Confirmation is asked only when the node has children. A leaf is deleted at once.
        /// </summary>
        private void ctxtDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = treeFilter.SelectedNode;
            if (node == null)
                return;

            if (node.Nodes.Count > 0)
            {
                if(GETMessageBox.Show("Do you want to remove this node and all its children?",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    DeleteNode(node);
                }
            }
            else
            {
                DeleteNode(node);
            }

        }

        /// <summary>
        /// Removing the node also removes its whole subtree, and its tag is taken out of the parent
        /// group. Selection and lastInserted move to the parent. After the root is deleted both are
        /// null, so the next AppendNode creates a new root. A parent left with no children goes
        /// back to "warn".
        /// </summary>
        private void DeleteNode(TreeNode toDelete)
        {
            // link tag albero
            TreeNode par = toDelete.Parent;
            BOFilterNode toDeleteTag = toDelete.Tag as BOFilterNode;

            toDelete.Remove();
            treeFilter.SelectedNode = par;
            lastInserted = par;

            if(par != null)
            {
                (par.Tag as BOBooleanFilterNode).Remove(toDeleteTag);
            }

            if(par != null && par.Nodes.Count == 0)
            {
                par.ImageKey = par.SelectedImageKey = "warn";
            }
        }

        /// <summary>
        /// Reopens a validated condition for editing. Because lastInserted is set to it, validate
        /// replaces its Tag instead of adding a new node.
        /// </summary>
        private void treeFilter_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;

            BOAtomicFilterNode atomic = node.Tag as BOAtomicFilterNode;

            if(atomic != null)
            {
                lastInserted = node;
                treeFilter.Enabled = false;
                stripAtomicOp.Visible = true;
                stripPropPick.SelectedProperty = atomic.Property;
            }
        }

        /// <summary>
        /// For a TreeView, e.Item is the dragged TreeNode. DragOver and DragDrop read it back
        /// through GetData(typeof(TreeNode)).
        /// </summary>
        private void treeFilter_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Drop coordinates arrive in screen space and are converted before the hit test. The node
        /// is detached from its old parent group first and that group's icon refreshed, and only
        /// then is it attached under the target.
        /// </summary>
        private void treeFilter_DragDrop(object sender, DragEventArgs e)
        {
            Point destination = treeFilter.PointToClient(new Point(e.X, e.Y));
            TreeNode hoverNode = treeFilter.GetNodeAt(destination);

            if(hoverNode == null)
                return;

            TreeNode droppedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            TreeNode oldParentDropped = UnlinkNode(droppedNode);
            SetBooleanIcon(oldParentDropped);
            RelinkNode(droppedNode, hoverNode);
        }

        /// <summary>
        /// The tag goes into the target group before the TreeNode is reattached. A placeholder with
        /// a null Tag moves only visually.
        /// </summary>
        private void RelinkNode(TreeNode droppedNode, TreeNode hoverNode)
        {
            BOFilterNode tagDropped = droppedNode.Tag as BOFilterNode;

            BOBooleanFilterNode hoverTag = hoverNode.Tag as BOBooleanFilterNode;
            if (hoverTag != null && tagDropped != null)
            {
                hoverTag.Add(tagDropped);
            }

            hoverNode.Nodes.Add(droppedNode);
        }

        /// <summary>
        /// Returns the old parent, or null when the node is the root. The tag leaves the old group
        /// before the TreeNode leaves the old parent.
        /// </summary>
        private TreeNode UnlinkNode(TreeNode droppedNode)
        {
            TreeNode oldParentDropped = droppedNode.Parent;
            BOFilterNode tagDropped = droppedNode.Tag as BOFilterNode;

            if (oldParentDropped != null)
            {
                BOBooleanFilterNode oldTagParent = oldParentDropped.Tag as BOBooleanFilterNode;
                if (oldTagParent != null && tagDropped != null)
                {
                    oldTagParent.Remove(tagDropped);
                }
                oldParentDropped.Nodes.Remove(droppedNode);
            }

            return oldParentDropped;
        }

        /// <summary>
        /// Only TreeNode data can be moved, and only onto a group node outside its own branch (so
        /// the root group never moves), and not onto a NOT group that already has its operand. The
        /// hovered group is selected to show where the node will land.
        /// </summary>
        private void treeFilter_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                Point destination = treeFilter.PointToClient(new Point(e.X, e.Y));
                TreeNode dropping = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                TreeNode hoverNode = treeFilter.GetNodeAt(destination);

                // non può finire su se stesso né sotto di sé
                TreeNode ancestor = hoverNode;
                // Walks up from the hovered node. For an Or under a root And, hovering over one of
                // the Or's own children reaches the Or, so the drop is refused.
                while (ancestor != null && ancestor != dropping)
                    ancestor = ancestor.Parent;
                if (ancestor == dropping)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if (hoverNode != null)
                {
                    // non può metterlo tra le foglie
                    if (hoverNode.Tag is BOAtomicFilterNode
                        || (hoverNode.Tag is BOBooleanFilterNode
                            && (hoverNode.Tag as BOBooleanFilterNode).Operator == CombinationOperatorEnum.Not
                            && hoverNode.Nodes.Count > 0))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    else
                    {
                        // Selecting only on change avoids resetting the selection on every
                        // DragOver event.
                        if (treeFilter.SelectedNode != hoverNode)
                            treeFilter.SelectedNode = hoverNode;

                        e.Effect = DragDropEffects.Move;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Within switches to the multi-select. Otherwise Enum and Boolean properties use the combo
        /// and every other type uses the text box. For enum types, stripEnum is given the type so
        /// it can list that type's values.
        /// </summary>
        private void stripCbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxElement<AtomicOperatorEnum> element = stripCbOperator.SelectedItem as ComboBoxElement<AtomicOperatorEnum>;

            if (element.Value == AtomicOperatorEnum.Within)
            {
                EnableControl(ControlToEnable.MultiEnum);
            }
            else if (stripPropPick.SelectedProperty.TypeDef.IsEnum || stripPropPick.SelectedProperty.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
            {
                EnableControl(ControlToEnable.ComboBox);
            }
            else
            {
                EnableControl(ControlToEnable.TextField);
            }

            BOTypeDef type = stripPropPick.SelectedProperty.TypeDef;

            if (type.IsEnum)
            {
                stripEnum.Type = type;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // ctxtGeneral and ilIcons were created with this container, so disposing it releases
            // them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree fills the control with drag-drop and context-menu handlers wired. The atomic
        /// toolstrip is docked at the bottom and starts hidden until an atomic condition is added
        /// or reopened.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            treeFilter = new TreeView();
            ctxtGeneral = new ContextMenuStrip(components);
            mBooleanOperatorToolStripMenuItem = new ToolStripMenuItem();
            ctxtAddAnd = new ToolStripMenuItem();
            ctxtAddOr = new ToolStripMenuItem();
            ctxtAddNot = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            ctxtAddAtomic = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            ctxtDelete = new ToolStripMenuItem();
            ilIcons = new ImageList(components);
            stripAtomicOp = new ToolStrip();
            stripLabel = new ToolStripLabel();
            stripCbOperator = new ToolStripComboBox();
            stripCbEnum = new ToolStripComboBox();
            stripTxtValue = new ToolStripTextBox();
            stripBtnValidate = new ToolStripButton();
            stripBtnCancel = new ToolStripButton();
            ctxtGeneral.SuspendLayout();
            stripAtomicOp.SuspendLayout();
            SuspendLayout();
            // 
            // treeFilter
            // 
            treeFilter.AllowDrop = true;
            treeFilter.ContextMenuStrip = ctxtGeneral;
            treeFilter.Dock = DockStyle.Fill;
            treeFilter.FullRowSelect = true;
            treeFilter.ImageIndex = 0;
            treeFilter.ImageList = ilIcons;
            treeFilter.Indent = 25;
            treeFilter.ItemHeight = 20;
            treeFilter.LineColor = Color.FromArgb(157, 157, 161);
            treeFilter.Location = new Point(0, 0);
            treeFilter.Name = "treeFilter";
            treeFilter.SelectedImageIndex = 0;
            treeFilter.ShowRootLines = false;
            treeFilter.Size = new Size(572, 345);
            treeFilter.TabIndex = 1;
            treeFilter.ItemDrag += treeFilter_ItemDrag;
            treeFilter.NodeMouseClick += treeFilter_NodeMouseClick;
            treeFilter.NodeMouseDoubleClick += treeFilter_NodeMouseDoubleClick;
            treeFilter.DragDrop += treeFilter_DragDrop;
            treeFilter.DragOver += treeFilter_DragOver;
            // 
            // ctxtGeneral
            // 
            ctxtGeneral.Items.AddRange(new ToolStripItem[] {
                mBooleanOperatorToolStripMenuItem,
                toolStripSeparator1,
                ctxtAddAtomic,
                toolStripSeparator2,
                ctxtDelete});
            ctxtGeneral.Name = "ctxtGeneral";
            ctxtGeneral.RenderMode = ToolStripRenderMode.System;
            ctxtGeneral.Size = new Size(181, 104);
            // 
            // mBooleanOperatorToolStripMenuItem
            // 
            mBooleanOperatorToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                ctxtAddAnd,
                ctxtAddOr,
                ctxtAddNot});
            mBooleanOperatorToolStripMenuItem.Name = "mBooleanOperatorToolStripMenuItem";
            mBooleanOperatorToolStripMenuItem.Size = new Size(180, 22);
            mBooleanOperatorToolStripMenuItem.Text = "m_BooleanOperator";
            // 
            // ctxtAddAnd
            // 
            ctxtAddAnd.Name = "ctxtAddAnd";
            ctxtAddAnd.Size = new Size(112, 22);
            ctxtAddAnd.Text = "m_And";
            ctxtAddAnd.Click += ctxtAddAnd_Click;
            // 
            // ctxtAddOr
            // 
            ctxtAddOr.Name = "ctxtAddOr";
            ctxtAddOr.Size = new Size(112, 22);
            ctxtAddOr.Text = "m_Or";
            ctxtAddOr.Click += ctxtAddOr_Click;
            // 
            // ctxtAddNot
            // 
            ctxtAddNot.Name = "ctxtAddNot";
            ctxtAddNot.Size = new Size(112, 22);
            ctxtAddNot.Text = "m_Not";
            ctxtAddNot.Click += ctxtAddNot_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(177, 6);
            // 
            // ctxtAddAtomic
            // 
            ctxtAddAtomic.Name = "ctxtAddAtomic";
            ctxtAddAtomic.Size = new Size(180, 22);
            ctxtAddAtomic.Text = "m_AtomicOperator";
            ctxtAddAtomic.Click += ctxtAddAtomic_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(177, 6);
            // 
            // ctxtDelete
            // 
            ctxtDelete.Name = "ctxtDelete";
            ctxtDelete.Size = new Size(180, 22);
            ctxtDelete.Text = "m_Delete";
            ctxtDelete.Click += ctxtDelete_Click;
            // 
            // ilIcons
            // 
            ilIcons.ColorDepth = ColorDepth.Depth32Bit;
            ilIcons.ImageSize = new Size(16, 16);
            ilIcons.TransparentColor = Color.Transparent;
            // 
            // stripAtomicOp
            // 
            stripAtomicOp.Dock = DockStyle.Bottom;
            stripAtomicOp.GripStyle = ToolStripGripStyle.Hidden;
            stripAtomicOp.Items.AddRange(new ToolStripItem[] {
                stripLabel,
                stripCbOperator,
                stripCbEnum,
                stripTxtValue,
                stripBtnValidate,
                stripBtnCancel});
            stripAtomicOp.Location = new Point(0, 320);
            stripAtomicOp.Name = "stripAtomicOp";
            stripAtomicOp.Padding = new Padding(10, 0, 1, 0);
            stripAtomicOp.RenderMode = ToolStripRenderMode.System;
            stripAtomicOp.Size = new Size(572, 25);
            stripAtomicOp.TabIndex = 3;
            stripAtomicOp.Text = "m_AtomicOperator";
            stripAtomicOp.Visible = false;
            // 
            // stripLabel
            // 
            stripLabel.Name = "stripLabel";
            stripLabel.Size = new Size(49, 22);
            stripLabel.Text = "m_Filter";
            // 
            // stripCbOperator
            // 
            stripCbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            stripCbOperator.FlatStyle = FlatStyle.Standard;
            stripCbOperator.Name = "stripCbOperator";
            stripCbOperator.Size = new Size(75, 25);
            stripCbOperator.SelectedIndexChanged += stripCbOperator_SelectedIndexChanged;
            // 
            // stripCbEnum
            // 
            stripCbEnum.DropDownStyle = ComboBoxStyle.DropDownList;
            stripCbEnum.FlatStyle = FlatStyle.Standard;
            stripCbEnum.Name = "stripCbEnum";
            stripCbEnum.Size = new Size(120, 25);
            stripCbEnum.Visible = false;
            // 
            // stripTxtValue
            // 
            stripTxtValue.Name = "stripTxtValue";
            stripTxtValue.Size = new Size(120, 25);
            // 
            // stripBtnValidate
            // 
            stripBtnValidate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            stripBtnValidate.Image = GeneralResources.validate;
            stripBtnValidate.ImageTransparentColor = Color.Magenta;
            stripBtnValidate.Name = "stripBtnValidate";
            stripBtnValidate.Size = new Size(23, 22);
            stripBtnValidate.Text = "m_Validate";
            stripBtnValidate.Click += stripBtnValidate_Click;
            // 
            // stripBtnCancel
            // 
            stripBtnCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            stripBtnCancel.Image = GeneralResources.delete;
            stripBtnCancel.ImageTransparentColor = Color.Magenta;
            stripBtnCancel.Name = "stripBtnCancel";
            stripBtnCancel.Size = new Size(23, 22);
            stripBtnCancel.Text = "m_Cancel";
            stripBtnCancel.Click += stripBtnCancel_Click;
            // 
            // BOFilterTreeControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeFilter);
            Controls.Add(stripAtomicOp);
            Name = "BOFilterTreeControl";
            Size = new Size(572, 345);
            ctxtGeneral.ResumeLayout(false);
            stripAtomicOp.ResumeLayout(false);
            stripAtomicOp.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
