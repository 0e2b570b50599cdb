/*
 * Tests the layer dialog Layer against a small drawing built afresh for each test, with each test
 * body run through Ui on its own STA thread. Static Maincontroller.Daten settings are reset in the
 * constructor, so a test that switches to PC mode or sets a plan directory leaves nothing behind
 * for the next one. Dialogs are opened either modelessly through Oeffnen, which waits until rows
 * exist, or modally through Layer.Anzeigen inside Beantworten. Any modal screen a step opens
 * (message box, neueTastatur keyboard, LinieFarbe, FRM_LayerGruppen) is answered by the handler
 * passed to Mit. Rows are found by layer or group name in PNL_Controls, and their buttons by
 * position.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBMENO_Controls;
using OBMENOMessageBoxen;
using OBMENOTastatur;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;
using ZendeTra;
using static Tests.Formulare;

namespace Tests.ZendeTra
{
    /// <summary>
    /// One collection with DisableParallelization makes xUnit run these tests one after another and
    /// not beside other collections, because they change the process-wide Maincontroller.Daten
    /// settings and open forms.
    /// </summary>
    [CollectionDefinition("ZendeTra", DisableParallelization = true)]
    public class ZendeTraSammlung { }

    /// <summary>
    /// The layer dialog on a stand-in drawing: layers "0", Achse, Boeschung (hidden), Kanal (a line and a filled
    /// circle on it), OBMENO_Pilot_Bagger and OBMENO_Pilot_DGM1; the filter shows Achse, Boeschung, Kanal and
    /// OBMENO_Pilot_DGM1. Row buttons: 0 active, 1 visible, 2 locked, 3 delete.
    /// </summary>
    [Collection("ZendeTra")]
    public class LayerTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test starts from an unchanged document
        /// with these layers and figures.
        /// </summary>
        readonly vdDocument doc = new vdDocument();
        /// <summary>
        /// Kept so tests can check, after dialog actions, whether the figure on Kanal was
        /// recoloured, reweighted or deleted.
        /// </summary>
        readonly vdLine linie;
        /// <summary>
        /// The solid-filled circle on Kanal: BTN_Schraffur hides it while the plain line stays
        /// visible, and deleting Kanal with its figures must delete it too.
        /// </summary>
        readonly vdCircle schraffur;

        public LayerTests()
        {
            // Reset before each test: later tests set IstEinPC to true and a plan directory, and
            // without this those values would change how the next dialog lists and renames layers.
            Maincontroller.Daten.LayerCombiListe = null;
            Maincontroller.Daten.PlanVerzeichniss = null;
            Maincontroller.Daten.IstEinPC = false;
            Maincontroller.Daten.OBMENOLayer = false;
            // NeuerLayerMitNameFarbeUndLinieWirdAktiv expects index 0 in LinieFarbe's line type
            // list to give this type.
            doc.LineTypes.AddItem(new vdLineType { Name = "DASHED" });
            // Layer "0" is not added here; the tests use it as the document's own layer, which has
            // no row in the dialog.
            foreach (string name in new[] { "Achse", "Boeschung", "Kanal", "OBMENO_Pilot_Bagger", "OBMENO_Pilot_DGM1" })
                doc.Layers.AddItem(new vdLayer(doc, name));
            // Boeschung starts hidden, which the eye button shows as image 6 where the visible
            // layers show 8, and which Abbruch must restore.
            L("Boeschung").Frozen = true;
            linie = new vdLine(doc, new gPoint(0, 0, 0), new gPoint(10, 0, 0)) { Layer = L("Kanal") };
            doc.Model.Entities.AddItem(linie);
            // Unlike the line, the circle is built without the document in its constructor, so it
            // is joined to doc before being added to the model.
            schraffur = new vdCircle { Radius = 2, Layer = L("Kanal"), HatchProperties = new vdHatchProperties { FillMode = VdConstFill.VdFillModeSolid } };
            schraffur.SetUnRegisterDocument(doc);
            doc.Model.Entities.AddItem(schraffur);
        }

        /// <summary>
        /// Looks up by current name: it returns null once a layer is deleted, and after a rename
        /// the old name no longer finds it.
        /// </summary>
        vdLayer L(string name) { return doc.Layers.FindName(name); }

        /// <summary>
        /// Runs the test on a thread of its own: under Mono a thread on which a test's forms lived closes the next
        /// test's modal screens at once.
        /// </summary>
        static void Ui(System.Action test)
        {
            // A failure inside the thread is caught and kept, because an exception escaping a
            // worker thread would not reach xUnit.
            System.Exception fehler = null;
            System.Threading.Thread thread = new System.Threading.Thread(() => { try { test(); } catch (System.Exception e) { fehler = e; } });
            // Windows Forms needs a single-threaded apartment for its forms and modal loops.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Rethrown on the test thread through ExceptionDispatchInfo, so the assertion's
            // original stack trace is kept.
            if (fehler != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(fehler).Throw();
        }

        /// <summary>
        /// Each row is a control in PNL_Controls named after its layer or group; for a name without
        /// a row Controls[name] gives null, and the callers then fail.
        /// </summary>
        static Control Zeile(Layer dlg, string name) { return Control<Panel>(dlg, "PNL_Controls").Controls[name]; }

        /// <summary>
        /// The names in display order, which the tests compare as whole lists to check filtering,
        /// sorting and group rows.
        /// </summary>
        static List<string> Zeilen(Layer dlg) { return Control<Panel>(dlg, "PNL_Controls").Controls.Cast<Control>().Select(c => c.Name).ToList(); }

        /// <summary>
        /// spalte counts only the row's CustomButtons; on a group row such as Bau, button 0 is the
        /// group's eye, not an active button.
        /// </summary>
        static CustomButton Knopf(Layer dlg, string name, int spalte) { return Zeile(dlg, name).Controls.OfType<CustomButton>().ElementAt(spalte); }

        /// <summary>
        /// Single fails the test if a row has no name field or more than one.
        /// </summary>
        static TextBox NameFeld(Layer dlg, string name) { return Zeile(dlg, name).Controls.OfType<TextBox>().Single(); }

        /// <summary>
        /// The properties are set before Show, so the first build of the rows already uses them;
        /// Warten then pumps events for up to 10 seconds until at least one row exists, and the
        /// caller disposes the dialog.
        /// </summary>
        Layer Oeffnen(bool ausCAD = false, string plan = null, bool sichtbar = true)
        {
            Layer dlg = new Layer(doc, false);
            dlg.AusCAD = ausCAD;
            dlg.SpalteSichtbar = sichtbar;
            dlg.PlanVerzeichniss = plan;
            dlg.Show();
            Assert.True(Warten(() => Zeilen(dlg).Count > 0, 10));
            return dlg;
        }

        /// <summary>Runs aktion while antwort answers the modal screens that it opens.</summary>
        static void Mit(System.Func<Form, bool> antwort, System.Action aktion)
        {
            // The action is wrapped into a Func returning 0 only because Beantworten needs a
            // result type.
            Beantworten(antwort, () => { aktion(); return 0; });
        }

        static System.Func<Form, bool> Box(string button)
        {
            // Returning false for any other form leaves it unanswered, so Beantworten offers it
            // again on a later tick and another kind of screen is never clicked by mistake.
            return f => { if (!(f is ObmenoMessageBox)) return false; Klick(f, button); return true; };
        }

        [Fact]
        public void AnzeigenZeigtDieGefiltertenLayerMitIhrenBildern()
        {
            // Layer.Anzeigen shows the dialog modally, so its contents are read inside the answer
            // handler and asserted only after it returns; the handler declines the form until rows
            // exist and then ends the modal loop with BTN_OK.
            Ui(() =>
            {
                List<string> zeilen = null;
                int[] augen = null;
                int bilder = 0;
                bool groesse = false;
                Beantworten(f =>
                {
                    Layer dlg = f as Layer;
                    if (dlg == null || Zeilen(dlg).Count == 0) return false;
                    zeilen = Zeilen(dlg);
                    augen = zeilen.Select(n => Knopf(dlg, n, 1).ImageIndex).ToArray();
                    bilder = Knopf(dlg, "Achse", 1).ImageList.Images.Count;
                    groesse = Control<PictureBox>(dlg, "PIC_Size").Image != null;
                    Klick(dlg, "BTN_OK");
                    return true;
                }, () => { Layer.Anzeigen(doc, false); return 0; });
                // "0" and OBMENO_Pilot_Bagger are left out by the filter.
                Assert.Equal(new[] { "Achse", "Boeschung", "Kanal", "OBMENO_Pilot_DGM1" }, zeilen);
                // Eye images in row order: 6 for the hidden Boeschung, 8 for each visible layer.
                Assert.Equal(new[] { 8, 6, 8, 8 }, augen);
                Assert.Equal(12, bilder);
                Assert.True(groesse);
            });
        }

        [Fact]
        public void AktivSichtbarGesperrtUndAbbruchStelltZurueck()
        {
            Ui(() =>
            {
                using (Layer dlg = Oeffnen())
                {
                    // Making the hidden Boeschung active also shows it, and its active button
                    // switches to image 1.
                    Knopf(dlg, "Boeschung", 0).PerformClick();
                    Assert.Same(L("Boeschung"), doc.ActiveLayer);
                    Assert.False(L("Boeschung").Frozen);
                    Assert.Equal(1, Knopf(dlg, "Boeschung", 0).ImageIndex);

                    Knopf(dlg, "Kanal", 1).PerformClick();
                    Assert.True(L("Kanal").Frozen);
                    // Boeschung is now active: its eye opens a message box, and after OK the layer
                    // stays visible.
                    Mit(Box("BTN_OK"), () => Knopf(dlg, "Boeschung", 1).PerformClick());
                    Assert.False(L("Boeschung").Frozen);
                    Knopf(dlg, "Achse", 2).PerformClick();
                    Assert.True(L("Achse").Lock);

                    // The first press shows all because Kanal was hidden; the second hides every
                    // listed layer except the active Boeschung.
                    Klick(dlg, "BTN_Sichtbar_Alle");
                    Assert.False(L("Kanal").Frozen);
                    Klick(dlg, "BTN_Sichtbar_Alle");
                    Assert.True(new[] { "Achse", "Kanal", "OBMENO_Pilot_DGM1" }.All(n => L(n).Frozen));
                    Assert.False(L("Boeschung").Frozen);
                    // Likewise the first press unlocks because Achse was locked, and the second
                    // locks all four listed layers.
                    Klick(dlg, "BTN_Gesperrt_Alle");
                    Assert.False(L("Achse").Lock);
                    Klick(dlg, "BTN_Gesperrt_Alle");
                    Assert.True(new[] { "Achse", "Boeschung", "Kanal", "OBMENO_Pilot_DGM1" }.All(n => L(n).Lock));

                    // a rename rebuilds the list; Abbruch still restores the states of the opening
                    Tippen(NameFeld(dlg, "Kanal"));
                    // The keyboard appends "2", so Kanal becomes Kanal2 and the rows are rebuilt
                    // before Abbruch.
                    Mit(f => { if (!(f is neueTastatur)) return false; Klick(f, "2"); Klick(f, "BTN_OK"); return true; }, () => Klick(dlg, "BTN_Layer_umbenennen"));
                    // Abbruch returns Cancel and puts visibility and locks back to their state at
                    // opening: Boeschung hidden again, Achse and OBMENO_Pilot_DGM1 visible, and
                    // the unlock check leaves out the renamed Kanal2.
                    Klick(dlg, "BTN_Abbruch");
                    Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
                    Assert.True(L("Boeschung").Frozen);
                    Assert.True(new[] { "Achse", "OBMENO_Pilot_DGM1" }.All(n => !L(n).Frozen));
                    Assert.True(doc.Layers.Where(l => l.Name != "Kanal2").All(l => !l.Lock));
                }

                // without the visible column the active button still shows the hidden layer
                doc.ActiveLayer = L("0");
                // SpalteSichtbar false hides the visible column only; Boeschung, hidden again by
                // Abbruch, is still activated and shown by button 0.
                using (Layer dlg = Oeffnen(sichtbar: false))
                {
                    Knopf(dlg, "Boeschung", 0).PerformClick();
                    Assert.Same(L("Boeschung"), doc.ActiveLayer);
                    Assert.False(L("Boeschung").Frozen);
                }
            });
        }

        [Fact]
        public void NeuerLayerMitNameFarbeUndLinieWirdAktiv()
        {
            Ui(() =>
            {
                using (Layer dlg = Oeffnen())
                {
                    // Opens the inputs for a new layer: TXT_neuer_Name, LBL_Farbe_Neu and
                    // BTN_neuer_Name_OK.
                    Klick(dlg, "BTN_neuer_Layer");
                    TextBox name = Control<TextBox>(dlg, "TXT_neuer_Name");
                    // a name that exists is refused
                    Mit(f =>
                    {
                        // BTN_Umschalt before "k" and again after it types "Kanal", a name that
                        // exists; the message box that follows is answered with Abbrechen.
                        if (f is neueTastatur) { foreach (string t in new[] { "BTN_Umschalt", "k", "BTN_Umschalt", "a", "n", "a", "l", "BTN_OK" }) Klick(f, t); return true; }
                        return Box("BTN_Abbrechen")(f);
                    }, () => Tippen(name));
                    Assert.Equal("", name.Text);

                    // Types "neu", a free name.
                    Mit(f => { if (!(f is neueTastatur)) return false; foreach (string t in new[] { "n", "e", "u", "BTN_OK" }) Klick(f, t); return true; }, () => Tippen(name));
                    // In LinieFarbe, colour button 1 gives red, line type index 0 gives DASHED and
                    // weight index 3 gives LW_50, as the assertions below check.
                    Mit(f =>
                    {
                        if (!(f is LinieFarbe)) return false;
                        Klick(f, "BTN_Farbe_1");
                        Control<ListBox>(f, "LST_LinienTyp").SelectedIndex = 0;
                        Control<ListBox>(f, "LST_LinienStaerke").SelectedIndex = 3;
                        Klick(f, "BTN_OK");
                        return true;
                    }, () => Tippen(Control<Label>(dlg, "LBL_Farbe_Neu")));
                    // Creating the layer makes it active and carries its weight and line type over
                    // to the document's active settings.
                    Klick(dlg, "BTN_neuer_Name_OK");

                    vdLayer neu = L("neu");
                    Assert.Same(neu, doc.ActiveLayer);
                    Assert.Equal(new[] { 255, 0, 0 }, new[] { neu.PenColor.Red, neu.PenColor.Green, neu.PenColor.Blue });
                    Assert.Equal("DASHED", neu.LineType.Name);
                    Assert.Equal(VdConstLineWeight.LW_50, neu.LineWeight);
                    Assert.Equal(VdConstLineWeight.LW_50, doc.ActiveLineWeight);
                    Assert.Same(neu.LineType, doc.ActiveLineType);
                    Assert.Equal(1, Knopf(dlg, "neu", 0).ImageIndex);
                }
            });
        }

        [Fact]
        public void UmbenennenMitTastaturUndAmPC()
        {
            Ui(() =>
            {
                using (Layer dlg = Oeffnen())
                {
                    // Kept as an object so the rename is checked on the same layer, not through a
                    // lookup by the new name.
                    vdLayer kanal = L("Kanal");
                    // Tapping the name field selects the row that BTN_Layer_umbenennen then
                    // renames.
                    Tippen(NameFeld(dlg, "Kanal"));
                    Mit(f => { if (!(f is neueTastatur)) return false; Klick(f, "2"); Klick(f, "BTN_OK"); return true; }, () => Klick(dlg, "BTN_Layer_umbenennen"));
                    Assert.Equal("Kanal2", kanal.Name);
                    Assert.Contains("Kanal2", Zeilen(dlg));

                    // In PC mode Umbenennen opens no keyboard: it makes the row's name field
                    // editable, and no handler is registered here.
                    Maincontroller.Daten.IstEinPC = true;
                    vdLayer achse = L("Achse");
                    Tippen(NameFeld(dlg, "Achse"));
                    Klick(dlg, "BTN_Layer_umbenennen");
                    TextBox feld = NameFeld(dlg, "Achse");
                    Assert.False(feld.ReadOnly);
                    // Setting Text renames the layer directly, with no confirming click.
                    feld.Text = "Achse1";
                    Assert.Equal("Achse1", achse.Name);
                }
            });
        }

        [Fact]
        public void LoeschenOhneUndMitFiguren()
        {
            Ui(() =>
            {
                using (Layer dlg = Oeffnen())
                {
                    Tippen(NameFeld(dlg, "Achse"));
                    // Achse has no figures, so the delete needs one message box; OK removes the
                    // layer and its row.
                    Mit(Box("BTN_OK"), () => Knopf(dlg, "Achse", 3).PerformClick());
                    Assert.True(L("Achse") == null);
                    Assert.DoesNotContain("Achse", Zeilen(dlg));
                    // the selection falls on the first listed layer, as on opening, and Umbenennen renames that one
                    Mit(f => { if (!(f is neueTastatur)) return false; Klick(f, "2"); Klick(f, "BTN_OK"); return true; }, () => Klick(dlg, "BTN_Layer_umbenennen"));
                    Assert.Equal("Boeschung2", Zeilen(dlg)[0]);

                    // the name is free again; the deleted layer stays in the drawing's list beside the new one
                    Klick(dlg, "BTN_neuer_Layer");
                    Mit(f => { if (!(f is neueTastatur)) return false; foreach (string t in new[] { "BTN_Umschalt", "a", "BTN_Umschalt", "c", "h", "s", "e", "BTN_OK" }) Klick(f, t); return true; },
                        () => Tippen(Control<TextBox>(dlg, "TXT_neuer_Name")));
                    Klick(dlg, "BTN_neuer_Name_OK");
                    vdLayer achse = L("Achse");
                    Assert.Same(achse, doc.ActiveLayer);

                    vdLayer kanal = L("Kanal");
                    // with figures: the question after showing them; Abbrechen keeps all and restores the visibility
                    Mit(Box("BTN_Abbrechen"), () => Knopf(dlg, "Kanal", 3).PerformClick());
                    Assert.False(kanal.Deleted || linie.Deleted);
                    // Boeschung2 was hidden at opening and stays hidden, while the other layers
                    // are visible again after Abbrechen.
                    Assert.True(L("Boeschung2").Frozen);
                    Assert.False(L("OBMENO_Pilot_DGM1").Frozen || achse.Frozen);
                    Assert.Same(achse, doc.ActiveLayer);

                    // the active layer "0" has no row, so after the rebuild no row takes the selection
                    doc.ActiveLayer = L("0");
                    Tippen(NameFeld(dlg, "Kanal"));
                    // This time OK deletes Kanal together with both of its figures, and the dialog
                    // stays open.
                    Mit(Box("BTN_OK"), () => Knopf(dlg, "Kanal", 3).PerformClick());
                    Assert.True(kanal.Deleted && linie.Deleted && schraffur.Deleted);
                    Assert.True(L("Boeschung2").Frozen);
                    Assert.Same(L("0"), doc.ActiveLayer);
                    Assert.True(dlg.Visible);
                    Assert.DoesNotContain("Kanal", Zeilen(dlg));
                    Mit(f => { if (!(f is neueTastatur)) return false; Klick(f, "2"); Klick(f, "BTN_OK"); return true; }, () => Klick(dlg, "BTN_Layer_umbenennen"));
                    Assert.Equal("Achse2", achse.Name);
                }
            });
        }

        [Fact]
        public void FarbeUndLinieAendernAuchAufDenFiguren()
        {
            Ui(() =>
            {
                // AusCAD true is the mode in which a layer colour change asks whether to change
                // the figures too.
                using (Layer dlg = Oeffnen(ausCAD: true))
                {
                    // a new layer started and cancelled leaves the colour clicks to the rows
                    Klick(dlg, "BTN_neuer_Layer");
                    Klick(dlg, "BTN_Name_Abbruch");
                    string knoepfe = null;
                    // Builds an answer that sets colour and weight in LinieFarbe; any other form
                    // is taken as the follow-up question, whose Ja and Nein captions are recorded
                    // in knoepfe before Box clicks the chosen button.
                    System.Func<Form, bool> waehlen(string farbe, int staerke, string frage)
                    {
                        return f =>
                        {
                            if (!(f is LinieFarbe)) { knoepfe = Control<Button>(f, "BTN_Ja").Text + "/" + Control<Button>(f, "BTN_Nein").Text; return Box(frage)(f); }
                            Klick(f, farbe);
                            Control<ListBox>(f, "LST_LinienStaerke").SelectedIndex = staerke;
                            Klick(f, "BTN_OK");
                            return true;
                        };
                    }
                    // Colour 3 is green and weight index 4 is LW_100; Ja applies both to Kanal, to
                    // its line and circle, and to the row's colour label.
                    Mit(waehlen("BTN_Farbe_3", 4, "BTN_Ja"), () => Tippen(Zeile(dlg, "Kanal").Controls["LBL_Farbe"]));
                    Assert.Equal("Ja/Nein", knoepfe);
                    vdLayer kanal = L("Kanal");
                    Assert.Equal(new[] { 0, 255, 0 }, new[] { kanal.PenColor.Red, kanal.PenColor.Green, kanal.PenColor.Blue });
                    Assert.Equal(VdConstLineWeight.LW_100, kanal.LineWeight);
                    Assert.True(new vdFigure[] { linie, schraffur }.All(f => f.PenColor.Green == 255 && f.LineWeight == VdConstLineWeight.LW_100));
                    Assert.Equal(255, Zeile(dlg, "Kanal").Controls["LBL_Farbe"].BackColor.G);

                    // "Nein": the layer only
                    Mit(waehlen("BTN_Farbe_5", 2, "BTN_Nein"), () => Tippen(Zeile(dlg, "Kanal").Controls["UC_Linie"]));
                    Assert.Equal(255, kanal.PenColor.Blue);
                    Assert.Equal(255, linie.PenColor.Green);
                }
            });
        }

        [Fact]
        public void SchraffurAusUndEin()
        {
            Ui(() =>
            {
                using (Layer dlg = Oeffnen())
                {
                    // BTN_Schraffur toggles SchraffurAn: off makes only the filled circle
                    // invisible, and a second click shows it again.
                    Klick(dlg, "BTN_Schraffur");
                    Assert.False(dlg.SchraffurAn);
                    Assert.Equal(vdFigure.VisibilityEnum.Invisible, schraffur.visibility);
                    Assert.Equal(vdFigure.VisibilityEnum.Visible, linie.visibility);
                    Klick(dlg, "BTN_Schraffur");
                    Assert.Equal(vdFigure.VisibilityEnum.Visible, schraffur.visibility);
                }
            });
        }

        [Fact]
        public void GruppenDialogBildetEineGruppe()
        {
            Ui(() =>
            {
                // A random empty temporary directory serves as the plan directory, where the group
                // dialog writes LayerGruppen.xml.
                string plan = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(plan);
                using (Layer dlg = Oeffnen(plan: plan))
                {
                    Mit(f =>
                    {
                        // Creates group Bau, checks Achse and Kanal in CLB_Layer, and closes with
                        // OK.
                        if (!(f is FRM_LayerGruppen)) return false;
                        Control<TextBox>(f, "TXT_Gruppe").Text = "Bau";
                        Klick(f, "BTN_Gruppe_Neu");
                        CheckedListBox layer = Control<CheckedListBox>(f, "CLB_Layer");
                        layer.SetItemChecked(layer.Items.IndexOf("Achse"), true);
                        layer.SetItemChecked(layer.Items.IndexOf("Kanal"), true);
                        Klick(f, "BTN_OK");
                        return true;
                    }, () => Klick(dlg, "BTN_Layer_Gruppieren"));
                    Assert.True(File.Exists(Path.Combine(plan, "LayerGruppen.xml")));
                    // The group row Bau replaces its two members and is listed first; its members
                    // stay collapsed.
                    Assert.Equal(new[] { "Bau", "Boeschung", "OBMENO_Pilot_DGM1" }, Zeilen(dlg));
                    // the selected Achse is in the closed group: on a PC Umbenennen has no row to edit
                    Maincontroller.Daten.IstEinPC = true;
                    Klick(dlg, "BTN_Layer_umbenennen");
                    // Achse keeps its name: Umbenennen found no editable row for the selected
                    // layer.
                    Assert.NotNull(L("Achse"));

                    // the group's eye hides both members; the plus opens the group
                    Knopf(dlg, "Bau", 0).PerformClick();
                    Assert.True(L("Achse").Frozen && L("Kanal").Frozen);
                    // The group row's only Label is its plus; tapping it lists the members after
                    // Bau.
                    Tippen(Zeile(dlg, "Bau").Controls.OfType<Label>().Single());
                    Assert.Equal(new[] { "Bau", "Achse", "Boeschung", "Kanal", "OBMENO_Pilot_DGM1" }, Zeilen(dlg));

                    // a deleted member stays in the group file; the group's eye follows the members that are left
                    Mit(Box("BTN_OK"), () => Knopf(dlg, "Achse", 3).PerformClick());
                    Assert.Equal(new[] { "Boeschung", "Bau", "Kanal", "OBMENO_Pilot_DGM1" }, Zeilen(dlg));
                    // Image 6 because the only member left, Kanal, is hidden; a click shows Kanal
                    // and the eye turns to 8.
                    Assert.Equal(6, Knopf(dlg, "Bau", 0).ImageIndex);
                    Knopf(dlg, "Bau", 0).PerformClick();
                    Assert.False(L("Kanal").Frozen);
                    Assert.Equal(8, Knopf(dlg, "Bau", 0).ImageIndex);
                }
                // Removes the plan directory with the written group file once the dialog is
                // disposed.
                Directory.Delete(plan, true);
            });
        }
    }
}
