/*
 * Lets XmlSerializer save and load a dictionary by walking the XML by hand. WriteXml writes only
 * the entries, inside the wrapper element that the calling serializer supplies. ReadXml consumes
 * that wrapper itself, reading entries until its end tag. The two methods must keep the same item,
 * key, value order, because ReadXml expects exactly what WriteXml produces.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace obmeno.Util
{
    /// <summary>
    /// Ein Dictionary, das der XmlSerializer schreiben und lesen kann. Jeder Eintrag steht als
    /// &lt;item&gt;&lt;key&gt;…&lt;/key&gt;&lt;value&gt;…&lt;/value&gt;&lt;/item&gt;; Schlüssel und Wert
    /// schreibt je ein XmlSerializer ihres Typs.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer clKeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer clValueSerializer = new XmlSerializer(typeof(TValue));

            // IsEmptyElement must be read before Read moves past the start tag; a self-closing
            // wrapper has no end tag, so the method returns before the final ReadEndElement.
            bool bLeer = reader.IsEmptyElement;
            reader.Read();
            if (bLeer)
                return;

            // MoveToContent skips whitespace; the loop stops at the wrapper's end tag, which is
            // not an element.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey Key = (TKey)clKeySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue Value = (TValue)clValueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Entries are added to whatever the dictionary already holds; a key that appears
                // twice makes Add throw.
                this.Add(Key, Value);

                reader.ReadEndElement();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer clKeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer clValueSerializer = new XmlSerializer(typeof(TValue));

            foreach (KeyValuePair<TKey, TValue> Eintrag in this)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                clKeySerializer.Serialize(writer, Eintrag.Key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                clValueSerializer.Serialize(writer, Eintrag.Value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
