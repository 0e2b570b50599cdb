/*
 * Keeps one process-wide running mean and sum of squared deviations using Welford's update, so
 * Push, Pop and the readers share state across all callers.
 */
using System;

namespace Util
{
  public static class RunningStdDev
  {
    private static double m_n = 0;
    private static double m_oldM = 0;
    private static double m_oldS = 0;
    private static double m_newM = 0;
    private static double m_newS = 0;

    public static void Clear()
    {
      m_n = 0;
    }

    public static void Push(double x)
    {
      m_n++;

      if (m_n == 1)
      {
        m_oldM = m_newM = x;
        m_oldS = 0;
      }
      else
      {
        // E.g. pushing 10 then 12 gives mean 11 and S = 0 + 2*1 = 2, so variance 2/1 and deviation
        // about 1.41.
        m_newM = m_oldM + (x - m_oldM) / m_n;
        m_newS = m_oldS + (x - m_oldM) * (x - m_newM);

        m_oldM = m_newM;
        m_oldS = m_newS;
      }
    }

    /// <summary>
    /// Reverses a Push of x: the mean without x is (n*mean - x)/(n-1), and S loses x's
    /// contribution.
    /// </summary>
    public static void Pop(double x)
    {
      m_oldM = (m_n * m_newM - x) / (m_n - 1);
      m_oldS = m_newS - (x - m_oldM) * (x - m_newM);

      m_newM = m_oldM;
      m_newS = m_oldS;
      m_n--;
    }

    public static double Mean()
    {
      return (m_n > 0) ? m_newM : 0;
    }

    public static double Variance()
    {
      // Sample variance divided by n-1; fewer than two values give 0.
      return (m_n > 1) ? m_newS / (m_n - 1) : 0;
    }

    public static double StandardDeviation()
    {
      return Math.Sqrt(Variance());
    }
  }
}
