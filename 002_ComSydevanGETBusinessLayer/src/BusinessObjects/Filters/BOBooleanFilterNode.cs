using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;


namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters{

    public sealed class BOBooleanFilterNode : BOFilterNode
    {
        List<BOFilterNode> _terms;
        CombinationOperatorEnum _oper;

        /// <summary>
        /// This constructor leaves _terms null, so until Nodes is assigned, every member that reads
        /// _terms throws.
        /// </summary>
        public BOBooleanFilterNode()
        {
        }

        /// <summary>
        /// <remarks>Constructor for a BO filter node with no filters</remarks>
        /// </summary>
        /// <param name="op">The type of comparison</param>
        public BOBooleanFilterNode(CombinationOperatorEnum op)
        {
            _terms = new List<BOFilterNode>();
            _oper = op;
        }
        /// <summary>
        /// <remarks>This constructor is here for convenience to create a NOT filter node. See <see cref="BOBooleanFilterNode(BOFilterNode, BOFilterNode, CombinationOperatorEnum)"/></remarks>
        /// </summary>
        /// <param name="node"></param>
        public BOBooleanFilterNode(BOFilterNode node)
        {
            _terms = new List<BOFilterNode>();
            _terms.Add(node);
            _oper = CombinationOperatorEnum.Not;
        }
        /// <summary>
        /// <remarks>This constructor is here for convenience to create a AND or OR filter node with only two children. See <see cref="BOBooleanFilterNode(BOFilterNode[], CombinationOperatorEnum)"/></remarks>
        /// </summary>
        /// <param name="left">The left subnode</param>
        /// <param name="right">The right subnode</param>
        /// <param name="oper">The type of comparison</param>
        public BOBooleanFilterNode(BOFilterNode left, BOFilterNode right, CombinationOperatorEnum oper)
        {
            if (oper == CombinationOperatorEnum.Not)
            {
                throw new ArgumentException("Invalid operator for this construction");
            }

            _terms = new List<BOFilterNode>();
            _terms.Add(left);
            _terms.Add(right);
            _oper = oper;
        }
        /// <summary>
        /// Generic constructor for a BO filter node.
        /// </summary>
        /// <param name="nodes">The list of subnodes</param>
        /// <param name="oper">The type of combination</param>
        public BOBooleanFilterNode(BOFilterNode[] nodes, CombinationOperatorEnum oper)
        {
            // A NOT node given several nodes is rejected here, but an empty array is accepted, and
            // later Match on it throws.
            if (oper == CombinationOperatorEnum.Not && nodes.Length > 1)
            {
                throw new ArgumentException("Invalid operator for this construction");
            }

            _oper = oper;

            // The array is copied, so later changes to the caller's array do not affect this node.
            _terms = new List<BOFilterNode>(nodes);
        }

        public CombinationOperatorEnum Operator
        {
            get
            {
                return _oper;
            }
            set
            {
                _oper = value;
            }
        }


        public BOFilterNode[] Nodes
        {
            get
            {
                return _terms.ToArray();
            }
            set
            {
                // The setter copies the array and does no NOT arity check, so a NOT node can end
                // up with several terms and Match then uses only the first.
                _terms = new List<BOFilterNode>(value);
            }
        }


        /// <summary>
        /// The names of properties involved in atomic references in this filter node, and its subnodes
        /// </summary>
        public IEnumerable<string> PropertyNamesInvolved
        {
            get
            {
                List<string> propList = new List<string>();
                string propName;
                foreach (BOFilterNode node in _terms)
                {
                    // In case it is an atomic filter node
                    if (node is BOAtomicFilterNode)
                    {
                        propName = (node as BOAtomicFilterNode).Property.Name;
                        // Names are deduplicated by linear Contains, so the result keeps
                        // first-seen order across the whole subtree.
                        if (!propList.Contains(propName))
                        {
                            propList.Add(propName);
                        }

                    }
                    else
                    {
                        // In case it is a sub filter node
                        foreach (string str in (node as BOBooleanFilterNode).PropertyNamesInvolved)
                        {
                            if (!propList.Contains(str))
                            {
                                propList.Add(str);
                            }
                        }
                    }
                }

                return propList;
            }
        }

        /// <summary>
        /// The definitions of properties involved in atomic references in this filter node, and its subnodes
        /// </summary>
        public override IEnumerable<BOPropertyDef> PropertiesInvolved
        {
            get
            {
                List<BOPropertyDef> propList = new List<BOPropertyDef>();
                foreach (BOFilterNode node in _terms)
                {
                    // In case it is an atomic filter node
                    if (node is BOAtomicFilterNode)
                    {
                        // The duplicate check uses BOPropertyDef equality as that type defines it,
                        // which is reference equality unless Equals is overridden.
                        if (!propList.Contains((node as BOAtomicFilterNode).Property))
                        {
                            propList.Add((node as BOAtomicFilterNode).Property);
                        }
                    }
                    else
                    {
                        // In case it is a sub filter node
                        foreach (BOPropertyDef def in (node as BOBooleanFilterNode).PropertiesInvolved)
                        {
                            if (!propList.Contains(def))
                            {
                                propList.Add(def);
                            }
                        }
                    }
                }

                return propList;
            }
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder();

            // The output has the form "(Operator#term/term...)", which is exactly what TryParse
            // reads back.
            output.Append("(");
            output.Append(Operator);
            output.Append("#");
            List<string> terms = new List<string>();
            // Nodes returns a fresh array copy on each access, so the loop never sees concurrent
            // changes to _terms.
            foreach (BOFilterNode node in Nodes)
            {
                terms.Add(node.ToString());
            }
            output.Append(string.Join("/", terms.ToArray()));
            terms.Clear();
            terms = null;
            output.Append(")");
            return output.ToString();
        }

        /// <summary>
        /// Used to represent the filter node in the user interface.
        /// Property names and property operator labels will be displayed using the translator
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public override string ToString(ITranslator trans)
        {
            // The translation key has the form m_operator_And_short, and so on, built from the
            // enum name. The padding spaces keep terms apart in the joined text.
            string oper = " " + trans._T(string.Format("m_operator_{0}_short", Operator)) + " ";  // space added before and after operator string
            List<string> terms = new List<string>();

            foreach (BOFilterNode node in Nodes)
            {
                terms.Add(node.ToString(trans));
            }

            // Add parentheses to expression
            return string.Format("( {0} )", string.Join(oper, terms.ToArray()));
        }

        public override bool Match(BO obj)
        {
            bool result;

            switch (Operator)
            {
                case CombinationOperatorEnum.Not:
                    // A NOT node evaluates only its first term, and an empty NOT node throws
                    // IndexOutOfRangeException.
                    result = !Nodes[0].Match(obj);
                    break;

                // Every term is evaluated without short-circuit, so all child Match calls run. An
                // empty AND yields true and an empty OR yields false.
                case CombinationOperatorEnum.And:
                    result = true;
                    foreach (BOFilterNode node in Nodes)
                    {
                        result &= node.Match(obj);
                    }
                    break;

                case CombinationOperatorEnum.Or:
                    result = false;
                    foreach (BOFilterNode node in Nodes)
                    {
                        result |= node.Match(obj);
                    }
                    break;

                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Makes a new instance of this filter node, with copies of the filter nodes inside
        /// </summary>
        /// <returns></returns>
        public override BOFilterNode CreateCopy()
        {
            // A NOT copy still works because Add refuses only once one term is already present.
            BOBooleanFilterNode node = new BOBooleanFilterNode(this.Operator);
            BOFilterNode subnode;

            foreach (BOFilterNode n in this.Nodes)
            {
                subnode = n.CreateCopy();
                node.Add(subnode);
            }

            return node;
        }


        /// <summary>
        /// Tries to parse a string containing a boolean filter node expression, into a <see cref="BOBooleanFilterNode"/> instance.
        /// </summary>
        /// <param name="expr">The textual representation of the filter node</param>
        /// <param name="atomicSeps">Atomic filter separators</param>
        /// <param name="node">The resulting node (if no error), null otherwise</param>
        /// <returns>False in case of error (the exception is not managed), true otherwise</returns>
        public static bool TryParse(BODef def, string expr, char[] atomicSeps, out BOBooleanFilterNode node)
        {
            // Assumes expr is wrapped in one outer pair of parentheses, as ToString writes it; the
            // first and last characters are dropped without being checked, and expr must be at
            // least two characters long.
            expr = expr.Substring(1, expr.Length - 2); // cut parentheses for easier parsing

            int iStart = expr.IndexOf('#');
            if (iStart == -1)
            {
                node = null;
                return false;
            }
            string oper = expr.Substring(0, iStart).Trim();
            string filterNodes = expr.Substring(iStart + 1);

            // This initial value is never used; Enum.Parse either assigns op or throws, and the
            // catch returns.
            CombinationOperatorEnum op = CombinationOperatorEnum.Not;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text. It throws
                // ArgumentException for unknown names and for an empty name, and both cases return
                // false.
                op = (CombinationOperatorEnum)Enum.Parse(typeof(CombinationOperatorEnum), oper);
            }
            catch (ArgumentException)
            {
                node = null;
                return false;
            }

            BOBooleanFilterNode temp = new BOBooleanFilterNode(op);

            // The '/' separator is also the one ToString writes between terms, so any '/' inside a
            // nested group is split here too and must be rejoined below. Empty entries are
            // dropped, so "(And#)" parses to a node with no terms.
            string[] nodesStr = filterNodes.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> nodesStrFinal = new List<string>(nodesStr.Length);
            // some node strings may have been splitted incorrectly because of sub filter nodes. Try to do the job again
            for (int i = 0; i < nodesStr.Length; i++)
            {
                // A piece starting with "(" opens a nested group, and pieces are glued back with
                // '/' until its parentheses balance. For example, "a/(Or#b/c)/d" splits into a, (Or#b,
                // c), d and is rejoined into a, (Or#b/c), d.
                if (nodesStr[i].StartsWith("("))
                {
                    string temp2 = nodesStr[i];
                    // Stops once every opened parenthesis is closed, so deeper nesting such as
                    // "(And#(Or#a/b)/c)" is rejoined as one group.
                    while (ParenDepth(temp2) > 0 && i + 1 < nodesStr.Length)
                    {
                        i++;
                        temp2 += "/" + nodesStr[i];
                    }
                    nodesStrFinal.Add(temp2);
                }
                else
                {
                    nodesStrFinal.Add(nodesStr[i]);
                }
            }
            nodesStr = nodesStrFinal.ToArray();

            foreach (string str in nodesStr)
            {
                BOFilterNode subNode = null;
                // Only text both opening and closing with parentheses is parsed as a nested
                // boolean node; anything else goes to the atomic parser with the given separators.
                if (str.StartsWith("(") && str.EndsWith(")"))
                {
                    BOBooleanFilterNode tempSubNode = null;
                    bool res = TryParse(def, str, atomicSeps, out tempSubNode);

                    if (res)
                    {
                        subNode = tempSubNode;
                    }
                }
                else
                {
                    BOAtomicFilterNode tempSubNode = null;
                    bool res = BOAtomicFilterNode.TryParse(def, str, atomicSeps, out tempSubNode);
                    if (res)
                    {
                        subNode = tempSubNode;
                    }
                }

                // One bad term fails the whole parse and yields null, so a partly parsed tree is
                // never returned.
                if (subNode == null)  // The node is not valid
                {
                    node = null;
                    return false;
                }

                temp.Add(subNode);
            }

            node = temp;

            return true;
        }


        private static int ParenDepth(string s)
        {
            int depth = 0;
            foreach (char c in s)
            {
                if (c == '(') depth++;
                else if (c == ')') depth--;
            }
            return depth;
        }

        /// <summary>
        /// Adds a subnode to the filter node
        /// </summary>
        /// <param name="subnode">The subnode to add</param>
        /// <returns>False if you try to add a second subnode to a NOT filter node</returns>
        public bool Add(BOFilterNode subnode)
        {
            // Only NOT limits the count. AND and OR accept any number of terms, including
            // duplicates.
            if (_oper == CombinationOperatorEnum.Not && _terms.Count == 1)
            {
                return false;
            }

            _terms.Add(subnode);
            return true;
        }

        /// <summary>
        /// Removes a subnode from the filter node
        /// </summary>
        /// <param name="subnode">The subnode to remove</param>
        /// <returns>False if the node is not in the filter node</returns>
        public bool Remove(BOFilterNode subnode)
        {
            if (!_terms.Contains(subnode))
            {
                return false;
            }

            // Only the first equal occurrence is removed.
            _terms.Remove(subnode);
            return true;
        }


        public static BOBooleanFilterNode FromXml(BODef objectType, XmlReader reader)
        {
            // This reads the operator before the reader moves off the start element; a missing
            // attribute makes Enum.Parse throw ArgumentNullException.
            CombinationOperatorEnum oper = 
                (CombinationOperatorEnum)Enum.Parse(typeof(CombinationOperatorEnum), reader.GetAttribute("operator"));

            if(reader.IsEmptyElement)
            {
                throw new XmlException("Expecting subnodes");
            }
            // Steps into the element content and skips whitespace, such as the "\r\n" written by
            // WriteXml, so the loop starts on a child element.
            reader.Read(); reader.MoveToContent();

            List<BOFilterNode> temp = new List<BOFilterNode>();
            
            // Each BOFilterNode.FromXml call must consume its whole child element and leave the
            // reader on the next content node, or this loop never ends.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                temp.Add(BOFilterNode.FromXml(objectType, reader));
            }

            reader.ReadEndElement(); reader.MoveToContent();

            // The generic constructor re-checks NOT arity, so a stored NOT element with two
            // children throws here.
            return new BOBooleanFilterNode(temp.ToArray(), oper);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Logical");
            writer.WriteAttributeString("operator", Operator.ToString());
            // The literal line breaks are paired with the whitespace skipping in FromXml.
            writer.WriteWhitespace("\r\n");

            foreach (BOFilterNode node in _terms)
            {
                node.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n");
        }
    }
}
