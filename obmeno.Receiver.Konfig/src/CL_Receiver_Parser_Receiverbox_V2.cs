/*
 * Turns a reply that arrives as an array of fields into settings on a
 * CL_Receiver_Data.Receiver_Data value. Praser looks only at the first field and hands the whole
 * array to one parser. That parser reads fixed positions, sets matching fields on _Data and
 * returns it, and Praser passes the returned value on. The case labels keep a leading space on
 * every field after the first, so values must match exactly, space included. The channel list is
 * appended to rather than replaced, so it grows across calls.
 */
using obmeno.COM_TCP;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.Net.NetworkInformation;

namespace obmeno.Receiver.Konfig
{
    static class CL_Receiver_Parser_Receiverbox_V2
    {
        #region Receiver
       /// <summary>
        /// Führt die einzelnen Parser nach Antwort aus.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // _arr needs at least one element, and its head must equal a label exactly. The gpm
            // label includes a line break and the start of the PVTMode line. An unknown head
            // returns _Data unchanged.
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    _Data = Parser_Modus(_arr, _Data);
                    break;
                case "$R: getUHFRxChannel":
                    _Data = Parser_Funkmodem_Funkkanal(_arr, _Data);
                    break;
                case "$R: getUHFProtocol":
                    _Data = Parser_Funkmodem_Protokoll(_arr, _Data);
                    break;
                case "$R: getUHFChannelTable":
                    _Data = Parser_Funkmodem_Funkkanalliste(_arr, _Data);
                    break;

                case "$R: gdio":
                    _Data = Parser_Korrekturdatenquelle(_arr, _Data);
                    break;
            }

            return _Data;
        }
        /// <summary>
        /// Die entsprechenden Parser einzelner Antworttanteile.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Reads the second field: " Static" maps to Basis and " Rover" to Rover, and any other
            // value leaves Position_Mode as it was. _arr needs at least two elements.
            switch(_arr[1])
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
        /// Die entsprechenden Parser einzelner Antworttanteile.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Parser_Funkmodem_Funkkanalliste(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            CultureInfo ic = CultureInfo.InvariantCulture;

            // The list is created only when missing, so each reply adds its channels to those
            // already stored.
            if (_Data.Einstellungen_Funkmodem.Kanalliste == null) _Data.Einstellungen_Funkmodem.Kanalliste = new List<CL_Receiver_Data.Receiver_Funkmodemkanal>();

            // Reads groups of four fields starting at index 2: the channel name at i, RX at i+2,
            // and TX with its trailing line break at i+3; i+1 is not read. For 10 elements the
            // groups start at 2 and 6, and an incomplete group at the end is skipped.
            for (int i = 2; i + 3 < _arr.Length; i = i + 4)
            {
                // A failed match or an unparsable number throws inside this try, and the empty
                // catch drops only that group.
                try
                {
                    Regex rx_kanalnummer = new Regex(@"Ch(?<Kanalnummer>\d*)");
                    Match match_kanalnummer = rx_kanalnummer.Match(_arr[i]);
                    String s_kanalnummer = match_kanalnummer.Result("${Kanalnummer}");

                    Regex rx_RxFrequenz = new Regex(@" (?<RxFrequenz>\d*.\d*)");
                    Match match_RxFrequenz = rx_RxFrequenz.Match(_arr[i + 2]);
                    String s_RxFrequenz = match_RxFrequenz.Result("${RxFrequenz}");
                    // Parsing uses the invariant culture, so the frequency text needs a dot as
                    // decimal separator whatever the machine's culture.
                    Double d_RxFrequenz = Double.Parse(s_RxFrequenz, ic);

                    Regex rx_TxFrequenz = new Regex(@" (?<TxFrequenz>\d*.\d*)\r\n");
                    Match match_TxFrequenz = rx_TxFrequenz.Match(_arr[i + 3]);
                    String s_TxFrequenz = match_TxFrequenz.Result("${TxFrequenz}");
                    Double d_TxFrequenz = Double.Parse(s_TxFrequenz, ic);
                    // A TX value of 448.0 or more is stored as 0.0, so 450.125 becomes 0.0 while
                    // 445.5 is kept.
                    if (d_TxFrequenz >= 448.0d) d_TxFrequenz = 0.0d;

                    if (_Data.Einstellungen_Funkmodem.Kanalliste == null) _Data.Einstellungen_Funkmodem.Kanalliste = new List<CL_Receiver_Data.Receiver_Funkmodemkanal>();

                    foreach(CL_Receiver_Data.Receiver_Funkmodemkanal _kanal in _Data.Einstellungen_Funkmodem.Kanalliste)
                    {
                        if (_kanal.Kanal.ToString() == s_kanalnummer)
                        {
                            break;
                        }
                    }

                    // Channels whose RX frequency is 0 or less are not stored, and int.Parse turns
                    // the captured 05 into channel 5.
                    if (d_RxFrequenz > 0.0d) 
                    {
                        CL_Receiver_Data.Receiver_Funkmodemkanal _rk = new CL_Receiver_Data.Receiver_Funkmodemkanal
                        {
                            Kanal = int.Parse(s_kanalnummer),
                            TX = d_TxFrequenz,
                            RX = d_RxFrequenz
                        };

                        _Data.Einstellungen_Funkmodem.Kanalliste.Add(_rk);
                    }
                }
                catch { }
            }

            return _Data;
        }
        /// <summary>
        /// Die entsprechenden Parser einzelner Antworttanteile.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Parser_Funkmodem_Funkkanal(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            CultureInfo ic = CultureInfo.InvariantCulture;

            // Takes the digits after Ch in the fourth field, so " Ch07" gives 7. There is no try
            // here, so a field without digits makes this throw to the caller, and _arr needs at
            // least four elements.
            Regex rx_kanalnummer = new Regex(@"Ch(?<Kanalnummer>\d*)");
            Match match_kanalnummer = rx_kanalnummer.Match(_arr[3]);
            String s_kanalnummer = match_kanalnummer.Result("${Kanalnummer}");
            _Data.Einstellungen_Funkmodem.AktiverKanal = int.Parse(s_kanalnummer);

            return _Data;
        }
        /// <summary>
        /// Die entsprechenden Parser einzelner Antworttanteile.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Parser_Funkmodem_Protokoll(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Maps the fourth field back to eRadioProtocol, using the names
            // Funkmodem_Funkprotokoll_Einstellen sends. A name not listed leaves Protokoll
            // unchanged.
            switch(_arr[3])
            {
                case " PCC4FSK":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_PacCrest_4FSK;
                    break;
                case " PCCFST":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_PacCrest_FST;
                    break;
                case " PCCGMSK":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_PacCrest_GMSK;
                    break;
                case " SATEL":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_SATEL;
                    break;
                case " TRIMTALK450S_P":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_TRIMTALK450S_P;
                    break;
                case " TRIMTALK450S_T":
                    _Data.Einstellungen_Funkmodem.Protokoll = eRadioProtocol.Septentio_TRIMTALK450S_T;
                    break;
            }

            return _Data;
        }
        /// <summary>
        /// Die entsprechenden Parser einzelner Antworttanteile.
        /// </summary>
        /// <param name="_arr">Antwortstring</param>
        internal static CL_Receiver_Data.Receiver_Data Parser_Korrekturdatenquelle(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Unlike the other parsers, every value sets the field: " auto" gives Funkmodem, "
            // none" gives Verbindung, and anything else gives Unknown. _arr needs at least four
            // elements.
            if (_arr[3] == " auto") _Data.Empfang_Korrekturdaten = eKorrekturdaten.Funkmodem;
            else if (_arr[3] == " none") _Data.Empfang_Korrekturdaten = eKorrekturdaten.Verbindung;
            else _Data.Empfang_Korrekturdaten = eKorrekturdaten.Unknown;

            return _Data;
        }
        #endregion
    }
}
