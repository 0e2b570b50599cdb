using System.Windows.Forms;

namespace OBMENOTastatur
{
    /// <summary>
    /// Letters, digits and the signs of addresses and names.
    /// </summary>
    public class TastaturAlpha : neueTastatur
    {
        public static void Eingabe(TextBox Textfeld, string Code)
        {
            Eingabe(new TastaturAlpha(), Textfeld, Code);
        }

        /// <summary>
        /// The entered text; Vorgabe when the keyboard is cancelled.
        /// </summary>
        public static string Eingabe(string Vorgabe, string Code)
        {
            using (TextBox Textfeld = new TextBox())
            {
                Textfeld.Text = Vorgabe;
                Eingabe(Textfeld, Code);
                return Textfeld.Text;
            }
        }
    }

    /// <summary>
    /// The alphanumeric keys and a row of further signs.
    /// </summary>
    public class TastaturKomplett : neueTastatur
    {
        public TastaturKomplett()
        {
            WelchesLayout = TastaturLayout.Komplett;
        }

        public static void Eingabe(TextBox Textfeld, string Code)
        {
            Eingabe(new TastaturKomplett(), Textfeld, Code);
        }
    }

    /// <summary>
    /// Digits; with Dezimalzahl also the decimal point and the minus sign.
    /// </summary>
    public class TastaturNum : neueTastatur
    {
        public TastaturNum(TextBox Textfeld, bool Dezimalzahl)
        {
            WelchesLayout = TastaturLayout.Num;
            WelcheTextbox = Textfeld;
            MitTextAnzeige = true;
            this.Dezimalzahl = Dezimalzahl;
        }

        public static void Eingabe(TextBox Textfeld, string Code)
        {
            Eingabe(new TastaturNum(Textfeld, false), Textfeld, Code);
        }
    }
}
