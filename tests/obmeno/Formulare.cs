using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests of screens and of the part's process-wide state (working directory, port 2707) run alone,
    /// after the others: a Windows Forms start-up beside them slows their timed network waits.
    /// </summary>
    [CollectionDefinition(Formulare.Sammlung, DisableParallelization = true)]
    public class FormulareSammlung { }

    /// <summary>
    /// Drives modal Windows Forms screens: while zeigen runs, every open form is offered to antwort
    /// (once, until antwort takes it), which clicks or types in it like a user.
    /// </summary>
    static class Formulare
    {
        public const string Sammlung = "Windows Forms";

        public static T Beantworten<T>(Func<Form, bool> antwort, Func<T> zeigen)
        {
            HashSet<Form> erledigt = new HashSet<Form>();
            using (Timer uhr = new Timer { Interval = 100 })
            {
                uhr.Tick += (s, e) =>
                {
                    // Answered through BeginInvoke, so that the timer goes on ticking inside the
                    // modal loops that an answer opens.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Visible && erledigt.Add(f))
                            f.BeginInvoke((Action)(() => { if (!antwort(f)) erledigt.Remove(f); }));
                };
                uhr.Start();
                return zeigen();
            }
        }

        public static T Control<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true).Single();
        }

        public static void Klick(Control c, string name)
        {
            Control<Button>(c, name).PerformClick();
        }

        /// <summary>
        /// A user's tap on a control that is no button (the dialogs open their keyboards on Click).
        /// </summary>
        public static void Tippen(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Processes the form's events until bedingung holds or the seconds are over.
        /// </summary>
        public static bool Warten(Func<bool> bedingung, double sekunden)
        {
            DateTime ende = DateTime.Now.AddSeconds(sekunden);
            bool erfuellt;
            while (!(erfuellt = bedingung()) && DateTime.Now < ende)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return erfuellt;
        }
    }
}
