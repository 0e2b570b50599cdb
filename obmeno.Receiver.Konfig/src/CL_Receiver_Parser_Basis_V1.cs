/*
 * Reads OBMENO Basis V1 replies that have already been split on commas. It sets Position_Mode from
 * the PVT mode reply and returns every other reply with the data unchanged.
 */
namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// OBMENO Basis V1 Parser.
    /// </summary>
    internal static class CL_Receiver_Parser_Basis_V1
    {
        /// <summary>
        /// Parser für OBMENO Basis V1.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    return Parser_Modus(_arr, _Data);

                default:
                    break;
            }

            return _Data;
        }
        
        /// <summary>
        /// Parser für Modus.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Fields keep the space that follows each comma. For "$R: gpm\r\n  PVTMode, Static, …"
            // _arr[1] is " Static", which selects Basis. Unmatched values leave Position_Mode as
            // it was.
            switch (_arr[1])
            {
                case " Static":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;

                case " Rover":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;

                default:
                    break;
            }
            return _Data;
        }
    }
}
