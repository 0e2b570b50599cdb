using System.Collections.Generic;
using obmeno.Util;

namespace ZendeTra
{
    /// <summary>
    /// Inhalt der Gruppendatei: Gruppenname → die Layer der Gruppe (XmlSerializer).
    /// </summary>
    public class LayerCombi : SerializableDictionary<string, einEintrag>
    {
    }

    /// <summary>
    /// Eine Layer-Gruppe: die Namen ihrer Layer
    /// </summary>
    public class einEintrag
    {
        public List<string> LayerListe { get; set; } = new List<string>();
    }
}
