using System;
using System.Globalization;

namespace PririTo
{
    /// <summary>
    /// Number formatting for labels: 999, 1.5K, 12.34M, ... (cut, not rounded, so a label never
    /// shows more than the amount).
    /// </summary>
    public static class StringUtils
    {
        static readonly string[] UNITS = { "", "K", "M", "B", "T" };

        public static string GetNumStr(long n)
        {
            if (n < 1000)
            {
                return n.ToString(CultureInfo.InvariantCulture);
            }
            return GetShortStr(n);
        }

        public static string GetNumStr(float n)
        {
            if (n < 1000)
            {
                return (Math.Floor(n * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture);
            }
            return GetShortStr(n);
        }

        static string GetShortStr(double n)
        {
            int i = 0;
            double unit = 1;
            while (n >= 1000 * unit && i < UNITS.Length - 1)
            {
                unit *= 1000;
                i++;
            }
            // Hundredths counted in one division, so 2070 cuts to 2.07, not 2.0699...
            return (Math.Floor(n * 100 / unit) / 100).ToString("0.##", CultureInfo.InvariantCulture) + UNITS[i];
        }
    }
}
