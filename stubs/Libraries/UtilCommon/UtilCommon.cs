// Stands in for the UtilCommon library: string conversions with a fallback, and paths beside the program.
using System;
using System.IO;

namespace UtilCommon
{
    public static class ConvertType
    {
        public static short StrToShort(string value)
        {
            return StrToShort(value, 0);
        }

        public static short StrToShort(string value, int defaultValue)
        {
            short result;
            return short.TryParse(value, out result) ? result : (short)defaultValue;
        }

        public static int StrToInt(string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static bool StrToBool(string value, bool defaultValue)
        {
            bool result;
            if (bool.TryParse(value, out result))
                return result;
            int number;
            return int.TryParse(value, out number) ? number != 0 : defaultValue;
        }

        public static float StrToFloat(string value, float defaultValue)
        {
            float result;
            return float.TryParse(value, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }

    public static class EnvironmentUtil
    {
        /// <summary>The path relative to the program's folder.</summary>
        public static string GetFullPath(string relativePath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }
    }
}
