/*
 * Turns one reply, already split at commas, into updates on a Receiver_Data object. Praser picks a
 * handler by the message name in _arr[1], and for RDP also by the sub-type in _arr[2]. The handler
 * writes the fields it understands and returns the same object. Unknown names leave the data
 * untouched, and parse errors outside the battery fields propagate to the caller.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    static class CL_Receiver_Parser_SP80_V1
    {
        /// <summary>
        /// Fields are indexed from the comma-split reply, e.g. "$PASHR,RDP,CHT,…" gives _arr[1] =
        /// "RDP" and _arr[2] = "CHT". RDP with any other sub-type breaks out and returns _Data
        /// unchanged.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[1])
            {
                case "PWR":
                    return Parser_Akku(_arr, _Data);
                case "DIF":
                    return Parser_Korrekturdatenquelle(_arr, _Data);
                case "RDP":
                    switch (_arr[2])
                    {
                        case "PAR":
                            return Parser_Funkmodem(_arr, _Data);

                        case "CHT":
                            return Parser_Funkmodem_Funkkanal(_arr, _Data);

                        default:
                            break;
                    }
                    break;
                case "CPD":
                    return Parser_Modus(_arr, _Data);

                default:
                    break;
            }
            return _Data;
        }

        private static CL_Receiver_Data.Receiver_Data Parser_Akku(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            System.Globalization.CultureInfo _CultureInfo = System.Globalization.CultureInfo.InvariantCulture;           

            // The reported battery index is 0-based; adding 1 stores it 1-based, so "0" becomes 1.
            // This parse has no catch, so non-numeric text throws to the caller.
            _Data.Akku.AkkuInVerwendung = int.Parse(_arr[2]) + 1;
            // Wird Akku 1 am Receiver gemessen?
            try
            {
                // A missing field (index out of range) or unparsable text is caught and stored as
                // -1. Convert.ToInt32 rounds the double to the nearest integer with halves to
                // even, so "87.5" → 88 and "86.5" → 86.
                _Data.Akku.Akku_1 = Convert.ToInt32(double.Parse(_arr[5], _CultureInfo));
            }
            catch
            {
                _Data.Akku.Akku_1 = -1;
            }
            // Wird Akku 2 am Receiver gemessen?
            try
            {
                _Data.Akku.Akku_2 = Convert.ToInt32(double.Parse(_arr[6], _CultureInfo));
            }
            catch
            {
                _Data.Akku.Akku_2 = -1;
            }
            
            return _Data;
        }

        private static CL_Receiver_Data.Receiver_Data Parser_Korrekturdatenquelle(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Only the first character of field 3 counts, and any letter other than C, D or P
            // gives Unknown. An empty field makes Substring throw.
            switch (_arr[3].Substring(0, 1))
	        {
                case "C":
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.Verbindung;
                    break;

                case "D":
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.Funkmodem;
                    break;

                case "P":
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.SIM;
                    break;

                default:
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.Unknown;
                    break;
	        }

            return _Data;
        }

        private static CL_Receiver_Data.Receiver_Data Parser_Funkmodem(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // The channel is read from field 6 and the protocol from field 8. The cast keeps any
            // integer, even one that matches no named enum member.
            _Data.Einstellungen_Funkmodem.AktiverKanal = int.Parse(_arr[6]);
            _Data.Einstellungen_Funkmodem.Protokoll = (eRadioProtocol)int.Parse(_arr[8]);

            return _Data;
        }

        private static CL_Receiver_Data.Receiver_Data Parser_Funkmodem_Funkkanal(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            System.Globalization.CultureInfo _CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

            // Field 4 holds the entry count, and the entries follow as channel, RX, TX triples
            // starting at field 5: i = 1 uses fields 5–7 and i = 2 uses fields 8–10. A count of 0
            // runs no iteration and leaves the old Kanalliste in place.
            for (int i = 1; i <= Convert.ToInt32(_arr[4]); i++)
            {
                int bufi = 5 + ((i - 1) * 3);

                // A "*" suffix is cut at its last occurrence, e.g. "456.125*hh" → "456.125", and
                // the trimmed text is written back into _arr. The check runs on every TX field,
                // not only the last one.
                if (_arr[bufi + 2].Contains("*"))
                {
                    _arr[bufi + 2] = _arr[bufi + 2].Substring(0, _arr[bufi + 2].LastIndexOf("*"));
                }

                CL_Receiver_Data.Receiver_Funkmodemkanal _iFunkmodemKanal = new CL_Receiver_Data.Receiver_Funkmodemkanal
                {
                    Kanal = int.Parse(_arr[bufi + 0]),
                    RX = Double.Parse(_arr[bufi + 1], _CultureInfo),
                    TX = Double.Parse(_arr[bufi + 2], _CultureInfo),
                };

                // The first entry starts a new list, so re-reading the table replaces it.
                if (i == 1)
                    _Data.Einstellungen_Funkmodem.Kanalliste = new List<CL_Receiver_Data.Receiver_Funkmodemkanal>();

                _Data.Einstellungen_Funkmodem.Kanalliste.Add(_iFunkmodemKanal);
            }
            return _Data;

        }

        private static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // The first three characters decide the mode. Any other value leaves Position_Mode as
            // it was, and a field shorter than three characters makes Substring throw.
            switch (_arr[3].Substring(0, 3))
            {
                case "ROV":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;

                case "BAS":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;

                default:
                    break;
            }
            return _Data;
        }
    }
}
