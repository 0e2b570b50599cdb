/*
 * Parses one comma-separated Spectra line into _Data. Each call first marks the manufacturer as
 * Spectra, then sends the fields to PraserReceiverTyp while the model is Unkown, or to the SP80
 * parser for SP_80; other models return unchanged.
 */
using System;

namespace obmeno.Receiver.Konfig
{
    static class CL_Receiver_Praser_Spectra
    {
        /// ####################################################################################################################
        /// <summary>
        /// Abfragen des Spectra ueber NMEA
        /// </summary>
        /// <returns></returns>
        internal static CL_Receiver_Data.Receiver_Data Praser(string _str, CL_Receiver_Data.Receiver_Data _Data)
        {
            _Data.Hersteller = eReceiverHersteller.Spectra;

            string[] arr = _str.Split(',');

          

            switch (_Data.Receivertyp)
            {
                case eReceiverType.Unkown:
                    {
                        return PraserReceiverTyp(arr, _Data);
                    }

                case eReceiverType.PM_800:
                    {
                        return _Data;
                    }
                case eReceiverType.SP_60:
                    {
                        return _Data;
                    }
                case eReceiverType.SP_80:
                    {
                        return CL_Receiver_Parser_SP80.Praser(arr, _Data);
                    }
                default:
                    {
                        return _Data;
                    }
            }
        }

        internal static CL_Receiver_Data.Receiver_Data PraserReceiverTyp(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Requires at least nine fields with field 1 equal to RID. Example: for a nine-field
            // line with RID and SP80 in fields 1 and 2, the type becomes SP_80, FW_Version takes
            // field 3 and SN_Receiver field 8. Any other model name still fills both fields but
            // leaves Receivertyp as it was.
            if (_arr.Length > 8 && _arr[1] == "RID")
            {
                switch (_arr[2])
                {
                    case "SP80":
                        {
                            _Data.Receivertyp = eReceiverType.SP_80;
                            break;
                        }
                }

                _Data.FW_Version = _arr[3];
                _Data.SN_Receiver = _arr[8];
            }
            return _Data;
        }

    }
}
