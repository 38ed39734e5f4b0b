/*
 * Checks whether a string is made only of decimal digits, and also accepts a string that is
 * exactly one current-culture number, currency or percent symbol on its own.
 */
namespace ChurchManager.Library
{
    using System.Runtime.CompilerServices;

    public static class OverInputNumaric
    {
        /// <summary>
        /// Returns true at once when the whole string equals one culture symbol, for example "-" or
        /// "." under en-US. Otherwise each character must pass char.IsDigit. An empty string skips
        /// the loop and returns true, and null fails every comparison and then throws at
        /// str.Length.
        /// </summary>
        public static bool AreAllValidNumeric(string str)
        {
            bool flag = true;
            if ((((str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator)) || ((str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign))) || (((str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) || ((str == System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentDecimalSeparator))) || (((str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentGroupSeparator) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol)) || ((str == System.Globalization.NumberFormatInfo.CurrentInfo.PerMilleSymbol) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveInfinitySymbol))) || (str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveSign))
            {
                return flag;
            }
            int num = 0;
            int length = str.Length;
            while (num < length)
            {
                char ch = str[num];
                // The AND keeps scanning after a failure, but the result cannot become true again.
                // For example "12a" gives true, true, false and ends false.
                flag &= char.IsDigit(ch);
                num++;
            }
            return flag;
        }
    }
}
