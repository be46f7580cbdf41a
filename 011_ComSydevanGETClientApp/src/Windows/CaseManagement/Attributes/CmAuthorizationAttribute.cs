/*
 * Marks a field with the operations that grant access to it; when the user's role holds none of
 * them, the named property of the field's value is set to the given value, for example Enabled to
 * false.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CmAuthorizationAttribute : Attribute
    {
        private string[] _operations;
        private string _propertyName;
        private object _propertyValue;


        public CmAuthorizationAttribute(string[] operations, string propertyName, object propertyValue)
        {
            _operations = operations;
            _propertyName = propertyName;
            _propertyValue = propertyValue;
        }

        public string[] Operations
        {
            get { return _operations; }
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public object PropertyValue
        {
            get { return _propertyValue; }
        }
    }
}
