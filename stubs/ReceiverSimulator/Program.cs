// Stand-in for a GNSS receiver (a device): plays a Septentrio receiver with radio modem (MiraQLX_3G) or a
// Spectra SP80 on 127.0.0.1, so that 010/011 can be run against it. See Empfaenger.cs.
using System;
using System.Globalization;
using System.Threading;

namespace ReceiverSimulator
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 5 || (args[1] != "MiraQLX_3G" && args[1] != "SP80"))
            {
                Console.WriteLine("ReceiverSimulator <port> <MiraQLX_3G|SP80> <latitude> <longitude> <altitude>");
                Console.WriteLine("  e.g. ReceiverSimulator 4001 MiraQLX_3G 48.1173 11.5167 545.4");
                return 1;
            }
            CultureInfo ci = CultureInfo.InvariantCulture;
            Empfaenger clEmpfaenger = new Empfaenger(args[1], double.Parse(args[2], ci), double.Parse(args[3], ci), double.Parse(args[4], ci));
            clEmpfaenger.OnBefehl += (s, csBefehl) => Console.WriteLine("<- " + csBefehl);
            int nPort = clEmpfaenger.Starten(int.Parse(args[0]));
            Console.WriteLine(args[1] + " on 127.0.0.1:" + nPort + ", Ctrl+C ends");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
