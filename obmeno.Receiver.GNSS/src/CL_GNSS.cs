/*
 * Turns a stream of raw NMEA bytes into typed GNSS events. Connection_OnReceiving_NEMA appends
 * each received chunk to a shared text buffer and cuts out every sentence that is followed by
 * another '$'. It routes each sentence by its talker-and-type prefix to the matching
 * CL_GNSS_Parser method, then raises the matching OnChange event. Each sentence type has a
 * one-shot watchdog timer that the parser stops and restarts. When a type stays silent too long,
 * its tick handler swaps the stored value for the parser's null object and raises OnException
 * once, and the flag is cleared only when a valid sentence of that type arrives again.
 */
using System;
using System.Text;

using obmeno.Receiver.GNSS.Parser;
using obmeno.Receiver.GNSS.GNSS_EventArgs;
using System.Timers;
using System.Globalization;


namespace obmeno.Receiver.GNSS
{
    public class  CL_GNSS
    {
        /// <summary>
        /// Holds received text that is not yet split into sentences. A sentence is processed only
        /// once the '$' of the next one has arrived, so the newest sentence waits here for a later
        /// chunk.
        /// </summary>
        private string m_csResponceNEMA = string.Empty;
       
        private CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;

        #region Events
        public event System.EventHandler<GNSS_EventArgs.GGA_Data> OnChangeGGA;
        public event System.EventHandler<GNSS_EventArgs.GSA_Data> OnChangeGSA;
        public event System.EventHandler<GNSS_EventArgs.GST_Data> OnChangeGST;
        public event System.EventHandler<GNSS_EventArgs.GSV_Data> OnChangeGSV;
        public event System.EventHandler<GNSS_EventArgs.GMP_Data> ONChangeGMP;
        public event System.EventHandler<GNSS_Ex> OnException;
        public event System.EventHandler<GGA_String> OnChangeGGAForCorrData;
        #endregion
        #region variables

        /// <summary>
        /// ASCII decoding turns every byte above 0x7F into '?'.
        /// </summary>
        private System.Text.ASCIIEncoding m_clEncoding = new System.Text.ASCIIEncoding();
        //for EVENT of Timer
        bool m_bExGGA = false;
        /// <summary>
        /// These five flags are set by a tick handler once it has raised OnException. They are
        /// cleared when a valid sentence of that type is handled, so each outage is reported only
        /// once.
        /// </summary>
        bool m_bExGST = false;
        bool m_bExGSV = false;
        bool m_bExGSA = false;
        bool m_bExGMP = false;
        #endregion
        #region GNSS
        #region variables
        /// <summary>
        /// Latest value of each type. These are static, so every CL_GNSS instance shares them, and
        /// they are reset to the parser's null object on timeout.
        /// </summary>
        private static Parser.GGA_Data m_clLastGGA = CL_GNSS_Parser.nullGGA;
        private static Parser.GST_Data m_clLastGST = CL_GNSS_Parser.nullGST;
        private static Parser.GSV_Data m_clLastGSV = CL_GNSS_Parser.nullGSV;
        private static Parser.GSA_Data m_clLastGSA = CL_GNSS_Parser.nullGSA;
        private static Parser.GMP_Data m_clLastGMP = CL_GNSS_Parser.nullGMP;
        #region Timer are STATIC
        /// <summary>
        /// The watchdog timers are static and created on the first sentence of their type. The tick
        /// handler that gets attached belongs to the instance that created the timer.
        /// </summary>
        internal static Timer m_GGA_Timer = null;
        internal static Timer m_GST_Timer = null;
        internal static Timer m_GSV_Timer = null;
        internal static Timer m_GSA_Timer = null;
        internal static Timer m_GMP_Timer = null;
        #endregion variables




        #endregion variables

        #region methods
        #region StringReader
        /// <summary>
        /// Chunks may split or join sentences at any byte. Partial text is carried between calls in
        /// m_csResponceNEMA, and sentence boundaries are found only by the '$' start character.
        /// </summary>
        public void Connection_OnReceiving_NEMA(object sender, obmeno.COM_TCP.DataStreamEventArgs e)
        {
            string resp = m_clEncoding.GetString(e.Response);
            m_csResponceNEMA += resp;
            m_csResponceNEMA = m_csResponceNEMA.Replace("\0", ""); //remove empty chars
            // A doubled '$' at the front is reduced to one so the search below starts at a single
            // start character.
            if (m_csResponceNEMA.StartsWith("$$")) m_csResponceNEMA = m_csResponceNEMA.Substring(1); //LaipacOne Bug #5085

            int iStart;
            int iEnd = -1;
            iStart = m_csResponceNEMA.IndexOf('$');
            // iEnd is iStart plus the offset of the next '$' counted from iStart+1, so it lands
            // one character before that '$'. For "$GPGGA,...\r\n$GPGST" the cut ends at '\r' and
            // "\n$GPGST" stays in the buffer. With no second '$' the offset is -1, so iEnd becomes
            // iStart-1.
            iEnd = iStart + m_csResponceNEMA.Substring(iStart + 1).IndexOf('$');//take next startchar to find end of string

            if (iStart >= 0) // start char after exist
            {//iterate trough strings
                // iEnd > 0 ends the loop when there is no next '$' at the front of the buffer
                // (iEnd of -1 or 0) or when two '$' start the buffer (iEnd 0).
                while (iEnd > 0) // as long, as endchar exist
                {
                    iStart = m_csResponceNEMA.IndexOf('$');// start
                    iEnd = iStart + m_csResponceNEMA.Substring(iStart + 1).IndexOf('$');//end
                    while (iStart >= 0 && iEnd > 0) //take strings and modify debasis
                    {
                        string sPartStr = string.Empty;
                        // The else branch is reached when the next '$' directly follows (iEnd ==
                        // iStart), or when iStart is 2 or more and there is no next '$' (iEnd ==
                        // iStart-1). In both cases the buffer is only trimmed toward the last
                        // start, and both loops end on the next search.
                        if (iEnd > iStart) //end char found, so there must be a complete string
                        {
                            sPartStr = m_csResponceNEMA.Substring(iStart, iEnd - iStart);
                            // The buffer keeps the one character before the next '$', so the
                            // following IndexOf finds that '$' at position 1.
                            m_csResponceNEMA = m_csResponceNEMA.Substring(iEnd); //move to following string

                            #region analyze string!!!
                            #region GGA
                            // The accepted prefixes are $GL, $GP and $GN talkers. A sentence with
                            // any other prefix falls through every branch and is discarded.
                            if (sPartStr.StartsWith(CL_GNSS_Parser.GLONASS_GGA_Identifier) ||
                                sPartStr.StartsWith(CL_GNSS_Parser.GPS_GGA_Identifier) ||
                                sPartStr.StartsWith(CL_GNSS_Parser.Combine_GGA_Identifier))
                            {
                                #region build GGA_Timer
                                if (m_GGA_Timer == null)
                                {
                                    // A 5000 ms one-shot timer fires only if ParseGGA has not
                                    // restarted it within 5 s of the last good sentence.
                                    m_GGA_Timer = new System.Timers.Timer(5000);
                                    m_GGA_Timer.AutoReset = false;
                                    m_GGA_Timer.Elapsed += new ElapsedEventHandler(GGA_Timer_Tick);
                                }
                                #endregion
                                // ParseGGA stops the timer and restarts it after a successful
                                // parse. It returns an all-default struct for a sentence whose
                                // time is older than the previous one.
                                m_clLastGGA = CL_GNSS_Parser.ParseGGA(sPartStr, m_GGA_Timer);
                                // Only that all-default result is suppressed. The nullGGA returned
                                // after a parse exception has its Dt set, so it differs from
                                // default and is still raised.
                                if (!m_clLastGGA.Equals(default(Parser.GGA_Data)))
                                {
                                    m_bExGGA = false;
                                    if (OnChangeGGA != null) OnChangeGGA(this, new GNSS_EventArgs.GGA_Data(m_clLastGGA));
                                    // Only whole-second fixes are forwarded as raw text. For
                                    // example, 092656.00 gives Millisecond 0 and is sent, while
                                    // 092656.45 gives 450 and is not.
                                    if (m_clLastGGA.Dt.Millisecond == 0)
                                    {
                                        if (OnChangeGGAForCorrData != null) OnChangeGGAForCorrData(this, new GGA_String(sPartStr));
                                    }
                                    
                                }

                            }
                            #endregion
                            #region GST
                            else if (sPartStr.StartsWith(CL_GNSS_Parser.GLONASS_GST_Identifier) ||
                                     sPartStr.StartsWith(CL_GNSS_Parser.GPS_GST_Identifier)||
                                     sPartStr.StartsWith(CL_GNSS_Parser.Combine_GST_Identifier))
                            {
                                #region build GST_Timer
                                if (m_GST_Timer == null)
                                {
                                    m_GST_Timer = new System.Timers.Timer(5000);
                                    m_GST_Timer.AutoReset = false;
                                    m_GST_Timer.Elapsed += new ElapsedEventHandler(GST_Timer_Tick);
                                }
                                #endregion
                                m_clLastGST = CL_GNSS_Parser.ParseGST(sPartStr, m_GST_Timer);
                                if (!m_clLastGST.Equals(default(Parser.GST_Data)))
                                {
                                    m_bExGST = false;
                                    if (OnChangeGST != null) OnChangeGST(this, new GNSS_EventArgs.GST_Data(m_clLastGST));
                                }
                            }
                            #endregion
                            #region GSV
                            else if (sPartStr.StartsWith(CL_GNSS_Parser.GLONASS_GSV_Identifier) ||
                                     sPartStr.StartsWith(CL_GNSS_Parser.GPS_GSV_Identifier)||
                                     sPartStr.StartsWith(CL_GNSS_Parser.Combine_GSV_Identifier))
                            {
                                #region build GSV_Timer
                                if (m_GSV_Timer == null)
                                {
                                    // GSV sentences are allowed 25 s instead of 5 s before a
                                    // timeout is reported.
                                    m_GSV_Timer = new System.Timers.Timer(25000);
                                    m_GSV_Timer.AutoReset = false;
                                    m_GSV_Timer.Elapsed += new ElapsedEventHandler(GSV_Timer_Tick);
                                }
                                #endregion
                                m_clLastGSV = CL_GNSS_Parser.ParseGSV(sPartStr, m_GSV_Timer);
                                // OnChangeGSV is raised for every GSV sentence, including the
                                // nullGSV that ParseGSV returns on failure.
                                m_bExGSV = false;
                                if (OnChangeGSV != null) OnChangeGSV(this, new GNSS_EventArgs.GSV_Data(m_clLastGSV));

                            }
                            #endregion
                            #region GSA
                            else if (sPartStr.StartsWith(CL_GNSS_Parser.GLONASS_GSA_Identifier) ||
                                     sPartStr.StartsWith(CL_GNSS_Parser.GPS_GSA_Identifier)||
                                     sPartStr.StartsWith(CL_GNSS_Parser.Combine_GSA_Identifier))
                            {
                                #region build GSA_Timer
                                if (m_GSA_Timer == null)
                                {
                                    m_GSA_Timer = new System.Timers.Timer(5000);
                                    m_GSA_Timer.AutoReset = false;
                                    m_GSA_Timer.Elapsed += new ElapsedEventHandler(GSA_Timer_Tick);
                                }
                                #endregion
                                m_clLastGSA = CL_GNSS_Parser.ParseGSA(sPartStr, m_GSA_Timer);
                                // As with GSV, every GSA sentence is raised, including nullGSA
                                // after a failure.
                                m_bExGSA = false;
                                if (OnChangeGSA != null) OnChangeGSA(this, new GNSS_EventArgs.GSA_Data(m_clLastGSA));

                            }
                            #endregion
                            #region GMP
                            else if (sPartStr.StartsWith(CL_GNSS_Parser.GLOMASS_GMP_Identifier) ||
                                     sPartStr.StartsWith(CL_GNSS_Parser.GPS_GMP_Identifier)||
                                     sPartStr.StartsWith(CL_GNSS_Parser.Combine_GMP_Identifier))
                            {
                                #region build GMP_Timer
                                if (m_GMP_Timer == null)
                                {
                                    m_GMP_Timer = new System.Timers.Timer(5000);
                                    m_GMP_Timer.AutoReset = false;
                                    m_GMP_Timer.Elapsed += new ElapsedEventHandler(GMP_Timer_Tick);
                                }
                                #endregion
                                m_clLastGMP = CL_GNSS_Parser.ParseGMP(sPartStr, m_GMP_Timer);
                                m_bExGMP = false;
                                if (ONChangeGMP != null) ONChangeGMP(this, new GNSS_EventArgs.GMP_Data(m_clLastGMP));
                            }
                            #endregion
                            #endregion
                        }
                        else
                        {
                            // The buffer is trimmed to start at iEnd, one character before the
                            // last '$' found.
                            m_csResponceNEMA = m_csResponceNEMA.Substring(iEnd, m_csResponceNEMA.Length - iEnd);
                        }
                        iStart = m_csResponceNEMA.IndexOf('$');
                        iEnd = iStart + m_csResponceNEMA.Substring(iStart + 1).IndexOf('$');
                    }
                    // Text before the last '$' found is dropped so the buffer begins near an
                    // incomplete sentence. When iStart is -1 or 0 the buffer is kept as it is.
                    if (iStart > 0)
                        m_csResponceNEMA = m_csResponceNEMA.Substring(iStart);
                }
            }

        }
        #endregion
        #region timer
        /// <summary>
        /// Runs on a thread-pool thread when the one-shot timer expires, so OnException subscribers
        /// are called off the receiving thread. It replaces the stored GGA with nullGGA and reports
        /// only the first expiry of an outage.
        /// </summary>
        internal void GGA_Timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGGA = CL_GNSS_Parser.nullGGA;
            if (!m_bExGGA)
            {
                m_bExGGA = true;
                if (OnException != null) OnException(this, new GNSS_Ex(obmeno.Receiver.GNSS.eGNSS_EX.GGA));
            }
        }
        /// <summary>
        /// Same as GGA_Timer_Tick, for GST.
        /// </summary>
        internal void GST_Timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGST = CL_GNSS_Parser.nullGST;
            if (!m_bExGST)
            {
                m_bExGST = true;
                if (OnException != null) OnException(this, new GNSS_Ex(obmeno.Receiver.GNSS.eGNSS_EX.GST));
            }
        }
        /// <summary>
        /// Same as GGA_Timer_Tick, for GSV; this timer expires after 25 s.
        /// </summary>
        internal void GSV_Timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGSV = CL_GNSS_Parser.nullGSV;
            if (!m_bExGSV)
            {
                m_bExGSV = true;
                if (OnException != null) OnException(this, new GNSS_Ex(obmeno.Receiver.GNSS.eGNSS_EX.GSV));
            }
        }
        /// <summary>
        /// Same as GGA_Timer_Tick, for GSA.
        /// </summary>
        internal void GSA_Timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGSA = CL_GNSS_Parser.nullGSA;
            if (!m_bExGSA)
            {
                m_bExGSA = true;
                if (OnException != null) OnException(this, new GNSS_Ex(obmeno.Receiver.GNSS.eGNSS_EX.GSA));
            }
        }
        /// <summary>
        /// Same as GGA_Timer_Tick, for GMP.
        /// </summary>
        internal void GMP_Timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGMP = CL_GNSS_Parser.nullGMP;
            if (!m_bExGMP)
            {
                m_bExGMP = true;
                if (OnException != null) OnException(this, new GNSS_Ex(obmeno.Receiver.GNSS.eGNSS_EX.GMP));
            }
        }

        #endregion
        #endregion
        #region properties
        /// <summary>
        /// Each property returns the latest stored value. After a timeout this is the parser's null
        /// object until a newer sentence arrives.
        /// </summary>
        public Parser.GGA_Data GGA{ get { return m_clLastGGA; } }
        public Parser.GST_Data GST { get { return m_clLastGST; } }
        public Parser.GSV_Data GSV { get { return m_clLastGSV; } }
        public Parser.GSA_Data GSA { get { return m_clLastGSA; } }
        #endregion
        #endregion
       


                

    }
}
