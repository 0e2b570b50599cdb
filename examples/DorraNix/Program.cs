// Example of 006 DorraNix, doing the host program's part: it opens the NTRIP dialog (choose or edit a
// profile; OK saves it), then relays correction data for the chosen profile between a GNSS receiver
// and the caster, and serves 127.0.0.1:2707, until Enter.
// Usage: DorraNixBeispiel <receiver host> <receiver port> | <serial port> <baud>  [<caster host> <caster port>]
// A caster given here is written into the chosen profile before the relay starts.
using System;
using System.Drawing;
using System.Net;
using System.Threading;
using DorraNix;
using obmeno.Util;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        if (args.Length != 2 && args.Length != 4)
        {
            Console.WriteLine("DorraNixBeispiel <receiver host> <receiver port> | <serial port> <baud>  [<caster host> <caster port>]");
            Environment.Exit(1);
        }
        NTRIP.Parameter("", new Point(0, 0), "de-DE");

        DatenListe Profile = Cl_XmlSerDeser<DatenListe>.DeserializeXMLFile(Konstante.ParameterDatei);
        string csDienst = Profile.LetzteAuswahl;
        if (args.Length == 4 && csDienst != null)
        {
            Profile.Liste[csDienst].Adresse = args[2];
            Profile.Liste[csDienst].Port = int.Parse(args[3]);
            Cl_XmlSerDeser<DatenListe>.SerializeXmlFile(Konstante.ParameterDatei, Profile);
        }

        IPAddress Adresse;
        Kommunikation.Verbindungsart Art = IPAddress.TryParse(args[0], out Adresse) ? Kommunikation.Verbindungsart.TcpIp : Kommunikation.Verbindungsart.Seriell;
        Kommunikation Relais = new Kommunikation("de-DE");
        if (csDienst == null || !Relais.Starten(args[0], int.Parse(args[1]), Art, csDienst))
        {
            Console.WriteLine("Kein vollständiges Profil gewählt.");
            Environment.Exit(2);
        }
        Console.WriteLine("Profil " + csDienst + ": Empfänger " + args[0] + ":" + args[1] + ", Enter beendet.");
        Thread Eingabe = new Thread(() => Console.ReadLine());
        Eingabe.Start();
        while (!Eingabe.Join(1000))
            Console.WriteLine("Empfänger {0}  NTRIP {1}  2707 {2}  {3}", Relais.RoverStatus, Relais.NTRIPStatus, Relais.GGAStatus, Relais.NTRIPFehler == 0 ? "" : Relais.NTRIPFehlermeldung);
        Kommunikation.UebertragungBeenden();
    }
}
