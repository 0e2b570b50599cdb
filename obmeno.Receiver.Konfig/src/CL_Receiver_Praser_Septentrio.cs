/*
 * Parses Septentrio receiver replies into Receiver_Data. While Receivertyp is Unkown, Praser
 * identifies the model from the raw text through PraserReceiverTyp; once a type is set, it hands
 * the comma-split fields to that model's parser on later replies. PraserModem handles modem
 * replies separately, chosen by the eBefehl the caller passes. It returns the model parser's bool,
 * false where no model branch applies, and true for any other command.
 */
using System;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Alle Septentrion Receiver Parser.
    /// </summary>
    internal static class CL_Receiver_Praser_Septentrio
    {
        /// <summary>
        /// Wertet die Receiverantworte aus.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Praser(string _str, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Standard auf Septentio
            _Data.Hersteller = eReceiverHersteller.Septentrio;
            // Requests abfangen
            if (_str.StartsWith("$R? PASHQ,RID:"))
                return _Data;

            // NMEA Parseing
            string[] arr = _str.Split(',');

            // Hersteller is set before the RID check, so even a string skipped there marks the
            // data as Septentrio. The split keeps the leading space in each field.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.Unkown:
                    // Detection searches the whole string, not the fields. If no model name is
                    // found, Receivertyp stays Unkown and the next reply is routed here again.
                    return PraserReceiverTyp(_str, _Data);

                #region Basis_V1
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_Receiver_Parser_Basis_V1.Praser(arr, _Data);
                #endregion Basis_V1

                #region Basis_V2
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_Receiver_Parser_Basis_V2.Praser(arr, _Data);
                #endregion Basis_V2

                #region Receiverbox_V1
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_Receiver_Parser_Receiverbox_V1.Praser(arr, _Data);
                #endregion Receiverbox_V1

                #region Receiverbox_V2
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_Receiver_Parser_Receiverbox_V2.Praser(arr, _Data);
                #endregion Receiverbox_V2

                #region APS3GX
                case eReceiverType.MiraQLX_3G:
                    return CL_Receiver_Parser_APS3GX.Praser(arr, _Data);
                #endregion APS3GX

                #region APS3L
                case eReceiverType.APS_3L:
                    // APS_3L replies are not parsed; the data comes back with only Hersteller
                    // changed.
                    return _Data;
                #endregion APS_3L

                default:
                    break;
            }

            return _Data;
        }

        /// <summary>
        /// Wertet a. anhand des Modems den Receivertyp aus.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data PraserReceiverTyp(String cs, CL_Receiver_Data.Receiver_Data _Data)
        {
            // The marker "firmware version=" is 17 characters, so adding 18 starts one character
            // past the '='. The next five characters become FW_Version. Example: a marker at index
            // 10 puts '=' at 26 and start at 28, so FW_Version is characters 28 to 32. Fewer than
            // five characters after start make Substring throw ArgumentOutOfRangeException.
            if (cs.Contains("firmware version="))
            {
                var start = cs.IndexOf("firmware version=") + 18;
                var fwversion = cs.Substring(start, 5);
                _Data.FW_Version = fwversion;
            }

            // OBMENO Basis V1
            if (cs.Contains("AsteRx2eL_HDC"))
            {
                // The checks form an else-if chain, so only the first listed name found sets the
                // type. The string Contains used here is case-sensitive.
                _Data.Receivertyp = eReceiverType.OBMENO_Basis_V1;
            }
            // OBMENO Basis V2
            else if (cs.Contains("PolaRx5"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_Basis_V2;
            }
            // APS-3L
            else if (cs.Contains("AsteRx2eL_OEM"))
            {
                _Data.Receivertyp = eReceiverType.APS_3L;
            }
            // APS-3GX
            else if (cs.Contains("Altus APS3G"))
            {
                _Data.Receivertyp = eReceiverType.MiraQLX_3G;
            }
            // OBMENO ReceiverBox V1
            else if (cs.Contains("AsteRx2eH_PRO"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_ReceiverBox_V1;
            }
            // OBMENO ReceiverBox V2
            else if (cs.Contains("AsteRx-U"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_ReceiverBox_V2;
            }

            // If no name is found, Receivertyp keeps its previous value, though FW_Version may
            // still have been set above.
            return _Data;
        }

        /// <summary>
        /// Wertet die Funkmodemantworte aus.
        /// </summary>
        internal static bool PraserModem(string _str, ref CL_Receiver_Data.Receiver_Data _Data, eBefehl _eBefehl)
        {
            // _Data is passed by ref so the model parsers can replace the caller's value. Commands
            // other than the three handled below return true without reading _str.
            switch (_eBefehl)
            {
                #region Protokoll
                case eBefehl.Protokoll:
                    bool Protokoll = false;
                    // Models without a case, including both Basis types and ReceiverBox V2, leave
                    // Protokoll false.
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.Unkown:
                            break;
                            
                        case eReceiverType.MiraQLX_3G:
                            // Only the last character of _str reaches the protocol parser. For an
                            // empty _str, Substring(-1) throws ArgumentOutOfRangeException.
                            Protokoll = CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Protokoll(_str.Substring(_str.Length - 1), ref _Data);
                            break;

                        case eReceiverType.APS_3L:
                            break;

                        case eReceiverType.OBMENO_ReceiverBox_V1:
                            Protokoll = CL_Receiver_Parser_Receiverbox_V1.Parser_Funkmodem_Protokoll(_str.Substring(_str.Length - 1), ref _Data);
                            break;
                    }
                    return Protokoll;
                #endregion Protokoll

                #region Funkkanal
                case eBefehl.Funkkanal:
                    bool Funkkanal = false;
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.Unkown:
                            break;

                        case eReceiverType.MiraQLX_3G:
                            // Unlike the protocol branch, the channel and channel-list branches
                            // pass the full string on.
                            Funkkanal = CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Funkkanal(_str, ref _Data);
                            break;

                        case eReceiverType.APS_3L:
                            // Modem nicht vorhanden.
                            break;

                        case eReceiverType.OBMENO_ReceiverBox_V1:
                            Funkkanal = CL_Receiver_Parser_Receiverbox_V1.Parser_Funkmodem_Funkkanal(_str, ref _Data);
                            break;
                    }
                    return Funkkanal;
                #endregion Funkkanal

                #region Funkkanalliste
                case eBefehl.Funkkanalliste:
                    bool Funkkanalliste = false;
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.Unkown:
                            break;

                        case eReceiverType.MiraQLX_3G:
                            Funkkanalliste = CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Funkkanalliste(_str, ref _Data);
                            break;

                        case eReceiverType.APS_3L:
                            // Modem nicht vorhanden.
                            break;

                        case eReceiverType.OBMENO_ReceiverBox_V1:
                            Funkkanalliste = CL_Receiver_Parser_Receiverbox_V1.Parser_Funkmodem_Funkkanalliste(_str, ref _Data);
                            break;
                    }
                    return Funkkanalliste;
                #endregion Funkkanalliste

                default:
                    return true;
            }
        }
    }
}
