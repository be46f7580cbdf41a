using System;

namespace Com.Sydevan.GET.ConfigurationLayer {

    /// <summary>
    /// This class represents the arguments associated with the BeforeKeySet, AfterKeySet,
    /// and UpdatedKeySet events.  It is necessary to include the key being set and the 
    /// old/new values
    /// </summary>
    public sealed class SettingsEventArgs : EventArgs {

        /// <summary>
        /// These fields are public and writable, so a handler can overwrite them, and the read-only
        /// properties below then return the changed values.
        /// </summary>
        public string key;
        public object oldvalue;
        public object newvalue;

        /// <summary>
        /// create a new settings event args
        /// </summary>
        /// <param name="key">the key the event is relevant to</param>
        /// <param name="oldvalue">the value of the setting before the change</param>
        /// <param name="newvalue">the value of the setting after the change</param>
        public SettingsEventArgs(string key, object oldvalue, object newvalue) {
            this.key = key;
            this.oldvalue = oldvalue;
            this.newvalue = newvalue;
        }

        /// <summary>
        /// Returns the setting key that is associated with this event.
        /// </summary>
        public string Key {
            get {
                return key;
            }
        }

        /// <summary>
        /// Returns the old value of the setting before the update.
        /// </summary>
        public object OldValue {
            get {
                return oldvalue;
            }
        }

        /// <summary>
        /// Returns the new value of the setting after the update.
        /// </summary>
        public object NewValue {
            get {
                return newvalue;
            }
        }

        /// <summary>
        /// gets the value given the type
        /// </summary>
        /// <param name="t">The type to get the value from</param>
        /// <returns>The value of the setting specified in the key</returns>
        public object Invoke(Type t) {
            // get the method
            System.Reflection.PropertyInfo mi = t.GetProperty(Key, 
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty);

            // check we got a value back
            if (mi == null) {
                // Only public static properties named exactly as the key are found, and the name
                // match is case-sensitive. Instance properties and fields always lead to this
                // exception.
                throw new ArgumentException(String.Format("Property not found: {0}", key));
            }
            // A null target is passed because the property is static. Exceptions raised inside the
            // getter come back wrapped in TargetInvocationException.
            return mi.GetGetMethod().Invoke(null, null);

        }
    }
}
