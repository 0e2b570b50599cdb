/*
 * Shows the message box, the numeric and alphabetic keyboards and the translation helper, and
 * answers them through Beantworten by clicking named buttons. The collection attribute keeps these
 * tests from running in parallel with the timed network tests. The message box checks map each
 * layout and button to the DialogResult it returns. The keyboard checks show that text is written
 * only on OK and survives a cancel. The language checks cover lookup, defaults, fallback and
 * translating a control tree.
 */
using System.Drawing;
using System.Windows.Forms;
using OBMENOMessageBoxen;
using OBMENOTastatur;
using OBMENO_Sprache;
using Xunit;
using static Tests.Formulare;

namespace Tests.OBMENOFormulare
{
    [Collection(Formulare.Sammlung)]
    public class ObmenoFormulareTests
    {
        /// <summary>
        /// Builds a German box with the given layout and clicks the named button on the first
        /// visible form. It returns what ShowDialog yields, and the using disposes the box once the
        /// modal loop ends.
        /// </summary>
        static DialogResult Antwort(ButLayout layout, string button, string code)
        {
            using (ObmenoMessageBox box = new ObmenoMessageBox(MsgTitle.Frage, layout, "?", Point.Empty, Size.Empty, code))
                return Beantworten(f => { Klick(f, button); return true; }, () => box.ShowDialog());
        }

        [Fact]
        public void MessageBoxAntwortetWieDieAufruferPruefen()
        {
            // For tYN and btl_NeinJa the yes button yields OK, not Yes.
            Assert.Equal(DialogResult.OK, Antwort(ButLayout.tYN, "BTN_Ja", "de-DE"));
            Assert.Equal(DialogResult.OK, Antwort(ButLayout.btl_NeinJa, "BTN_Ja", "de-DE"));
            Assert.Equal(DialogResult.No, Antwort(ButLayout.YesNo, "BTN_Nein", "de-DE"));
            Assert.Equal(DialogResult.Retry, Antwort(ButLayout.OkRetryCancel, "BTN_Wiederholen", "de-DE"));
            Assert.Equal(DialogResult.Cancel, Antwort(ButLayout.btl_OKAbbrechen, "BTN_Abbrechen", "de-DE"));
            // With code en-US, both the title and the button text come out in English.
            using (ObmenoMessageBox box = new ObmenoMessageBox(MsgTitle.Frage, ButLayout.YesNoButton, "?", 0, 0, "en-US"))
            {
                Assert.Equal("Question", box.Text);
                Assert.Equal("Yes", Control<Button>(box, "BTN_Ja").Text);
            }
        }

        [Fact]
        public void TastaturenSchreibenErstBeiOK()
        {
            TextBox hoehe = new TextBox { Text = "9" };
            DialogResult ergebnis = Beantworten(f =>
            {
                // Trace: the first delete clears "9", then 1, "." and 5 give "1.5", delete drops
                // the last character to leave "1.", and 2 makes "1.2".
                foreach (string taste in new[] { "BTN_Loeschen", "1", ".", "5", "BTN_Loeschen", "2" })
                    Klick(f, taste);
                Klick(f, "BTN_OK");
                return true;
            }, () => new TastaturNum(hoehe, true).ShowDialog());
            Assert.Equal(DialogResult.OK, ergebnis);
            // The bound TextBox gets the typed text only because the dialog closed with OK.
            Assert.Equal("1.2", hoehe.Text);

            // Shift is toggled on for a and off again before b, so the result is "Ab c".
            Assert.Equal("Ab c", Beantworten(f => { foreach (string t in new[] { "BTN_Umschalt", "a", "BTN_Umschalt", "b", "BTN_Leer", "c", "BTN_OK" }) Klick(f, t); return true; },
                () => TastaturAlpha.Eingabe("", "de-DE")));
            // Typing x and then cancelling returns the starting text "alt" unchanged.
            Assert.Equal("alt", Beantworten(f => { Klick(f, "x"); Klick(f, "BTN_Abbruch"); return true; }, () => TastaturAlpha.Eingabe("alt", "de-DE")));
        }

        [Fact]
        public void SpracheAusDerDateiMitRueckfall()
        {
            FRM_Sprache sprache = new FRM_Sprache();
            // Texts below are looked up for this DLLName in the language set by Code.
            sprache.DLLName = "Korrekturdaten";
            sprache.Code = "en-US";
            Assert.Equal("wrong login/password", sprache.UebersetzeText("ERR_Login"));
            Assert.Equal("Mountpoint", sprache.UebersetzeText("LBL_Mountpoint", "Mountpoint"));
            // An unknown key with no default comes back as the key itself.
            Assert.Equal("KEIN_TEXT", sprache.UebersetzeText("KEIN_TEXT"));
            // The format "Der Layer {0}" is filled with "A" and " fehlt" is appended.
            Assert.Equal("Der Layer A fehlt", sprache.UebersetzeText("", "Layer_TXT4", " fehlt", "Der Layer {0}", "A"));
            sprache.Code = "fr-FR";
            // fr-FR has no texts, so the lookup falls back to the German one.
            Assert.Equal("falsches Login/Passwort", sprache.UebersetzeText("ERR_Login"));

            GroupBox gruppe = new GroupBox { Name = "GRP_Verbindungstest", Text = "x" };
            // The "nichtuebersetzen" Tag keeps "y"; the group and the address label get English
            // texts chosen by their control names.
            Label kopf = new Label { Name = "LBL_Kopf", Text = "y", Tag = "nichtuebersetzen" };
            Label adresse = new Label { Name = "LBL_Adresse", Text = "Adresse" };
            gruppe.Controls.Add(kopf);
            gruppe.Controls.Add(adresse);
            sprache.Code = "en-US";
            sprache.UebersetzeObjekt(gruppe);
            Assert.Equal(new[] { "Connection test", "y", "Address" }, new[] { gruppe.Text, kopf.Text, adresse.Text });
        }
    }
}
