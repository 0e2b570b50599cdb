/*
 * Defines the value-type records that hold what is known about one receiver: its correction
 * service, SIM, radio modem with channel list, battery and Libelle data. It also holds static
 * placeholder instances used before anything has been read. Every record is a struct, so
 * assignments and parameters copy it. Only the List in Receiver_Funkmodemeinstellungen.Kanalliste
 * is shared between copies. The static fields initialise in declaration order, and
 * nullReceiver_Daten draws on the placeholders above it.
 */
using System;
using System.Collections.Generic;
using obmeno.Receiver.Konfig;

namespace obmeno.Receiver.Konfig
{
    public class CL_Receiver_Data
    {
        static System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// In the placeholders, -1 marks unset numbers such as PIN and port, empty strings mark
        /// unset text, and NaN marks unset Libelle coordinates.
        /// </summary>
        public static Receiver_Sim nullReceiver_Sim = new Receiver_Sim()
        {
            APN = String.Empty,
            Pin = -1,
        };

        public static Receiver_Korrekturdatendienst nullReceiver_Korrekturdatendienst = new Receiver_Korrekturdatendienst()
        {
            Adresse = String.Empty,
            Login = String.Empty,
            Mountpoint = String.Empty,
            Password = String.Empty,
            Port = -1,
            Sim = nullReceiver_Sim
        };


        public static Receiver_Korrekturdatendienst nullReceiver_Korrekturdatendienst_Clone()
        {
            // Assigning a struct copies it, so the caller gets an independent copy and changing
            // its fields does not alter nullReceiver_Korrekturdatendienst. Its Sim, also a struct,
            // is copied with it.
            Receiver_Korrekturdatendienst tmpClone = nullReceiver_Korrekturdatendienst;

            return tmpClone;
        }

        public static Receiver_Funkmodemeinstellungen nullReceiver_Funkmodemeinstellungen = new Receiver_Funkmodemeinstellungen()
        {
            Typ = String.Empty,
            AktiverKanal = -1,
            Protokoll = eRadioProtocol.None,
            Sensitivity = eSensitivity.OFF
        };
        public static Receiver_Funkmodemeinstellungen nullReceiver_Funkmodemeinstellungen_Clone()
        {
            // The placeholder leaves Kanalliste unset, so the copy holds null.
            // Parser_Funkmodem_Funkkanalliste creates the list on first use.
            Receiver_Funkmodemeinstellungen tmpClone = nullReceiver_Funkmodemeinstellungen;
            return tmpClone;
        }

        public static Receiver_Akku nullReceiver_Akku = new Receiver_Akku()
        {
            AkkuInVerwendung = -1,
            Akku_1 = -1,
            Akku_2 = -2
        };

        public static Receiver_Libelle nullReceiver_Libelle = new Receiver_Libelle()
        {
            HasEBM = false,
            X = Double.NaN,
            Y = Double.NaN,
        };

        /// <summary>
        /// Declared after the placeholders it reads. Static initializers run in textual order, so
        /// moving it up would copy default struct values. Empfang_Korrekturdaten starts as
        /// NichtAbgerufen, which makes FunkmodemDaisyChain_Aufbau query COM2 first.
        /// </summary>
        public static Receiver_Data nullReceiver_Daten = new Receiver_Data()
        {
            Receivertyp = eReceiverType.Unkown,
            Hersteller = eReceiverHersteller.Unkown,
            FW_Version = String.Empty,
            Empfang_Korrekturdaten = eKorrekturdaten.NichtAbgerufen,
            Einstellungen_Korrekturdatendienst = nullReceiver_Korrekturdatendienst_Clone(),
            Einstellungen_Funkmodem = nullReceiver_Funkmodemeinstellungen_Clone(),
            Akku = nullReceiver_Akku,
            Libelle = nullReceiver_Libelle,
            OnlyForAltus_Funkmodem = false,
            Position_Mode = ePositionMode.Unkown,
            SN_Receiver = String.Empty,
        };



        /// <summary>
        /// Passed and returned by value throughout. The parsers hand back a changed copy or change
        /// it through ref, so callers must keep the returned or ref-updated value.
        /// </summary>
        public struct Receiver_Data
        {
            public eReceiverType Receivertyp;

            /// <summary>
            /// Hemisphere Altus oder TriNav
            /// </summary>
            public eReceiverHersteller Hersteller;

            /// <summary>
            /// Firmware Version des Receivers
            /// </summary>
            public String FW_Version;

            /// <summary>
            /// Aktuelle Quelle der Korrekturdaten
            /// </summary>
            public eKorrekturdaten Empfang_Korrekturdaten;

            /// <summary>
            /// Einstellungen des Korrekturdatendiensts
            /// </summary>
            public Receiver_Korrekturdatendienst Einstellungen_Korrekturdatendienst;

            /// <summary>
            /// Einstellungen des Funkmodems
            /// </summary>
            public Receiver_Funkmodemeinstellungen Einstellungen_Funkmodem;

            /// <summary>
            /// Akkus im Receiver
            /// </summary>
            public Receiver_Akku Akku;

            /// <summary>
            /// Libellen im Receiver
            /// </summary>
            public Receiver_Libelle Libelle;

            /// <summary>
            /// Flag für nur verbaute FM Module
            /// </summary>
            public bool OnlyForAltus_Funkmodem;

            /// <summary>
            /// Positionsmode des Receivers (Basis oder Rover)
            /// </summary>
            public ePositionMode Position_Mode;

            public String SN_Receiver;
        }
        public struct Receiver_Korrekturdatendienst
        {
            public Receiver_Sim Sim;
            public String Adresse;
            public int Port;
            public String Login;
            public String Password;
            public String Mountpoint;
        }
        public struct Receiver_Sim
        {
            public String APN;
            public int Pin;
        }
        public struct Receiver_Funkmodemeinstellungen
        {
            public String Typ;
            public eRadioProtocol Protokoll;
            public int AktiverKanal;
            public eSensitivity Sensitivity;
            public eModulation Modulation;
            /// <summary>
            /// Filled by Parser_Funkmodem_Funkkanalliste and searched by Parser_Funkmodem_Funkkanal
            /// to turn an RX frequency into AktiverKanal.
            /// </summary>
            public List<Receiver_Funkmodemkanal> Kanalliste;
        }
        public struct Receiver_Funkmodemkanal
        {
            public int Kanal;
            /// <summary>
            /// Compared with == against a freshly parsed value, so it must be stored exactly as
            /// parsed. TX is set to 0 by the parser when the parsed value is 448.00 or above.
            /// </summary>
            public double RX;
            public double TX;
        }
        public struct Receiver_Akku
        {
            public int AkkuInVerwendung;
            public int Akku_1;
            public int Akku_2;
        }
        public struct Receiver_Libelle
        {
            public bool HasEBM;
            public Double X;
            public Double Y;
        }
    }
}
