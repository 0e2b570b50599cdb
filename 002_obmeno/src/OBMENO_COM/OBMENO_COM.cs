using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;

namespace OBMENO_COM
{
    public class OBMENO_COM
    {
        /// <summary>
        /// The serial ports of this computer: key the port name (without spaces), value its
        /// description, the device behind it. On Windows that is the device name from
        /// HARDWARE\DEVICEMAP\SERIALCOMM, elsewhere the driver of /sys/class/tty/&lt;name&gt;; empty when
        /// neither is known.
        /// </summary>
        public Dictionary<string, string> Liste()
        {
            Dictionary<string, string> dictBeschreibung = new Dictionary<string, string>();
            using (RegistryKey SerialComm = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM"))
            {
                if (SerialComm != null)
                    foreach (string csGeraet in SerialComm.GetValueNames())
                        dictBeschreibung[SerialComm.GetValue(csGeraet).ToString()] = csGeraet;
            }

            Dictionary<string, string> dictPorts = new Dictionary<string, string>();
            foreach (string csPort in SerialPort.GetPortNames())
            {
                string csBeschreibung;
                if (!dictBeschreibung.TryGetValue(csPort, out csBeschreibung))
                    csBeschreibung = Treiber(Path.GetFileName(csPort));
                dictPorts[csPort] = csBeschreibung;
            }
            return dictPorts;
        }

        private static string Treiber(string csGeraet)
        {
            string csUevent = "/sys/class/tty/" + csGeraet + "/device/uevent";
            if (File.Exists(csUevent))
                foreach (string csZeile in File.ReadAllLines(csUevent))
                    if (csZeile.StartsWith("DRIVER="))
                        return csZeile.Substring(7);
            return string.Empty;
        }
    }
}
