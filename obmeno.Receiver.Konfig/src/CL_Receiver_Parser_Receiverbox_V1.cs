using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Dekodiert die Antworten vom Receiver. Aus der Textantwort werden Informationen geparst und in dem Data-Objekt festgehalten.
    /// 
    /// Version: Receiverbox FW: 4.13
    /// 
    /// </summary>
    /// 
    static internal class CL_Receiver_Parser_Receiverbox_V1
    {
        /// <summary>
        /// The reply is expected already split, with _arr[0] holding the echoed command plus the
        /// first reply field; only the mode query reply is interpreted here, all others return
        /// _Data untouched.
        /// </summary>
        static internal CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    // Delegates to the Basis_V2 parser, so a change to mode parsing there also
                    // changes this receiver's behaviour.
                    return CL_Receiver_Parser_Basis_V2.Parser_Modus(_arr, _Data);
                default:
                    // hier wird die Rückgabe vom Receiver nicht interpretiert, einfach die Data Objekt unverändert 
                    //weitergeben.
                    return _Data;
            }

        }

        static internal CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            // Fields keep their leading space from splitting on commas, so " Static" and " Rover"
            // must match exactly; any other value leaves Position_Mode as it was.
            switch (_arr[1])
            {
                // Static mode is reported as base, Rover as rover.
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
        /// Parst den Rückgabestring aus dem Receiver mit dem aktiven Funkkanal.
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="_Data"></param>
        /// <returns></returns>
        static internal bool Parser_Funkmodem_Funkkanal(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            // Any parse failure, including a reply without the pattern, ends in the catch and
            // returns false with the data unchanged.
            try
            {
                //Erfassung der Kanalnummer, die zum Empfang an diesem Receiver freigegeben sind (Filterung).

                Regex r = new Regex(@"((?<Kanal>[0-9]*)ERROR)" +
                                    "", RegexOptions.None);

                // If there is no match, Result throws and the method returns false.
                Match m = r.Match(_str);

                // Digits directly before "ERROR" are taken as the channel; with no digits there
                // the empty string makes int.Parse throw, so the result is false.
                _Data.Einstellungen_Funkmodem.AktiverKanal = int.Parse(m.Result("${Kanal}"));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parst den Rückgabestring aus dem Receiver mit dem Protokoll.
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="_Data"></param>
        /// <returns></returns>
        static internal bool Parser_Funkmodem_Protokoll(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            try
            {
                // Takes the trailing digits of the reply; a reply ending in a non-digit yields an
                // empty group and int.Parse fails, returning false.
                Regex r = new Regex(@"(?<Protokoll>[0-9]*$)" + "", RegexOptions.None);

                Match m = r.Match(_str);

                // The receiver number is shifted by 10 to map onto eRadioProtocol, so a reply
                // ending in 2 becomes enum value 12.
                _Data.Einstellungen_Funkmodem.Protokoll = (eRadioProtocol)(int.Parse(m.Result("${Protokoll}")) + 10);

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Parst den Rückgabestring aus dem Receiver mit Kanalliste.
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="_Data"></param>
        /// <returns></returns>
        static internal bool Parser_Funkmodem_Funkkanalliste(string _str, ref CL_Receiver_Data.Receiver_Data _Data)
        {
            // Invariant culture forces '.' as decimal separator, so "430.125" parses the same on
            // German systems.
            CultureInfo englischeNotation = CultureInfo.InvariantCulture;
            try
            {
                // A bare "ERROR" reply counts as handled and returns true without touching the
                // list.
                if (_str == "ERROR") return true;
                // Captures from "CH" up to the carriage return, i.e. one channel line.
                Regex rAntwort = new Regex(@"(?<Antwort>CH.*\r)");

                Match mAntwort = rAntwort.Match(_str);

                if (mAntwort.Success)
                {

                    string sAntowrt = mAntwort.Result("${Antwort}");
                    if (!string.IsNullOrEmpty(sAntowrt))
                    {
                        // Kanalnummer
                        Regex rKanal = new Regex(@"CH (?<Kanalnummer>\d*)");
                        Match mKanal = rKanal.Match(sAntowrt);
                        // On a line without "CH <digits>" the group may be empty, and int.Parse
                        // below then throws and returns false.
                        string skanal = mKanal.Result("${Kanalnummer}");
                        // TX

                        Regex rFQTX = new Regex(@"(?<FQ>, (?<Frequenz>\d*.\d*) MHz)");
                        Match mFQ = rFQTX.Match(sAntowrt);
                        string sFqTX = mFQ.Result("${Frequenz}");

                        // Frequency values must use '.' or a single separator character; the '.'
                        // in the pattern matches any character.
                        double _fTX = double.Parse(sFqTX, englischeNotation);

                        // TX frequencies at or above 448 MHz are stored as 0.
                        if (_fTX >= 448)
                            _fTX = 0;
                        // RX

                        Regex rFQRX = new Regex(@"(?<FQ>, (?<Frequenz>\d*.\d*) MHz)");
                        // This pattern is identical to the TX one; the second frequency on the line
                        // is taken as RX, and with only one frequency RX equals the unadjusted TX value.
                        Match mFQRX = rFQRX.Match(sAntowrt);
                        if (mFQRX.NextMatch().Success)
                            mFQRX = mFQRX.NextMatch();
                        string sFqRX = mFQRX.Result("${Frequenz}");

                        double _fRX = double.Parse(sFqRX, englischeNotation);

                        if (_Data.Einstellungen_Funkmodem.Kanalliste == null)
                            _Data.Einstellungen_Funkmodem.Kanalliste = new List<CL_Receiver_Data.Receiver_Funkmodemkanal>();

                        // Channels are deduplicated by number; an already listed channel keeps its
                        // old frequencies and the call still returns true.
                        foreach (CL_Receiver_Data.Receiver_Funkmodemkanal kanaltmp in _Data.Einstellungen_Funkmodem.Kanalliste)
                        {
                            if (kanaltmp.Kanal.ToString() == skanal)
                            {
                                //Schon eingetragen
                                return true;
                            }
                        }

                        CL_Receiver_Data.Receiver_Funkmodemkanal _kanal = new CL_Receiver_Data.Receiver_Funkmodemkanal
                        {
                            Kanal = int.Parse(skanal),
                            TX = _fTX,
                            RX = _fRX
                        };
                        _Data.Einstellungen_Funkmodem.Kanalliste.Add(_kanal);

                        return true;
                    }
                }
                // False when no channel line was found.
                return false;
            }
            catch
            {
                return false;
            }
        }
    }

}
