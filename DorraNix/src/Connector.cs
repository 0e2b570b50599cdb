/*
 * Holds the shared state that the rest of the program reads and writes: rover, correction data and
 * server flags, status codes, parameter data and the language settings form. The static Daten
 * property creates one Connector on first read and returns that same object on every later read.
 * The constructor is public, so only code that goes through Daten sees the shared values.
 */
using System;

namespace DorraNix
{
    class Connector
    {
        /// <summary>
        /// Starts empty rather than null, so GGAvonRover can be read before anything has been
        /// assigned to it.
        /// </summary>
        string m_GGAvonRover = string.Empty;
        OBMENO_Sprache.FRM_Sprache m_LaenderEinstellung = new OBMENO_Sprache.FRM_Sprache();
        DatenListe m_ParameterListe = new DatenListe();
        // static Variable
        private static Connector Instanz;
        public static Connector Daten
        {
            get  // Statische Getter
            {
                // The instance is created on first use, so nothing is built until some code asks
                // for Daten.
                if (Instanz == null)
                    Instanz = new Connector();
                return Instanz;
            }
        }
        public Connector()
        {
        }
        public OBMENO_Sprache.FRM_Sprache Laendereinstellung
        {
            get { return m_LaenderEinstellung; }
            set { m_LaenderEinstellung = value; }
        }
        public bool VerbindungsTest { get; set; }
        public string AllesVonRover { get; set; }
        public string GGAvonRover
        {
            get { return m_GGAvonRover; }
            // Simulator is checked at the moment of assignment, so it must be set before
            // GGAvonRover for the line ending to be applied as intended.
            set
            {
                m_GGAvonRover = value;
                // Outside simulator mode the stored value gets a CR then an LF when they are
                // missing: "abc" becomes "abc\r\n" and "abc\r" becomes "abc\r\n". A null value
                // throws NullReferenceException here.
                if (!Simulator)
                {
                    if (!(m_GGAvonRover.EndsWith("\r")))
                        m_GGAvonRover += "\r";
                    if (!(m_GGAvonRover.EndsWith("\n")))
                        m_GGAvonRover += "\n";
                }
            }
        }
        public byte[] Korrektur { get; set; }
        public string KorrekturText { get; set; }
        public bool RoverStop { get; set; }
        public bool KorrekturStop { get; set; }
        public bool ServerStop { get; set; }
        public bool RestartStop { get; set; }
        public bool Simulator { get; set; }
        public bool KorrekturRestart { get; set; }
        public bool RestartAnforderung { get; set; }
        public bool KorrekturNeustart { get; set; }
        public bool RoverFehler { get; set; }
        public int RoverStatus { get; set; }
        public int NTRIPStatus { get; set; }
        public int GGAStatus { get; set; }
        public Daten Parameter { get; set; }
        public DatenListe ParameterListe
        {
            get { return m_ParameterListe; }
            set { m_ParameterListe = value; }
        }
        public System.Collections.Generic.List<string> ListeNamen { get; set; }
        public bool LesenOK { get; set; }
        public bool SchreibenOK { get; set; }
        public bool SchreibenFehler { get; set; }
        public string Modem_Korrekturdatenport { get; set; }
        public bool IsThis { get; set; }
    }
}
