// Example host for 010 and 011: connects to a receiver, identifies it, reads its settings and prints
// them, then prints the GGA fixes for a few seconds.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Threading;
using obmeno.COM_TCP;
using obmeno.Receiver.GNSS;
using obmeno.Receiver.Konfig;

namespace ReceiverExample
{
    class Program
    {
        static int Main(string[] args)
        {
            IPAddress clIP;
            // Exit code 1 means bad arguments, and 2 means the receiver could not be identified.
            if (args.Length < 2)
            {
                Console.WriteLine("Receiver <host> <port>   or   Receiver <serial port> <baud>");
                return 1;
            }
            // An IP address selects TCP, and anything else is taken as a serial port name.
            // int.Parse throws on a port or baud rate that is not a number.
            Connection clConnection = IPAddress.TryParse(args[0], out clIP)
                ? new Connection(clIP, int.Parse(args[1]))
                : new Connection(args[0], int.Parse(args[1]));

            CL_Receiver clReceiver = new CL_Receiver();
            CL_GNSS clGNSS = new CL_GNSS();
            // The handlers are wired before the first query so that its reply is not missed.
            clConnection.OnReceiving += clReceiver.Connection_OnReceiving_Data;
            clConnection.OnReceiving += clGNSS.Connection_OnReceiving_NEMA;
            clReceiver.OnTransmitting += clConnection.Send;

            clReceiver.Receiver_Typ_Auslesen();
            Stopwatch clUhr = Stopwatch.StartNew();
            // Polls every 50 ms for up to 5 seconds. Without a reply the type stays Unkown.
            while (clReceiver.clReceiver.Receivertyp == eReceiverType.Unkown && clUhr.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
            CL_Receiver_Data.Receiver_Data Daten = clReceiver.clReceiver;
            Console.WriteLine("Receiver: " + Daten.Hersteller + " " + Daten.Receivertyp + ", firmware " + Daten.FW_Version + " " + Daten.SN_Receiver);
            if (Daten.Receivertyp == eReceiverType.Unkown)
            {
                clConnection.Close();
                return 2;
            }

            clReceiver.Receiver_Einstellungen_Auslesen();
            // This is a fixed wait, so settings that have not arrived are printed with their
            // previous values.
            Thread.Sleep(1000);
            Daten = clReceiver.clReceiver;
            Console.WriteLine("Correction source: " + Daten.Empfang_Korrekturdaten + ", mode: " + Daten.Position_Mode);
            Console.WriteLine("Radio modem: channel " + Daten.Einstellungen_Funkmodem.AktiverKanal + ", protocol " + Daten.Einstellungen_Funkmodem.Protokoll);
            if (Daten.Einstellungen_Funkmodem.Kanalliste != null)
                foreach (CL_Receiver_Data.Receiver_Funkmodemkanal clKanal in Daten.Einstellungen_Funkmodem.Kanalliste)
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  channel {0}: RX {1:0.0000} MHz, TX {2:0.0000} MHz", clKanal.Kanal, clKanal.RX, clKanal.TX));

            // The handler is attached only here, so fixes received earlier are not printed.
            clGNSS.OnChangeGGA += (s, e) => Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "GGA {0:HH:mm:ss.ff}  {1:0.0000000} {2:0.0000000} {3:0.000} m  {4}, {5} satellites",
                e.Response.Dt, e.Response.Latitude_Decimal, e.Response.Longitude_Decimal, e.Response.Altitude, e.Response.PositionType, e.Response.SatelliteCount));
            // Prints fixes for about 3 seconds, then closes.
            Thread.Sleep(3000);
            clConnection.Close();
            return 0;
        }
    }
}
