using System;
using System.Globalization;
using System.IO;
using System.Text;
using aldenor.GEO;

namespace aldenor.Matrix
{
    /// <summary>
    /// Matrix aus m Zeilen und n Spalten. Die Rechenoperationen liefern neue Matrizen, nur Clear aendert die Matrix
    /// selbst. Eine 4x4-Matrix wirkt auf Punkte homogen (Drehung plus Verschiebung in der 4. Spalte).
    /// </summary>
    public class CL_aldenorMatrix
    {
        private readonly double[,] m_dWerte;

        public CL_aldenorMatrix(int nZeilen, int nSpalten) { m_dWerte = new double[nZeilen, nSpalten]; }

        public int Zeilen { get { return m_dWerte.GetLength(0); } }
        public int Spalten { get { return m_dWerte.GetLength(1); } }

        public double this[int i, int j]
        {
            get { return m_dWerte[i, j]; }
            set { m_dWerte[i, j] = value; }
        }

        public void Clear() { Array.Clear(m_dWerte, 0, m_dWerte.Length); }

        public CL_aldenorMatrix Copy()
        {
            CL_aldenorMatrix clNeu = new CL_aldenorMatrix(Zeilen, Spalten);
            Array.Copy(m_dWerte, clNeu.m_dWerte, m_dWerte.Length);
            return clNeu;
        }

        public CL_aldenorMatrix Transpose()
        {
            CL_aldenorMatrix clNeu = new CL_aldenorMatrix(Spalten, Zeilen);
            for (int i = 0; i < Zeilen; i++)
                for (int j = 0; j < Spalten; j++)
                    clNeu[j, i] = m_dWerte[i, j];
            return clNeu;
        }

        /// <summary>this * clMatrix; null, wenn die Spalten von this nicht zu den Zeilen von clMatrix passen</summary>
        public CL_aldenorMatrix Multiply(CL_aldenorMatrix clMatrix)
        {
            if (Spalten != clMatrix.Zeilen) return null;
            CL_aldenorMatrix clNeu = new CL_aldenorMatrix(Zeilen, clMatrix.Spalten);
            for (int i = 0; i < Zeilen; i++)
                for (int j = 0; j < clMatrix.Spalten; j++)
                {
                    double dSumme = 0.0;
                    for (int k = 0; k < Spalten; k++) dSumme += m_dWerte[i, k] * clMatrix[k, j];
                    clNeu[i, j] = dSumme;
                }
            return clNeu;
        }

        /// <summary>this * dVektor; null, wenn die Laenge nicht der Spaltenzahl entspricht</summary>
        public double[] Multiply(double[] dVektor)
        {
            if (dVektor == null || dVektor.Length != Spalten) return null;
            double[] dErgebnis = new double[Zeilen];
            for (int i = 0; i < Zeilen; i++)
                for (int k = 0; k < Spalten; k++)
                    dErgebnis[i] += m_dWerte[i, k] * dVektor[k];
            return dErgebnis;
        }

        /// <summary>Bildpunkt: 3x3 dreht, 4x4 dreht und verschiebt</summary>
        public Point3D Multiply(Point3D clPkt)
        {
            double[] dPkt = Multiply(Spalten == 4 ? new double[] { clPkt.X, clPkt.Y, clPkt.Z, 1.0 } : clPkt.Copy());
            return new Point3D(dPkt[0], dPkt[1], dPkt[2]);
        }

        public CL_aldenorMatrix Scale(double dFaktor)
        {
            CL_aldenorMatrix clNeu = Copy();
            for (int i = 0; i < Zeilen; i++)
                for (int j = 0; j < Spalten; j++)
                    clNeu[i, j] *= dFaktor;
            return clNeu;
        }

        public CL_aldenorMatrix Subtract(CL_aldenorMatrix clMatrix)
        {
            CL_aldenorMatrix clNeu = Copy();
            for (int i = 0; i < Zeilen; i++)
                for (int j = 0; j < Spalten; j++)
                    clNeu[i, j] -= clMatrix[i, j];
            return clNeu;
        }

        /// <summary>Summe der Diagonale</summary>
        public double Trace()
        {
            double dSumme = 0.0;
            for (int i = 0; i < Math.Min(Zeilen, Spalten); i++) dSumme += m_dWerte[i, i];
            return dSumme;
        }

        /// <summary>Schreibt die Matrix als Text: eine Zeile je Matrixzeile, Werte durch Leerzeichen getrennt</summary>
        public void Dump(string csPfad)
        {
            StringBuilder sbText = new StringBuilder();
            for (int i = 0; i < Zeilen; i++)
            {
                for (int j = 0; j < Spalten; j++)
                    sbText.Append(j == 0 ? "" : " ").Append(m_dWerte[i, j].ToString("F10", CultureInfo.InvariantCulture));
                sbText.AppendLine();
            }
            File.WriteAllText(csPfad, sbText.ToString());
        }

        /// <summary>
        /// Singulaerwertzerlegung A = U * diag(w) * V^T einer m x n-Matrix (m >= n). clU (m x n) erhaelt U, dW die n
        /// Singulaerwerte, clV (n x n) erhaelt V (nicht transponiert). clA bleibt unveraendert.
        /// </summary>
        public static void Singulaerwertzerlegung(CL_aldenorMatrix clA, CL_aldenorMatrix clU, double[] dW, CL_aldenorMatrix clV)
        {
            var clSvd = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfArray(clA.m_dWerte).Svd(true);
            for (int j = 0; j < clA.Spalten; j++)
            {
                dW[j] = clSvd.S[j];
                for (int i = 0; i < clA.Zeilen; i++) clU[i, j] = clSvd.U[i, j];
                for (int i = 0; i < clA.Spalten; i++) clV[i, j] = clSvd.VT[j, i];
            }
        }

        /// <summary>4x4-Matrix der Drehung um die Achse von clA nach clB um dWinkelRad (rechtsdrehend um clB - clA)</summary>
        public static CL_aldenorMatrix RotationLine_3D(Point3D clA, Point3D clB, double dWinkelRad)
        {
            double dX = clB.X - clA.X, dY = clB.Y - clA.Y, dZ = clB.Z - clA.Z;
            double dLen = Math.Sqrt(dX * dX + dY * dY + dZ * dZ);
            double[] k = { dX / dLen, dY / dLen, dZ / dLen };
            double dCos = Math.Cos(dWinkelRad), dSin = Math.Sin(dWinkelRad);
            double[,] dKreuz = { { 0, -k[2], k[1] }, { k[2], 0, -k[0] }, { -k[1], k[0], 0 } };

            CL_aldenorMatrix clNeu = new CL_aldenorMatrix(4, 4);
            double[] dA = clA.Copy();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    clNeu[i, j] = (i == j ? dCos : 0.0) + dSin * dKreuz[i, j] + (1.0 - dCos) * k[i] * k[j];
                // Verschiebung, damit die Achse durch clA fest bleibt: t = a - R a
                clNeu[i, 3] = dA[i];
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    clNeu[i, 3] -= clNeu[i, j] * dA[j];
            clNeu[3, 3] = 1.0;
            return clNeu;
        }
    }
}
