/*
 * The value of a battle prop as shown: a rate (a key ending in "Rate", e.g. "0.05") as a percentage
 * ("5%"), any other value as it is.
 */
using System.Globalization;

namespace Base
{
    public static class BattleExtraProp
    {
        public static string JudgeRate(string value, string key)
        {
            if (!key.EndsWith("Rate"))
                return value;
            return (decimal.Parse(value, CultureInfo.InvariantCulture) * 100).ToString("0.##", CultureInfo.InvariantCulture) + "%";
        }
    }
}
