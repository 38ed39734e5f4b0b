using ChurchManager.Library;
using Xunit;

namespace ChurchManager.Tests
{
    public class NumericInputTests
    {
        // The budget period boxes take a keystroke only when it is digits or one number symbol.
        [Fact]
        public void Only_digits_or_a_lone_number_symbol_are_numeric_input()
        {
            Assert.True(OverInputNumaric.AreAllValidNumeric("2024"));
            Assert.True(OverInputNumaric.AreAllValidNumeric(System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign));
            Assert.False(OverInputNumaric.AreAllValidNumeric("-5"));
            Assert.False(OverInputNumaric.AreAllValidNumeric("12a"));
        }
    }
}
