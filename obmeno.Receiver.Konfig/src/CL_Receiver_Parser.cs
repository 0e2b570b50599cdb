/*
 * Routes one received receiver line to the vendor parser chosen by its prefix and returns the
 * resulting receiver data.
 */
using System;
using System.Xml.Serialization;



namespace obmeno.Receiver.Konfig
{
    static class CL_Receiver_Parser
    {
        internal static CL_Receiver_Data.Receiver_Data Parser(string _str, CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            if (_str.StartsWith("$PASHR"))
            {
                return CL_Receiver_Praser_Spectra.Praser(_str, _Receiver_Daten);
            }
            else if (_str.StartsWith("$R"))
            {
                return CL_Receiver_Praser_Septentrio.Praser(_str, _Receiver_Daten);
            }

            // Any other prefix, including an empty line, returns the passed data object unchanged.
            return _Receiver_Daten;
        }
    }
}
