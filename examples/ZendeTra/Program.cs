using System;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using ZendeTra;

// Example of 008 ZendeTra: the host's part. It builds a drawing (on the VectorDraw stand-in) with a few layers and
// figures, shows the layer dialog and prints every layer's state when the dialog closes.
// Usage: ZendeTraExample.exe [plan directory, enables the groups button; its group file is LayerGruppen.xml]
class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        vdDocument doc = new vdDocument();
        doc.LineTypes.AddItem(new vdLineType { Name = "CONTINUOUS" });
        doc.LineTypes.AddItem(new vdLineType { Name = "DASHED" });
        foreach (string name in new[] { "Achse", "Boeschung", "Kanal", "OBMENO_Pilot_Bagger", "OBMENO_Pilot_DGM1" })
            doc.Layers.AddItem(new vdLayer(doc, name));
        doc.Layers.FindName("Boeschung").Frozen = true;

        // a line and a filled circle (a hatch) on "Kanal"
        vdLine line = new vdLine(doc, new gPoint(0, 0, 0), new gPoint(10, 5, 0));
        line.Layer = doc.Layers.FindName("Kanal");
        doc.Model.Entities.AddItem(line);
        vdCircle circle = new vdCircle { Center = new gPoint(5, 5, 0), Radius = 2 };
        circle.SetUnRegisterDocument(doc);
        circle.Layer = line.Layer;
        circle.HatchProperties = new vdHatchProperties { FillMode = VdConstFill.VdFillModeSolid };
        doc.Model.Entities.AddItem(circle);

        if (args.Length > 0)
            Layer.Anzeigen(doc, Path.GetFullPath(args[0]), false, true);
        else
            Layer.Anzeigen(doc, false, true);

        Console.WriteLine("active layer: " + doc.ActiveLayer.Name);
        foreach (vdLayer layer in doc.Layers)
            Console.WriteLine("{0,-20} {1,-8} {2,-7} {3,-8} colour {4},{5},{6}  line {7} {8}", layer.Name,
                layer.Deleted ? "deleted" : "", layer.Frozen ? "hidden" : "visible", layer.Lock ? "locked" : "",
                layer.PenColor.Red, layer.PenColor.Green, layer.PenColor.Blue,
                layer.LineType == null ? "-" : layer.LineType.Name, layer.LineWeight);
        foreach (vdFigure figure in doc.Model.Entities)
            Console.WriteLine("{0} on {1}{2}{3}", figure.GetType().Name, figure.Layer.Name, figure.Deleted ? " deleted" : "",
                figure.visibility == vdFigure.VisibilityEnum.Invisible ? " hidden" : "");
    }
}
