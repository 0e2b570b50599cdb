/*
 * Edits corner flags at design time and loads, converts, stores and checks named connection
 * parameter sets. Two UITypeEditor subclasses let a property grid edit a Corners value by ticking
 * corner names in a checked list box. DatenListe keeps named Daten sets in a serializable
 * dictionary and reads or writes them as one XML file. Daten.DatenPruefen moves an older copy of
 * that file into place and loads it through DatenLesen, which converts a single-set file into the
 * list format or falls back to DatenListe.Lesen. It then checks that the active set is complete.
 * The data code shares its state through Connector.Daten (ParameterListe, Parameter, ListeNamen).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using obmeno.Util;

namespace DorraNix
{
    
    public class RoundCornersEditor : UITypeEditor
    {
        
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // DropDown makes the property grid show an arrow button that opens the checked list
            // under the property.
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Any value that is not a Corners, or a call without a service provider, is handed
            // back unchanged.
            if (value.GetType() != typeof(Corners) || provider == null) return value;
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                CheckedListBox lb = new CheckedListBox();
                lb.BorderStyle = BorderStyle.None;
                lb.CheckOnClick = true;
                // Each item starts ticked when its flag is set in the edited button's current
                // RoundCorners; the item texts must equal Corners member names so Enum.Parse can
                // map them back.
                lb.Items.Add("TopLeft", (((CustomButton)context.Instance).RoundCorners & Corners.TopLeft) == Corners.TopLeft);
                lb.Items.Add("TopRight", (((CustomButton)context.Instance).RoundCorners & Corners.TopRight) == Corners.TopRight);
                lb.Items.Add("BottomLeft", (((CustomButton)context.Instance).RoundCorners & Corners.BottomLeft) == Corners.BottomLeft);
                lb.Items.Add("BottomRight", (((CustomButton)context.Instance).RoundCorners & Corners.BottomRight) == Corners.BottomRight);
                // DropDownControl blocks until the user closes the drop-down, so the ticks are
                // read only after editing has finished.
                editorService.DropDownControl(lb);
                Corners ret = Corners.None;
                foreach (object item in lb.CheckedItems)
                {
                    // Each ticked name is ORed in, so ticking TopLeft and BottomRight gives
                    // TopLeft | BottomRight, and ticking nothing leaves Corners.None.
                    ret |= (Corners)Enum.Parse(typeof(Corners), item.ToString());
                }
                lb.Dispose();
                editorService.CloseDropDown();
                return ret;
            }
            else return value;
        }
    }

    public class MarkCornersEditor : UITypeEditor
    {
        
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
            
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Same steps as RoundCornersEditor.EditValue: unchanged value on a wrong type or
            // missing provider, otherwise the ticked names are ORed into a new Corners.
            if (value.GetType() != typeof(Corners) || provider == null) return value;
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                CheckedListBox lb = new CheckedListBox();
                lb.BorderStyle = BorderStyle.None;
                lb.CheckOnClick = true;
                lb.Items.Add("TopLeft", (((CustomButton)context.Instance).RoundCorners & Corners.TopLeft) == Corners.TopLeft);
                lb.Items.Add("TopRight", (((CustomButton)context.Instance).RoundCorners & Corners.TopRight) == Corners.TopRight);
                lb.Items.Add("BottomLeft", (((CustomButton)context.Instance).RoundCorners & Corners.BottomLeft) == Corners.BottomLeft);
                lb.Items.Add("BottomRight", (((CustomButton)context.Instance).RoundCorners & Corners.BottomRight) == Corners.BottomRight);
                editorService.DropDownControl(lb);
                Corners ret = Corners.None;
                foreach (object item in lb.CheckedItems)
                {
                    ret |= (Corners)Enum.Parse(typeof(Corners), item.ToString());
                }
                lb.Dispose();
                editorService.CloseDropDown();
                return ret;
            }
            else return value;
        }
    }

    // ParameterListe
    public class DatenListe
    {
        /// <summary>
        /// Key in Liste of the set that Lesen makes the active Connector.Daten.Parameter.
        /// </summary>
        public string LetzteAuswahl { get; set; }
        /// <summary>
        /// Maps each set name to its parameters; the whole object, including this dictionary, is
        /// what Lesen and Schreiben move to and from the XML file.
        /// </summary>
        public SerializableDictionary<string, Daten> Liste = new SerializableDictionary<string, Daten>();
        
        /// <summary>
        /// Throws if alterName is missing or neuerName already exists. In the second case the entry
        /// stays under the old name. The last selection follows the rename.
        /// </summary>
        public static void Umbenennen(string alterName, string neuerName)
        {
            Daten entry = Connector.Daten.ParameterListe.Liste[alterName];
            // With equal names nothing is re-added, since Add would throw on the existing key.
            if (alterName != neuerName)
            {
                Connector.Daten.ParameterListe.Liste.Add(neuerName, entry);
                Connector.Daten.ParameterListe.Liste.Remove(alterName);
            }

            if (Connector.Daten.ParameterListe.LetzteAuswahl == alterName)
            {
                Connector.Daten.ParameterListe.LetzteAuswahl = neuerName;
            }
        }

        public static void Lesen()
        {
            // Replaces the whole shared ParameterListe with the file contents rather than merging
            // into it.
            Connector.Daten.ParameterListe = obmeno.Util.Cl_XmlSerDeser<DatenListe>.DeserializeXMLFile("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml");
            if (!String.IsNullOrEmpty(Connector.Daten.ParameterListe.LetzteAuswahl))
            {
                // The indexer throws if the stored selection names no entry; with no selection
                // Parameter keeps its earlier value.
                Connector.Daten.Parameter = Connector.Daten.ParameterListe.Liste[Connector.Daten.ParameterListe.LetzteAuswahl];
            }

            // neue Daten in Liste umfüllen

            Connector.Daten.ListeNamen = new List<string>();
            // ListeNamen is rebuilt from scratch in the dictionary's enumeration order, so it
            // matches the freshly read list.
            foreach (KeyValuePair<string, Daten> entry in Connector.Daten.ParameterListe.Liste)
            {
                Connector.Daten.ListeNamen.Add(entry.Key);
            }
        }
        public static void Schreiben()
        {
            // Writes the shared ParameterListe over the existing file.
            obmeno.Util.Cl_XmlSerDeser<DatenListe>.SerializeXmlFile("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml", Connector.Daten.ParameterListe);
        }
    }

    // einzelne Parameter
    public class Daten
    {
        public string Mountpoint { get; set; }
        public string Adresse { get; set; }
        public Int32 Port { get; set; }
        public string User { get; set; }
        public string Passwort { get; set; }
        public bool Aktiv { get; set; }
        public bool Flatrate { get; set; }

        public bool Seriell { get; set; }
        public string COMPort { get; set; }
        public Int32 BaudRate { get; set; }

        public bool TCPIP { get; set; }
        public string IPAdresse { get; set; }
        public Int32 IPPort { get; set; }

        public bool Loggen { get; set; }

        /// <summary>
        /// Set by DatenPruefen to show the check has run; Ok keeps its result.
        /// </summary>
        public static bool DatenGeprueft { get; set; }
        public static bool Ok { get; set; }

        public static void DatenLesen()         // aus alter Version
        {
            System.Xml.Serialization.XmlSerializer mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(Daten));
            // The reader is opened before the try, so a missing file throws to the caller instead
            // of reaching the fallback.
            System.IO.TextReader myFileStream = new System.IO.StreamReader("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml");

            try
            {
                // Succeeds only when the file holds a single Daten, the format of the older
                // single-set file.
                Connector.Daten.Parameter = (Daten)mySerializer.Deserialize(myFileStream);
                myFileStream.Close();

                // Konvertierung in neues Format
                Connector.Daten.ParameterListe.LetzteAuswahl = "automatisch angelegt";
                // The old single set becomes the list's only added entry and the selected one, and
                // Schreiben then rewrites the file in the list format.
                Connector.Daten.ParameterListe.Liste.Add(Connector.Daten.ParameterListe.LetzteAuswahl, Connector.Daten.Parameter);
                DatenListe.Schreiben();
            }
            catch
            {
                // A file that does not read as a single Daten is treated as already in the list
                // format and read by Lesen instead.
                myFileStream.Close();
                DatenListe.Lesen();
            }
        }
        public static bool DatenPruefen()
        {
            bool Ergebnis = false;
            if (!System.IO.Directory.Exists("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\Log\\"))
            {
                System.IO.Directory.CreateDirectory("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\Log\\");
            }
            // A file at the older location is moved into the data folder if none is there yet;
            // otherwise the older copy is deleted and the one in the folder wins.
            if (System.IO.File.Exists("C:\\obmeno-pilot-data\\KorrekturdatenParameter.xml"))
            {
                if (!System.IO.File.Exists("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml"))
                    System.IO.File.Move("C:\\obmeno-pilot-data\\KorrekturdatenParameter.xml", "C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml");
                else
                    System.IO.File.Delete("C:\\obmeno-pilot-data\\KorrekturdatenParameter.xml");
            }

            if (System.IO.File.Exists("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\KorrekturdatenParameter.xml"))
            {
                DatenLesen();

                // Guards the field checks below, which would throw on a null Parameter.
                if (Connector.Daten.Parameter == null)
                {
                    Connector.Daten.Parameter = new Daten();
                }
                // Non-short-circuit & still evaluates every operand, and the result holds only
                // when all five are set; a Port of 0 alone makes it false.
                if (!String.IsNullOrEmpty(Connector.Daten.Parameter.Mountpoint) &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.Adresse) &
                    Connector.Daten.Parameter.Port != 0 &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.User) &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.Passwort))
                {
                    Ergebnis = true;
                }
            }
            else
            {
                // With no file present, the current list is written out to create it and then read
                // back through DatenLesen; a new Daten has empty strings and Port 0, so it fails
                // the check unless reading replaced Parameter.
                Connector.Daten.Parameter = new Daten();
                DatenListe.Schreiben();
                DatenLesen();

                if (!String.IsNullOrEmpty(Connector.Daten.Parameter.Mountpoint) &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.Adresse) &
                    Connector.Daten.Parameter.Port != 0 &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.User) &
                    !String.IsNullOrEmpty(Connector.Daten.Parameter.Passwort))
                {
                    Ergebnis = true;
                }
            }
            DatenGeprueft = true;
            Ok = Ergebnis;

            return Ergebnis;
        }
    }
}
