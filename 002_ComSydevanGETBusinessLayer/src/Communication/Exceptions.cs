using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>
    /// Any exception of type DataQueryException pertains to some
    /// error which was generated while attempting data
    /// filtering or data execution using the Data specification
    /// based interfaces. Typical reasons for such exceptions
    /// is that the passed data specification is invalid:
    ///  - syntax errors
    ///  - type mismatches between comparison operants
    ///  - wrong parameter count
    ///  - multiple query definitions with the same name
    ///  - unknown property referenced
    ///  - custom filters/processing failures
    /// Another way of getting a DataQueryException is the incapability
    /// to resolve additional identifiers needed by the query. Those
    /// are typically issues which do not represent errors of the
    /// involved software components, but have to be considered
    /// as valid processing results.
    /// No assumption is made on some general exception type
    /// any service application may return since it is dependent
    /// on the service application's process model and used
    /// technology:
    ///  - opening the database is refused because of an
    ///    invalid connection string or lack of credentials
    ///  - an application does not participate in a transaction
    ///  - the disk is full, and writing is not possible
    /// All such problems typically cause the application to trow
    /// exception types which are more specific to the application
    /// internals and not to the processing involved with
    /// the consisting Data and Message objects caused.
    /// WEF specific issues such as problems with the WEF
    /// database framework or serialization have to be
    /// handled using their corresponding exception types.
    /// Those problem types MUST NOT be wrapped into
    /// any DataQueryException exception.
    /// Since the implementations behind the WP4 interface
    /// declarations are expected be more or less type unaware
    /// those implementations MUST generate at least one
    /// base-typed exception of type DataQueryException which
    /// can be used to identify invalid specifications or
    /// processing issues. Thus a service consumer can rely on
    /// the fact of receiving at least one exception of this
    /// type which is enough to determine not to retry calling
    /// the operation in the next time, but to keep open the
    /// fact of another more sophisticated problem, especially
    /// if the specification is invalid.
    /// The DataQueryException implements a simple error
    /// code scheme, which might be extended later.
    /// </summary>
    [Serializable]
    public class DataQueryException : Exception
    {
        public DataQueryException() {}
        /// <summary>
        /// ErrorCode is stored in Data and the message is the code's name.
        /// </summary>
        public DataQueryException ( DataQueryErrorCode code , string expression ) : base(code.ToString()) { ErrorCode = code; }
        public DataQueryException ( DataQueryErrorCode code, string expression, string message ) : base(message) 
        { ErrorCode = code; Expression = expression; }
        /// <summary>
        /// Values live in the Data dictionary rather than in fields, so base Exception
        /// serialization carries them across process boundaries. Returns null when no constructor
        /// stored an expression.
        /// </summary>
        public string Expression { get { if ( Data.Contains("__DXEXPR") ) return (string)Data["__DXEXPR"]; return null; } 
            // Data.Add throws on a duplicate key, so this setter may run only once per instance,
            // as each constructor does.
            private set { Data.Add("__DXEXPR", value ); } }
        /// <summary>
        /// Reads as None when no code was stored, as after the parameterless constructor.
        /// </summary>
        public DataQueryErrorCode ErrorCode { get { if ( Data.Contains("__DXCODE") ) return (DataQueryErrorCode) Data["__DXCODE"];  
                return DataQueryErrorCode.None; } private set { Data.Add("__DXCODE", value ); } }
        public DataQueryException (SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Nothing extra to write, because both values already travel inside the base Data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info,StreamingContext context) { base.GetObjectData(info, context); }
    }

    /// <summary>
    /// Any exceptions of type DataLayerException pertain to
    /// any error of the underlying infrastructure layer of
    /// a provider implementation.
    /// </summary>
    [Serializable]
    public class DataLayerException : Exception
    {
        /// <summary>
        /// Every constructor stores a code exactly once; a second Data.Add of the same key would
        /// throw.
        /// </summary>
        public DataLayerException() { ErrorCode = DataLayerErrorCode.Unknown; }
        public DataLayerException(string message) : base(message) { ErrorCode = DataLayerErrorCode.Unknown; }
        public DataLayerException(DataLayerErrorCode code, string message) : base(message) { ErrorCode = code; }
        public DataLayerException(string message, Exception inner) : base(message, inner) { ErrorCode = DataLayerErrorCode.Unknown; }
        /// <summary>
        /// inner must not be null, since its Message is read before the base constructor runs.
        /// </summary>
        public DataLayerException(Exception inner) : base(inner.Message, inner) { ErrorCode = DataLayerErrorCode.Unknown; }
        /// <summary>
        /// Falls back to Unknown if the key is absent, for example after deserializing data that
        /// lacks it.
        /// </summary>
        public DataLayerErrorCode ErrorCode { get { if ( Data.Contains("DataLayerException.DXCODE") ) 
                return (DataLayerErrorCode) Data["DataLayerException.DXCODE"]; return DataLayerErrorCode.Unknown; } 
                private set { Data.Add("DataLayerException.DXCODE", value ); } }
        /// <summary>
        /// Restoring Data here also restores ErrorCode.
        /// </summary>
        public DataLayerException (SerializationInfo info, StreamingContext context) : base(info, context)  { }
        public override void GetObjectData(SerializationInfo info, StreamingContext context) { base.GetObjectData(info, context); }
    }
}
