using System.Collections.Generic;
using System.IO.Ports;
using Microsoft.Win32;

namespace OBMENO_COM
{
    public class OBMENO_COM
    {
        /// <summary>
        /// The serial ports of this computer: key the port name (without spaces), value its
        /// description, the device name from HARDWARE\DEVICEMAP\SERIALCOMM (empty for a port without an
        /// entry there).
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
                    csBeschreibung = string.Empty;
                dictPorts[csPort] = csBeschreibung;
            }
            return dictPorts;
        }
    }
}
