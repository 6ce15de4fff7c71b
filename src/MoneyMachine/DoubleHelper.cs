using System.Globalization;

namespace MoneyMachine
{
    public static class DoubleHelper
    {
        /// <summary>
        /// The compressed formats write '.' decimals whatever the current culture.
        /// </summary>
        public static double Parse(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
