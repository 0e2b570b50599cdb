using System;
using System.Collections.Generic;
using System.IO;
using MinoTra;
using Xunit;

namespace Tests
{
    // MinoTra keeps the active transformation in static state, so its tests stay in this one class (run in sequence).
    public class MinoTraTests : IDisposable
    {
        // Munich; UTM zone 32: E 691650.367, N 5334754.247
        static readonly sWGS84 Punkt = new sWGS84 { Latitude = 48.137154, Longitude = 11.576124, Altitude = 520 };
        const double E = 691650.367, N = 5334754.247;
        // the same point as NMEA gives it, DDMM.mmmm
        static readonly sWGS84 PunktGradMinuten = new sWGS84 { Latitude = 4808.22924, Longitude = 1134.56744, Altitude = 520 };

        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "minotra-" + Guid.NewGuid().ToString("N"));

        public MinoTraTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        static void Gleich(sLocal erwartet, sLocal l, double tol = 0.001)
        {
            Assert.Equal(erwartet.X, l.X, tol);
            Assert.Equal(erwartet.Y, l.Y, tol);
            Assert.Equal(erwartet.Z, l.Z, tol);
        }

        static void Gleich(sWGS84 erwartet, sWGS84 p)
        {
            Assert.Equal(erwartet.Latitude, p.Latitude, 1e-8);
            Assert.Equal(erwartet.Longitude, p.Longitude, 1e-8);
            Assert.Equal(erwartet.Altitude, p.Altitude, 1e-6);
        }

        Transformation Erzeuge(eLocType typ, int zone, ref string sPfad, eAngleFormat format = eAngleFormat.decimalDegree)
        {
            Transformation t = new Transformation();
            Assert.True(t.Initialize(typ, zone, 1.5, 0.02, format == eAngleFormat.degreeMinutes ? PunktGradMinuten : Punkt, ref sPfad, format));
            return t;
        }

        [Theory]
        [InlineData(eLocType.utmWithoutZone, -1, eAngleFormat.decimalDegree, E, N, ".utm")]
        [InlineData(eLocType.utmWithZone, 32, eAngleFormat.decimalDegree, 32000000 + E, N, ".utm")]
        // a degree-minutes point with a zone: converted to decimal degrees before its scale (1.00005133) is stored
        [InlineData(eLocType.local, 32, eAngleFormat.degreeMinutes, 691614.868, 5334480.442, ".utm")]
        [InlineData(eLocType.transGK, 0, eAngleFormat.decimalDegree, 48.137154, 11.576124, ".loc_trans")]
        public void ErzeugenLadenUndHinUndZurueck(eLocType typ, int zone, eAngleFormat format, double x, double y, string sEndung)
        {
            string sPfad = Path.Combine(m_sDir, "projekt");
            Transformation t = Erzeuge(typ, zone, ref sPfad, format);
            Assert.EndsWith(sEndung, sPfad);
            t.InfoEllipsoidalHeight(Punkt.Altitude);
            sLocal erwartet = new sLocal { X = x, Y = y, Z = 518.5 };

            Gleich(erwartet, t.WGS84ToLocal(Punkt, eAngleFormat.decimalDegree));
            Gleich(Punkt, t.LocalToWGS84(erwartet));

            Transformation geladen = new Transformation(sPfad);
            Assert.Equal(typ, geladen.GetLocType());
            geladen.InfoEllipsoidalHeight(Punkt.Altitude);
            Gleich(erwartet, geladen.WGS84ToLocal(Punkt, eAngleFormat.decimalDegree));
            Gleich(erwartet, geladen.WGS84ToLocal(PunktGradMinuten, eAngleFormat.degreeMinutes));
            Gleich(Punkt, geladen.LocalToWGS84(erwartet));
        }

        [Fact]
        public void Helmert4_LadenUndHinUndZurueck()
        {
            double A = 0.9999 * Math.Cos(0.3), O = 0.9999 * Math.Sin(0.3);
            OBMENO_xml table = new OBMENO_xml
            {
                Zone = 32, SquFirstNumericExcentrity = 0.0066943800229, SemiMajorAxis = 6378137, ScaleMiddleMeridian = 0.9996,
                MassstabProjektion = 1, Helmert_A = A, Helmert_O = O, Helmert_X0 = 100, Helmert_Y0 = -200, Vtranslation = 1.5
            };
            string sPfad = Path.Combine(m_sDir, "h4.loc");
            LocSerialize.SerializeToXML(table, sPfad);

            Transformation t = new Transformation(sPfad);

            Assert.Equal(eLocType.helmert4, t.GetLocType());
            sLocal erwartet = new sLocal { X = 100 + A * E - O * N, Y = -200 + A * N + O * E, Z = 518.5 };
            Gleich(erwartet, t.WGS84ToLocal(Punkt, eAngleFormat.decimalDegree));
            Gleich(Punkt, t.LocalToWGS84(erwartet));
        }

        // height grid 48.0..48.4 N x 11.4..11.8 E, spacing 0.1; its values are quadratic in both directions
        static double Undulation(double x, double y)
        {
            double dx = x - 48.2, dy = y - 11.6;
            return 45 + 3 * dx - 2 * dy + 10 * dx * dx + 5 * dx * dy + 8 * dy * dy;
        }

        // bilinear value in the middle of the cell x..x+0.1, y..y+0.1: the mean of its four corners
        static double Mitte(double x, double y)
        {
            return (Undulation(x, y) + Undulation(x + 0.1, y) + Undulation(x, y + 0.1) + Undulation(x + 0.1, y + 0.1)) / 4;
        }

        // 7-parameter file without shift, rotation and scale; n x n grid points from x0, y0 with the values Undulation + dU,
        // sorted x descending, then y ascending; bOhneEcke leaves out the first point (largest x, smallest y)
        string Helmert7Datei(string sName, double x0, double y0, int n, double dU, bool bOhneEcke = false)
        {
            OBMENO_7H_xml table = new OBMENO_7H_xml(0, 0, 0, 0, 0, 0, 0)
            {
                SemiMajorAxis80 = 6378137, SemiMinorAxis80 = 6356752.314245,
                SemiMajorAxisGK = 6378137, SemiMinorAxisGK = 6356752.314245,
                DistXmean = 0.1, DistYmean = 0.1
            };
            List<Point3DUndul> gitter = new List<Point3DUndul>();
            for (int i = n - 1; i >= 0; i--)
                for (int j = 0; j < n; j++)
                {
                    double x = x0 + i * 0.1, y = y0 + j * 0.1;
                    gitter.Add(new Point3DUndul { x = x, y = y, u = Undulation(x, y) + dU });
                }
            if (bOhneEcke)
                gitter.RemoveAt(0);
            table.GridPoints = gitter;
            string sPfad = Path.Combine(m_sDir, sName);
            LocSerialize7H.SerializeToXML(table, sPfad);
            return sPfad;
        }

        static double Hoehe(Transformation t, double lat, double lon)
        {
            return t.WGS84ToLocal(new sWGS84 { Latitude = lat, Longitude = lon, Altitude = 500 }, eAngleFormat.decimalDegree).Z;
        }

        [Fact]
        public void Helmert7_LadenUndNachLokal()
        {
            Transformation t = new Transformation(Helmert7Datei("h7.loc", 48.0, 11.4, 5, 0));

            Assert.Equal(eLocType.helmert7, t.GetLocType());
            // without shift, rotation and scale, Gauss-Krüger on meridian 9 with 0.9996 is UTM zone 32 (strip 3);
            // X is the Rechtswert as for every type
            Gleich(new sLocal { X = 3000000 + E, Y = N, Z = 520 - Undulation(48.137154, 11.576124) },
                t.WGS84ToLocal(Punkt, eAngleFormat.decimalDegree));
            // a second point in the same cell, from the interpolation set up for the first one
            Assert.Equal(500 - Undulation(48.15, 11.55), Hoehe(t, 48.15, 11.55), 1e-6);
            // less than one spacing from the border: bilinear between the four corners
            Assert.Equal(500 - Mitte(48.0, 11.4), Hoehe(t, 48.05, 11.45), 1e-6);

            // each file loaded after the first starts from that file alone: the same grid 10 m higher, in the cell of the
            // last point
            t = new Transformation(Helmert7Datei("h7b.loc", 48.0, 11.4, 5, 10));
            Assert.Equal(490 - Mitte(48.0, 11.4), Hoehe(t, 48.05, 11.45), 1e-6);
            Assert.Equal(490 - Undulation(48.25, 11.55), Hoehe(t, 48.25, 11.55), 1e-6);
            // a smaller grid, 48.0..48.2 x 11.5..11.7, whose border lies less than one spacing from 48.15, 11.55
            t = new Transformation(Helmert7Datei("h7c.loc", 48.0, 11.5, 3, 0));
            Assert.Equal(500 - Mitte(48.1, 11.5), Hoehe(t, 48.15, 11.55), 1e-6);
            // 20 m higher without 48.4, 11.4: the cell 48.2..48.3 x 11.5..11.6 lacks its 3x3 block, so the first point
            // there has no height and the next is bilinear in this grid, not bicubic in that of the second file
            t = new Transformation(Helmert7Datei("h7d.loc", 48.0, 11.4, 5, 20, true));
            Hoehe(t, 48.25, 11.55);
            Assert.Equal(480 - Mitte(48.2, 11.5), Hoehe(t, 48.25, 11.55), 1e-6);
            // a grid west of Greenwich, 48.0..48.4 x -11.8..-11.4: its last column is less than one spacing from the border
            t = new Transformation(Helmert7Datei("h7e.loc", 48.0, -11.8, 5, 0));
            Assert.Equal(500 - Mitte(48.1, -11.5), Hoehe(t, 48.15, -11.45), 1e-6);
        }

        [Fact]
        public void GetWgs84KV_UtmNachWgs84()
        {
            string sPfad = Path.Combine(m_sDir, "kv");
            Erzeuge(eLocType.utmWithoutZone, -1, ref sPfad);

            Global.PointDoubleBL p = ReverseTransformation.GetWgs84KV(N, E);

            Assert.Equal(Punkt.Latitude, p.B, 1e-8);
            Assert.Equal(Punkt.Longitude, p.L, 1e-8);
        }

        [Theory]
        [InlineData(48.137154, 11.576124, 32)]
        [InlineData(60.0, 5.0, 32)]   // Norway
        [InlineData(78.0, 8.0, 31)]   // Svalbard
        [InlineData(78.0, 10.0, 33)]
        [InlineData(78.0, 20.0, 33)]
        [InlineData(78.0, 22.0, 35)]
        [InlineData(78.0, 32.0, 35)]
        [InlineData(78.0, 34.0, 37)]
        public void Zone(double lat, double lon, int zone)
        {
            Assert.Equal(zone, new Transformation().GetZone(new sWGS84 { Latitude = lat, Longitude = lon }));
        }

        [Fact]
        public void Winkelformate()
        {
            Transformation t = new Transformation();
            sAngle a = new sAngle { DecimalDegree = 48.137154 };
            t.AngleInAllFormats(eAngleFormat.decimalDegree, ref a);
            Assert.Equal(48, a.DegreeMinutes.degree);
            Assert.Equal(8.22924, a.DegreeMinutes.minutes, 1e-9);
            Assert.Equal(8, a.DegreeMinutesSeconds.minutes);
            Assert.Equal(13.7544, a.DegreeMinutesSeconds.seconds, 1e-7);

            sAngle b = new sAngle { DegreeMinutesSeconds = new sAngleDegMinSec { degree = 48, minutes = 8, seconds = 13.7544 } };
            t.AngleInAllFormats(eAngleFormat.degreeMinutesSeconds, ref b);
            Assert.Equal(48.137154, b.DecimalDegree, 1e-9);
            Assert.Equal(8.22924, b.DegreeMinutes.minutes, 1e-9);

            PointDouble d = t.DegMin2Decimal(new PointDouble { X = 4808.22924, Y = 1134.56744 });
            Assert.Equal(48.137154, d.X, 1e-9);
            Assert.Equal(11.576124, d.Y, 1e-9);
        }

        [Fact]
        public void Helmert2dAusPasspunkten()
        {
            // local = (Y0 + A*E + O*N, X0 + A*N - O*E) with A = 0.9*cos, O = 0.9*sin of 6 degrees, Y0 = 10, X0 = 20
            double A = 0.9 * Math.Cos(6 / 180.0 * Math.PI), O = 0.9 * Math.Sin(6 / 180.0 * Math.PI);
            double[,] global = { { 1000, 2000 }, { 1100, 2050 }, { 1040, 2200 }, { 900, 2150 } };
            double[,] lokal = new double[4, 2];
            for (int i = 0; i < 4; i++)
            {
                lokal[i, 0] = 10 + A * global[i, 0] + O * global[i, 1];
                lokal[i, 1] = 20 + A * global[i, 1] - O * global[i, 0];
            }
            double sx = 0, rotation = 0, X0 = 0, Y0 = 0, a = 0, o = 0;
            double[] klaffen = new double[4], pN = new double[2];

            Helmert4.SetNrOfPoints(4);
            Assert.True(Helmert4.Global_Local_Helmert2d_Transformation(global, lokal, new double[] { 1000, 2000 },
                ref sx, ref rotation, ref klaffen, ref pN, ref X0, ref Y0, ref a, ref o));

            Assert.Equal(20, X0, 1e-6);
            Assert.Equal(10, Y0, 1e-6);
            Assert.Equal(A, a, 1e-12);
            Assert.Equal(O, o, 1e-12);
            Assert.Equal(6, rotation, 1e-6);
            Assert.Equal(0, sx, 1e-6);
            Assert.Equal(lokal[0, 0], pN[0], 1e-6);
            Assert.Equal(lokal[0, 1], pN[1], 1e-6);

            // The same turn the other way is reported with its sign.
            for (int i = 0; i < 4; i++)
            {
                lokal[i, 0] = 10 + A * global[i, 0] - O * global[i, 1];
                lokal[i, 1] = 20 + A * global[i, 1] + O * global[i, 0];
            }
            Assert.True(Helmert4.Global_Local_Helmert2d_Transformation(global, lokal, new double[] { 1000, 2000 },
                ref sx, ref rotation, ref klaffen, ref pN, ref X0, ref Y0, ref a, ref o));
            Assert.Equal(-6, rotation, 1e-6);
        }

        [Fact]
        public void DateitypUnbekannt()
        {
            Assert.Equal(eLocType.none, XmlIo.DetermineLocType(Path.Combine(m_sDir, "x.txt")));
        }
    }
}
