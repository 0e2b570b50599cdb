using System.Drawing;
using aldenor.Language;
using QuanoRio;
using Util;
using Xunit;

namespace Tests.QuanoRio
{
    // The plain classes of the timed height measurement: its statistics, its progress bar and its texts.
    // With the other Windows Forms tests, alone (Formulare.Sammlung).
    [Collection(Formulare.Sammlung)]
    public class QuanoRioTests
    {
        [Fact]
        public void RunningStdDev_Push_Pop_Mean_StandardDeviation()
        {
            RunningStdDev.Clear();
            RunningStdDev.Push(100.00);
            RunningStdDev.Push(100.01);
            RunningStdDev.Push(100.005);
            Assert.Equal(100.005, RunningStdDev.Mean(), 9);
            Assert.Equal(0.005, RunningStdDev.StandardDeviation(), 9);

            // A reading that lifts the spread over the panel's 0.02 m is pushed, then popped again.
            RunningStdDev.Push(100.2);
            Assert.Equal(0.097585, RunningStdDev.StandardDeviation(), 6);
            RunningStdDev.Pop(100.2);
            Assert.Equal(100.005, RunningStdDev.Mean(), 9);
            Assert.Equal(0.005, RunningStdDev.StandardDeviation(), 9);

            // Clear starts a new series: one value has no spread.
            RunningStdDev.Clear();
            RunningStdDev.Push(7.5);
            Assert.Equal(7.5, RunningStdDev.Mean());
            Assert.Equal(0, RunningStdDev.StandardDeviation());
        }

        [Fact]
        public void NewProgressBar_Paints_Its_Share()
        {
            using (NewProgressBar clBar = new NewProgressBar() { Width = 260, Height = 20, Maximum = 15, Value = 5 })
            using (Bitmap clBild = new Bitmap(260, 20))
            {
                clBar.BackColor = Color.White;
                clBar.ForeColor = Color.FromArgb(255, 0, 176, 80);
                clBar.DrawToBitmap(clBild, new Rectangle(0, 0, 260, 20));

                // 5 of 15 of the 256 px inside the 2 px frame, x 2 to 86: a vertical gradient from the
                // BackColor to the green (Mono draws its own plain bar beneath, not in that gradient).
                Color clMitte = clBild.GetPixel(40, 10);
                Color clUnten = clBild.GetPixel(40, 17);
                Assert.True(clMitte.R > 90 && clMitte.G > 190 && clMitte.B > 130, clMitte.ToString());
                Assert.True(clUnten.R < 40 && clUnten.G > 160, clUnten.ToString());
                Assert.Equal(clMitte, clBild.GetPixel(3, 10));
                Assert.Equal(clMitte, clBild.GetPixel(86, 10));
                Assert.NotEqual(clMitte, clBild.GetPixel(88, 10));
                Assert.NotEqual(clMitte, clBild.GetPixel(200, 10));
            }
        }

        [Fact]
        public void Translation_Known_And_Unknown_Key()
        {
            Translation.SetLanguage(eAldenorLanguage.utf8);
            Assert.Equal("Verbleibend", Translation.Translate("Glossar_Verbleibend", "Fehler"));
            Assert.Equal("{0} erfolgreich abgeschlossen.", Translation.Translate("INFO_ActionErfolgreichAbgeschlossen", "x"));
            Assert.Equal("Vorgabe", Translation.Translate("Kein_Schluessel", "Vorgabe"));
        }
    }
}
