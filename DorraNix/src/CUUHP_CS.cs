using System;
using System.Reflection;

namespace DorraNix
{
    /// <summary>
    /// Switches on the useUnsafeHeaderParsing setting of System.Net at run time, so that WebRequest
    /// accepts the header lines of casters that don't follow HTTP to the letter.
    /// </summary>
    class CUUHP_CS
    {
        /// <summary>
        /// False, with the reason in message, where this framework has no such setting.
        /// </summary>
        public static bool UseUnsafeHeaderParsing(ref string message)
        {
            try
            {
                Type tEinstellungen = typeof(System.Net.Configuration.SettingsSection).Assembly.GetType("System.Net.Configuration.SettingsSectionInternal", true);
                object oAbschnitt = tEinstellungen.InvokeMember("Section", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[0]);
                tEinstellungen.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oAbschnitt, true);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
