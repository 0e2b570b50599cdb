using System;
using System.Globalization;
using MinoTra;

// Example of 013 MinoTra: writes a UTM parameter file (.utm, zone taken from the point) for a WGS84 point given
// on the command line, transforms the point to local coordinates and back, and prints both.
// Usage: MinoTraExample.exe <latitude> <longitude> <height> [file, default "punkt" -> punkt.utm]
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: MinoTraExample.exe <latitude> <longitude> <height> [file]");
            return 1;
        }
        CultureInfo inv = CultureInfo.InvariantCulture;
        sWGS84 punkt = new sWGS84
        {
            Latitude = double.Parse(args[0], inv),
            Longitude = double.Parse(args[1], inv),
            Altitude = double.Parse(args[2], inv)
        };
        // LocFiles checks the path's root, so the path is made absolute
        string sPfad = System.IO.Path.GetFullPath(args.Length > 3 ? args[3] : "punkt");

        Transformation t = new Transformation();
        if (!t.Initialize(eLocType.utmWithoutZone, -1, 0.0, 0.0, punkt, ref sPfad, eAngleFormat.decimalDegree))
        {
            Console.WriteLine("could not create " + sPfad);
            return 1;
        }
        sLocal lokal = t.WGS84ToLocal(punkt, eAngleFormat.decimalDegree);
        sWGS84 zurueck = t.LocalToWGS84(lokal);

        Console.WriteLine("file   " + sPfad + " (zone " + t.GetZone(punkt) + ")");
        Console.WriteLine(string.Format(inv, "local  X {0:F3}  Y {1:F3}  Z {2:F3}", lokal.X, lokal.Y, lokal.Z));
        Console.WriteLine(string.Format(inv, "WGS84  {0:F9}  {1:F9}  {2:F3}", zurueck.Latitude, zurueck.Longitude, zurueck.Altitude));
        return 0;
    }
}
