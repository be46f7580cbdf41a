using System;
using System.Collections.Generic;
using System.Text;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// One group of fields of a search form (a radio choice of the form when it has several),
    /// keyed by property name. Only the selected group of a UIFormFilter makes the search filter.
    /// </summary>
    public sealed class UIFormFilterGroup : Dictionary<string, UIFormFilterElement>
    {
        /// <summary>
        /// The group's label (a translation key), from the filter XML "label" attribute.
        /// </summary>
        public string Name { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// The form filter the group belongs to; set by UIFormFilter.Add.
        /// </summary>
        public UIFormFilter OwnerFilter { get; set; }

        /// <summary>
        /// Gives every field back its default values, or no value when it has none.
        /// </summary>
        public void Reset()
        {
            foreach (UIFormFilterElement element in Values)
            {
                if (element.DefaultCount > 0)
                {
                    element.SetValues(new List<object>(element.DefaultValues));
                }
                else
                {
                    element.SetValue(null);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("UIFormFilterGroup(");
            sb.Append("Name=");
            sb.Append(Name);
            sb.Append(" Selected=");
            sb.Append(IsSelected);
            sb.Append(" {");
            foreach (UIFormFilterElement element in Values)
            {
                sb.Append(element.ToString());
            }
            sb.Append("})");
            return sb.ToString();
        }
    }
}
