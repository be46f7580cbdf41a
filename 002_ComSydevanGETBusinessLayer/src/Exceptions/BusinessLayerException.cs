using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{
    /// <summary>
    /// Raised by the business layer when a business object or its definition is used in a way its
    /// meta-data does not allow.
    /// </summary>
    [Serializable]
    public class BusinessLayerException : Exception
    {
        public BusinessLayerException(string message) : base(message) { }
        public BusinessLayerException(string message, Exception inner) : base(message, inner) { }
        protected BusinessLayerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Raised when a name is not found in the business dictionary.
    /// </summary>
    [Serializable]
    public class BODictionaryException : BusinessLayerException
    {
        public BODictionaryException(string message) : base(message) { }
        protected BODictionaryException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Raised when the properties of a business object are read before it was initialized.
    /// </summary>
    [Serializable]
    public class EntityNotInitializedException : BusinessLayerException
    {
        public EntityNotInitializedException(int id)
            : base(string.Format("Business object #{0} is not initialized", id)) { }
        protected EntityNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Raised when a property of a business object is read but no value was loaded for it.
    /// </summary>
    [Serializable]
    public class PropertyNotLoadedException : BusinessLayerException
    {
        public PropertyNotLoadedException(int id, string propName)
            : base(string.Format("Property '{0}' is not loaded for business object #{1}", propName, id)) { }
        protected PropertyNotLoadedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
