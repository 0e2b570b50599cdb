using System;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Dekodiert die Antworten vom Receiver. Aus der Textantwort werden Informationen geparst und in dem Data-Objekt festgehalten.
    /// 
    /// Version: sbfTRX - 2.7.3b2
    /// 
    /// </summary>
    /// 
    static internal class CL_Receiver_Parser_Basis_V2
    {
        static internal CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    return Parser_Modus(_arr, _Data);
                default:
                    // hier wird die Rückgabe vom Receiver nicht interpretiert, einfach die Data Objekt unverändert 
                    //weitergeben.
                    return _Data;
            }

        }

        static internal CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[1])
            {
                case " Static":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;
                case " Rover":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;
            }

            return _Data;
        }


    }

}
