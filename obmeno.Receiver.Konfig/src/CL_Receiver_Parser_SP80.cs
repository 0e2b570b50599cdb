namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Dekodiert die Antworten vom Receiver. Aus der Textantwort werden Informationen geparst und in dem Data-Objekt festgehalten.
    /// </summary>
    /// 
    static internal class CL_Receiver_Parser_SP80
    {
        static internal CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // The parser is chosen by firmware version; replies from other versions are not
            // interpreted and the data passes unchanged.
            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_Receiver_Parser_SP80_V1.Praser(_arr, _Data);
                default:
                    // hier wird die Rückgabe vom Receiver nicht interpretiert, einfach die Data Objekt unverändert 
                    //weitergeben.
                    return _Data;
            }
          
        }



        
    }

}
