/*
 * Copies values between the Settings store and a SettingsData key map, in either direction.
 * Settings exposes typed generic accessors, so each value's runtime Type drives a reflected call
 * to SetValue<T> or TryGetValue<T>.
 */
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.ConfigurationLayer;
using System;
using System.Globalization;
using System.Reflection;

namespace Com.Sydevan.GET.ClientApp.Config
{
    public static class SettingsConverter
    {
        /// <summary>
        /// Converts from Settings to SettingsData
        /// </summary>
        /// <param name="settings">Settings object</param>
        /// <returns>SettingsData object</returns>
        public static SettingsData FromSettings(Settings settings)
        {
            SettingsData sd = new SettingsData();
            // Passing update as false clears sd first, giving a full copy.
            SettingsConverter.ApplySettings(ref sd, settings, false);
            return sd;
        }

        public static Settings FromSettingsData(SettingsData sd)
        {
            Settings settings = new Settings();
            settings.CreateEmptyDocument();
            SettingsConverter.ApplySettingsData(ref settings, sd);
            return settings;
        }

        public static void ApplySettingsData(ref Settings settings, SettingsData sd)
        {
            // The generic SetValue is closed over each entry's ValueType, so CastedValue is stored
            // under its own type.
            MethodInfo mi = typeof(Settings).GetMethod("SetValue");
            foreach (string k in sd.Keys)
            {
                SettingsEntry se = sd[k];

                object[] param = new object[] { k, se.CastedValue };
                mi.MakeGenericMethod(new Type[] { se.ValueType }).Invoke(settings, param);
            }
        }

        public static void ApplySettings(ref SettingsData sd, Settings settings, bool update)
        {
            if (!update)
                sd.Clear();

            MethodInfo mi = typeof(Settings).GetMethod("TryGetValue");

            Type tp;
            foreach (string p in settings.PropertyQualifiedNames)
            {
                if (settings.TryGetValueType(p, out tp))
                {
                    // LastIndexOf returns -1 when there is no dot, so the whole name is kept; for
                    // example, Int32 stays "Int32".
                    string typeName = tp.Name.Substring(tp.Name.LastIndexOf('.') + 1);
                    object val = null;
                    object[] param = new object[] { p, val };
                    MethodInfo met = mi.MakeGenericMethod(new Type[] { tp });
                    // Invoke copies the out argument back into param[1], which is where the value
                    // is read from below.
                    bool result = (bool)met.Invoke(settings, param);
                    if (result)
                    {
                        // When update is true, only keys already in sd are written and other keys
                        // from settings are skipped; values are stored as invariant-culture
                        // strings.
                        if (!update || (update && sd.HasKey(p)))
                            sd.Add(p, typeName, Convert.ToString(param[1], CultureInfo.InvariantCulture));
                    }
                }
            }
        }
    }
}
