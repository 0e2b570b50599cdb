using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Threading;

namespace obmeno.Util
{
    /// <summary>
    /// Prüft, ob der Rechner an einem Netzwerk hängt (eine Schnittstelle außer Loopback ist aktiv).
    /// </summary>
    public static class CheckInternetConnection
    {
        /// <summary>
        /// Wartet bis zu nWartezeit Millisekunden auf ein verfügbares Netzwerk.
        /// </summary>
        public static bool GetStatus(int nWartezeit)
        {
            Stopwatch clUhr = Stopwatch.StartNew();
            while (!NetworkInterface.GetIsNetworkAvailable())
            {
                if (clUhr.ElapsedMilliseconds >= nWartezeit)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
