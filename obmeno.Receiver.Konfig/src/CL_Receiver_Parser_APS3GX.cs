/*
 * Turns APS3GX and radio-modem replies into updates of a Receiver_Data. Praser takes a reply
 * already split into elements, dispatches on the first element and returns the possibly changed
 * copy; unknown replies come back unchanged. The radio-modem parsers take the raw reply string,
 * update the data through ref and report success as a bool, turning any exception into false.
 * Parser_Funkmodem_Funkkanal depends on the channel list that Parser_Funkmodem_Funkkanalliste
 * builds. Parser_Funkmodem_Protokoll undoes the minus-10 offset applied when the protocol is sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using obmeno.Receiver.Konfig;

namespace obmeno.Receiver.Konfig
{
    internal static class CL_Receiver_Parser_APS3GX
    {
        /// <summary>
        /// Parser für empfangene Daten vom APS3GX
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Praser(String[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Cases compare whole elements exactly. This includes the embedded \r\n and
            // indentation in the first element of the mode reply.
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    return Parser_Modus(_arr, _Data);
                case "$R: gdio":
                    return Parser_Korrekturdatenquelle(_arr, _Data);
                default:
                    return _Data;
            }
        }

        /// <summary>
        /// Modus auslesen
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(String[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Expects at least two elements, and element 1 keeps its leading space. Any value
            // other than ' Static' or ' Rover' leaves Position_Mode as it was.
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

        /// <summary>
        /// Funkkanal aus Paser herrausholen
        /// </summary>
        internal static bool Parser_Funkmodem_Funkkanal(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            CultureInfo culture_info = CultureInfo.InvariantCulture;

            try
            {
                // Match.Result throws on a failed match, and the catch turns that into false. Only
                // the RX group is used afterwards.
                Regex regex = new Regex(@"(TX (?<tx>(\d)+.(\d+)) MHz, RX (?<rx>(\d+).(\d+)) MHz)");
                Match antwort = regex.Match(_str);
                
                string rx_Value = antwort.Result("${rx}");

                double Hz_rx = Double.Parse(rx_Value, culture_info);

                // A successful parse returns true even when Kanalliste is null or no entry has
                // this RX; AktiverKanal then stays unchanged. If several entries share the RX, the
                // last one wins.
                if (_Data.Einstellungen_Funkmodem.Kanalliste != null)
                {
                    foreach (CL_Receiver_Data.Receiver_Funkmodemkanal tmp_Kanal in _Data.Einstellungen_Funkmodem.Kanalliste)
                    {
                        if (tmp_Kanal.RX == Hz_rx) _Data.Einstellungen_Funkmodem.AktiverKanal = tmp_Kanal.Kanal;
                    }
                }

                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Parser Protokolltapye
        /// </summary>
        internal static bool Parser_Funkmodem_Protokoll(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            try
            {
                // The pattern always matches at the end of the string, possibly as an empty match.
                // With no trailing digits, int.Parse gets '' and throws, so false is returned. For
                // example, a reply ending '=2' gives 2 + 10 = 12, which is cast to eRadioProtocol.
                Regex regex = new Regex(@"(?<Protokoll>[0-9]*$)");
                Match antwort = regex.Match(_str);
                _Data.Einstellungen_Funkmodem.Protokoll = (eRadioProtocol)(int.Parse(antwort.Result("${Protokoll}")) + 10);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Funkkanalliste auslesen
        /// </summary>
        internal static bool Parser_Funkmodem_Funkkanalliste(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            CultureInfo culture_info = CultureInfo.InvariantCulture;

            try
            {
                // An 'ERROR' reply counts as handled and returns true without touching the list.
                if (_str == "ERROR") return true;
                // Needs 'CH' followed by text up to a carriage return; without it the method
                // returns false.
                Regex regex1 = new Regex(@"(?<Antwort>CH.*\r)");
                Match antwort1 = regex1.Match(_str);
                if (antwort1.Success)
                {
                    string tmp_Antwort = antwort1.Result("${Antwort}");
                    if (!string.IsNullOrEmpty(tmp_Antwort))
                    {
                        Regex regex_Ch = new Regex(@"CH (?<Kanalnummer>\d*)");
                        Match antwort_Ch = regex_Ch.Match(tmp_Antwort);
                        string str_Kanal = antwort_Ch.Result("${Kanalnummer}");

                        Regex regex_TxFrequenz = new Regex(@"(?<TX>TX (?<TxFrequenz>\d*.\d*) MHz)");
                        Match antwort_TxFrequenz = regex_TxFrequenz.Match(tmp_Antwort);
                        string str_TxFrequenz = antwort_TxFrequenz.Result("${TxFrequenz}");
                        double d_TxFrequenz = Double.Parse(str_TxFrequenz, culture_info);
                        // For example, a line with 'CH 3', 'TX 449.5000 MHz' and 'RX 439.5000 MHz'
                        // yields Kanal 3, TX 0 and RX 439.5.
                        if (d_TxFrequenz >= 448.00) d_TxFrequenz = 0;

                        Regex regex_RxFrequenz = new Regex(@"(?<RX>RX (?<RxFrequenz>\d*.\d*) MHz)");
                        Match antwort_RxFrequenz = regex_RxFrequenz.Match(tmp_Antwort);
                        string str_RxFrequenz = antwort_RxFrequenz.Result("${RxFrequenz}");
                        double d_RxFrequenz = Double.Parse(str_RxFrequenz, culture_info);


                        // The list is created inside _Data, which is passed by ref, so the caller
                        // sees it. Struct copies made afterwards share this list.
                        if (_Data.Einstellungen_Funkmodem.Kanalliste == null) _Data.Einstellungen_Funkmodem.Kanalliste = new List<CL_Receiver_Data.Receiver_Funkmodemkanal>();

                        // Duplicates are detected by comparing channel numbers as text. The entry
                        // stored first is kept, and later replies for the same channel are
                        // ignored.
                        foreach (CL_Receiver_Data.Receiver_Funkmodemkanal tmp_Funkkanal in _Data.Einstellungen_Funkmodem.Kanalliste)
                        {
                            if (tmp_Funkkanal.Kanal.ToString() == str_Kanal)
                            {
                                return true;
                            }
                        }

                        CL_Receiver_Data.Receiver_Funkmodemkanal tmp_Kanal = new CL_Receiver_Data.Receiver_Funkmodemkanal()
                        {
                            Kanal = int.Parse(str_Kanal),
                            TX = d_TxFrequenz,
                            RX = d_RxFrequenz,
                        };
                        _Data.Einstellungen_Funkmodem.Kanalliste.Add(tmp_Kanal);
                        return true;
                    }
                }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Parser Korrekturdatenquelle
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Parser_Korrekturdatenquelle(String[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            //_Arr
            //[0] = $R: gdio
            //[1] = COM2
            //[2] = Function
            //[3] = Protokoll
            switch (_arr[3])
            {
                // These five values map to Funkmodem and ' none' maps to Verbindung. DC1, DC2 and
                // any other value leave Empfang_Korrekturdaten unchanged. At least four elements
                // are expected.
                case " auto":
                case " RTCMv2":
                case " RTCMv3":
                case " CMRv2":
                case " RTCMV":
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.Funkmodem;
                    break;
                case " none":
                    _Data.Empfang_Korrekturdaten = eKorrekturdaten.Verbindung;
                    break;
                case " DC1":
                    break;
                case " DC2":
                    break;
                default:
                    break;
            }
            return _Data;
        }

    }
}
