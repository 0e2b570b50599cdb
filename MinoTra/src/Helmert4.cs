/*
 * Fits and applies a two-dimensional four-parameter Helmert similarity transform.
 * Global_Local_Helmert2d_Transformation estimates the two translations and the coefficients A and
 * O from matched points by centring both point sets on their means. It returns the parameters only
 * through its ref arguments. Init stores a parameter set in static fields, which the two-argument
 * Global_Local_Helmert2d_Transform and ConvertToLocal then apply. ConvertToLocal projects a WGS84
 * position to UTM, transforms its easting and northing, and subtracts a vertical offset from the
 * altitude.
 */
using System;
using System.Linq;

namespace MinoTra
{
    public static class Helmert4
    {
        /// <summary>
        /// Sets the number of rows read from the point matrices and the length of every work array.
        /// SetNrOfPoints must set it to the exact point count before estimating, because sums and
        /// means run over whole arrays.
        /// </summary>
        private static int NR_OF_POINTS = 100;
        private static double m_A = 0;
        private static double m_O = 0; 
        private static double m_X0 = 0;
        private static double m_Y0 = 0;
        enum what { col, row, none };

        /// <summary>
        /// Stores the parameters that the two-argument transform uses; the estimation does not call
        /// this itself.
        /// </summary>
        public static void Init(double X0, double Y0, double A, double O)
        {
            m_X0 = X0;
            m_Y0 = Y0;
            m_A = A;
            m_O = O;
        }

        /// <summary>
        /// Model: target east = Y0 + A·east + O·north, and target north = X0 + A·north − O·east.
        /// inKO and inko need NR_OF_POINTS rows with east in column 0 and north in column 1.
        /// klaffenLage needs at least NR_OF_POINTS entries. The method always returns true.
        /// </summary>
        public static bool Global_Local_Helmert2d_Transformation (double[,] inKO,
      double[,] inko, double[] inpn, ref double sx, ref double rotation,
      ref double[] klaffenLage, ref double[] pN, ref double X0,
      ref double Y0, ref double A, ref double O)
         // inKO ko
         // inko KO
         // inpn pn
         // return sx Maßsatabsunterschied
         //        rotation    Drehung in Grad
         //        klaffenLage Klaffenwerte
         //        pN          Spezialpunkt (in Originalsystem (hier meist local Koordinaten with dummy H))
         //        X0,Y0,A,O   die ermittelten Helmertparameter
        {
            double[] east = new double[NR_OF_POINTS];
            double[] nord = new double[NR_OF_POINTS];
            double[] esat = new double[NR_OF_POINTS];
            double[] nart = new double[NR_OF_POINTS];
            double vE, vN;
            double[] fE = new double[NR_OF_POINTS];
            double[] fN = new double[NR_OF_POINTS];
            double[] fesat = new double[NR_OF_POINTS];
            double[] fnart = new double[NR_OF_POINTS];
            double[] kxgrob = new double[NR_OF_POINTS];
            double[] kymal = new double[NR_OF_POINTS];
            double[] kxmal = new double[NR_OF_POINTS];
            double[] kalpha = new double[NR_OF_POINTS];
            double mSumE = 0, mFakterlA = 0, mFakterlO = 0;
            double[] esatBer = new double[NR_OF_POINTS];
            double[] nartBer = new double[NR_OF_POINTS];
            double sum1;
            double px, py;
            double[] qges1a= new double[NR_OF_POINTS];
            py = inpn[1];
            px = inpn[0];
            VecInit(ref east, ref inKO, 0, what.col);
            VecInit(ref nord, ref inKO, 1, what.col);
            VecInit(ref esat, ref inko, 0, what.col);
            VecInit(ref nart, ref inko, 1, what.col);
            double fE_mean, fN_mean, fesat_mean, fnart_mean;

            // Centring removes the translations, so A and O can be solved from the centred
            // coordinates alone.
            fE_mean = Sum(east) / Length(east);
            fN_mean = Sum(nord) / Length(nord);
            fesat_mean = Sum(esat) / Length(esat);
            fnart_mean = Sum(nart) / Length(nart);


            for (int i = 0; i < Length(east); i++)
            {
                fE[i] = east[i] - fE_mean;
                fN[i] = nord[i] - fN_mean;
                fesat[i] = esat[i] - fesat_mean;
                fnart[i] = nart[i] - fnart_mean;
            }

            double[] t2 = new double[NR_OF_POINTS];
            double[] t1 = new double[NR_OF_POINTS];
            double[] tNesat = new double[NR_OF_POINTS];
            double[] tEnart = new double[NR_OF_POINTS];
            double[] fN2 = new double[NR_OF_POINTS];
            double[] fE2 = new double[NR_OF_POINTS];
            double[] fnart2 = new double[NR_OF_POINTS];
            double[] fesat2 = new double[NR_OF_POINTS];

            for (int i = 0; i < Length(nord); i++)
            {
                tNesat[i] = fN[i] * fesat[i];
                tEnart[i] = fE[i] * fnart[i];
                fN2[i] = Math.Pow(fN[i], 2);
                fE2[i] = Math.Pow(fE[i], 2);
                fnart2[i] = Math.Pow(fnart[i], 2);
                fesat2[i] = Math.Pow(fesat[i], 2);
                t2[i] = fN[i] * fnart[i];
                t1[i] = fE[i] * fesat[i];
                // The signed angle in degrees between each point's centred vectors in the two
                // systems, with the sign of O. It is zero if a point lies exactly on its
                // centroid. The reported rotation is the mean of these angles, not a value derived
                // from A and O.
                kalpha[i] = Math.Atan2(tNesat[i] - tEnart[i], t2[i] + t1[i]) * 180 / Math.PI;
            }

            // Schätzwert im Maßstab s
            kMinus(tNesat, tEnart, ref qges1a);  // Zähler
            // This is the denominator Σ(fN² + fE²). It is zero when all source points coincide.
            kPlus(fN2, fE2, ref kxgrob);  //Nenner
            // The sum is taken here, before kxgrob is overwritten with the numerator of A.
            mSumE = Sum(kxgrob);  
            // O = Σ(fN·fesat − fE·fnart) / Σ(fN² + fE²), the least-squares coefficient of the
            // cross term.
            mFakterlA = Sum(qges1a) / mSumE;  

            // Schätzwert im Maßstab l
            kPlus(t2, t1, ref kxgrob);  //Zähler
            // A = Σ(fN·fnart + fE·fesat) / Σ(fN² + fE²). The linear part scales lengths by √(A² +
            // O²).
            mFakterlO = (Sum(kxgrob) / mSumE);   

            //Schätzwert Y0, X0
            vE = fesat_mean - mFakterlO * fE_mean - mFakterlA * fN_mean;
            // The translations follow by putting the means into the model. Example: if every
            // target point is its source point shifted by (5, 7), then A = 1, O = 0, vE = 5 and vN
            // = 7.
            vN = fnart_mean - mFakterlO * fN_mean + mFakterlA * fE_mean;

            for (int i = 0; i < Length(nord); i++)
            {
                //Berechnung
                esatBer[i] = vE + mFakterlO * east[i] + mFakterlA * nord[i];
                nartBer[i] = vN + mFakterlO * nord[i] - mFakterlA * east[i];
            }

            // berechne die Klaffung (klfinal)
            double[] zy = new double[NR_OF_POINTS];
            double[] zz = new double[NR_OF_POINTS];
            kMinus(esat, esatBer, ref zy);
            kMinus(nart, nartBer, ref zz);
            kTimes(zz, zz, ref kymal);
            kTimes(zy, zy, ref kxmal);
            // Each entry of klaffenLage is the distance between a point's target position and its
            // fitted position.
            kSqrt(kymal, kxmal, ref klaffenLage); // klfinal
            sum1 = Sum(kymal) + Sum(kxmal);
            // This is the standard deviation from 2n observations minus 4 parameters. With two
            // points the divisor is zero, and sx is not finite.
            double sx1 = Math.Sqrt(sum1/(2 * Length(zz) - 4));


            // The extra point inpn is mapped with the fitted parameters, easting first.
            double pfE1 = vE + mFakterlO * px + mFakterlA * py;
            double pfN1 = vN + mFakterlO * py - mFakterlA * px;

            // Ergebnisse
            sx = sx1;
            pN[0] = pfE1;
            pN[1] = pfN1;
            rotation = (Sum(kalpha) / Length(kalpha));
            // die Elemente der Helmerttransformation
            X0 = vN;
            Y0 = vE;
            A = mFakterlO;
            O = mFakterlA;
            return true;
        }

        /// <summary>
        /// Applies the model with index 0 as east and index 1 as north. For example, A = 1, O = 0,
        /// Y0 = 5 and X0 = 7 map (100, 200) to (105, 207). pN must have two entries.
        /// </summary>
        public static void Global_Local_Helmert2d_Transform (double X0, double Y0, double A, double O,
            double[] inpn, ref double[] pN)
        {
            pN[0] = Y0 + A * inpn[0] + O * inpn[1];
            pN[1] = X0 + A * inpn[1] - O * inpn[0];
        }

        public static void Global_Local_Helmert2d_Transform(double[] inpn, ref double[] pN)
        {
            Global_Local_Helmert2d_Transform(m_X0, m_Y0, m_A, m_O,
            inpn, ref pN);
        }

        private static void VecInit(ref double[] l, ref double[,] m,
      int index, what what)
        {
            for (int i = 0; i < NR_OF_POINTS; i++)
            {
                l[i] = m[i, index];
            }
        }

        public static void SetNrOfPoints(int noP)
        {
            NR_OF_POINTS = noP;
        }

        private static double Length(double[] l)
        {
            return l.Count();
        }

        private static double Sum(double[] l)
        {
            double sum = 0;
            for (int i = 0; i < Length(l); i++)
            {
                sum += l[i];
            }
            return sum;
        }

        private static void kPlus(double[] s1, double[] s2, ref double[] result)
        {
            for (int i = 0; i < Length(s1); i++)
            {
                result[i] = s1[i] + s2[i];
            }
        }

        private static void kMinus(double[] s1, double[] s2, ref double[] result)
        {
            for (int i = 0; i < Length(s1); i++)
            {
                result[i] = s1[i] - s2[i];
            }
        }

        private static void kTimes(double[] s1, double[] s2, ref double[] result)
        {
            for (int i = 0; i < Length(s1); i++)
            {
                result[i] = s1[i] * s2[i];
            }
        }

        private static void kSqrt(double[] s1, double[] s2, ref double[] result)
        {
            for (int i = 0; i < Length(s1); i++)
            {
                result[i] = Math.Sqrt(s1[i] + s2[i]);
            }
        }

        /// <summary>
        /// Angles in degree-minutes format are first converted to decimal degrees. The parameters
        /// stored by Init are applied, so Init must run before this method is called.
        /// </summary>
        public static sLocal ConvertToLocal(sWGS84 point, eAngleFormat format)
        {

            PointDouble result;
            if (format == eAngleFormat.degreeMinutes)
                result = Global.DegMin2Decimal(new PointDouble() { X = point.Latitude, Y = point.Longitude });
            else
                result = new PointDouble() { X = point.Latitude, Y = point.Longitude };

            PointDouble UTM;
            double[] p1 = new double[2];
            double[] p2 = new double[2];

            double m = Global.TransformationTable.MassstabProjektion;
            double h = 0;

            // lbh2utm2 takes longitude before latitude and uses the zone and projection scale from
            // Global.TransformationTable.
            UTM = Utm.lbh2utm2(Global.TransformationTable.Zone, result.Y, result.X, ref m, false, ref h);

            // UTM.Y is passed as the easting (index 0) and UTM.X as the northing.
            p1[0] = UTM.Y; // Ostwert
            p1[1] = UTM.X;

            Helmert4.Global_Local_Helmert2d_Transform(p1, ref p2);

            sLocal p3 = new sLocal();
            // The axes swap back: X gets the transformed northing and Y the easting. Z is the
            // altitude minus the vertical offset at that easting and northing.
            p3.X = p2[1];
            p3.Y = p2[0];
            p3.Z = point.Altitude - Global.GetVtranslation(p2[0], p2[1]);

            return p3;
        }
    }
}
