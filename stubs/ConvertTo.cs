// Stand-in for the maker's No1Lib.Utils.ConvertTo, which is not in the sources: null, DBNull or
// text that does not parse give 0 or DateTime.MinValue.
using System;
using System.Globalization;

namespace No1Lib.Utils
{
    public static class ConvertTo
    {
        public static decimal Decimal(object value)
        {
            decimal result;
            decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public static int Int(object value)
        {
            return (int)Decimal(value);
        }

        public static DateTime Date(object value)
        {
            if (value is DateTime) return (DateTime)value;
            DateTime result;
            return DateTime.TryParse(Convert.ToString(value), out result) ? result : DateTime.MinValue;
        }
    }
}
