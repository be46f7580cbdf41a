using System;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.ConfigurationLayer {
    /// <summary>
    /// Immutable pairing of a property definition with the comparison operator the form shows for
    /// it.
    /// </summary>
    public class TemplateRow {
        BOPropertyDef def;
        AtomicOperatorEnum oper;

        /// <summary>
        /// create a new template row from a definition and a rule.
        /// </summary>
        /// <param name="def"></param>
        /// <param name="oper"></param>
        /// <exception cref="System.ArgumentNullException">Thrown if the given property definition is null</exception>
        public TemplateRow(BOPropertyDef def, AtomicOperatorEnum oper) {
            // Only the definition is checked. The operator is an enum and any value, including
            // undefined numeric ones, is accepted.
            if (def == null)
                throw new ArgumentNullException("Definition cannot be null");

            // Both fields are set only here and have no setters, so a row never changes after
            // construction.
            this.def = def;
            this.oper = oper;
        }

        /// <summary>
        /// gets the property definition to use for the row
        /// </summary>
        public BOPropertyDef PropertyDef {
            get {
                return this.def;
            }
        }

        /// <summary>
        /// gets the operator enumeration for the row
        /// </summary>
        public AtomicOperatorEnum Operator {
            get {
                return this.oper;
            }
        }
    }
}
