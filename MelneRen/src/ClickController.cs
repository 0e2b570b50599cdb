using System;
using System.Collections.Generic;

namespace MelneRen
{
    /// <summary>
    /// Entprellt die Berührungen am Touch-Bildschirm: ein zweites Ereignis desselben Eintrags
    /// (Tag) kurz nach dem ersten gilt als schon geklickt.
    /// </summary>
    public class ClickController
    {
        private const double dSperrzeit_ms = 500;

        private static readonly Dictionary<string, DateTime> m_dictLetzterKlick = new Dictionary<string, DateTime>();

        /// <summary>
        /// true, wenn der Eintrag vor weniger als 500 ms schon geklickt wurde; sonst wird der
        /// Klick gemerkt und false zurückgegeben.
        /// </summary>
        public static bool alreadyClicked(string csTag)
        {
            DateTime dtJetzt = DateTime.Now;
            DateTime dtLetzter;
            if (m_dictLetzterKlick.TryGetValue(csTag, out dtLetzter) && (dtJetzt - dtLetzter).TotalMilliseconds < dSperrzeit_ms)
                return true;

            m_dictLetzterKlick[csTag] = dtJetzt;
            return false;
        }
    }
}
