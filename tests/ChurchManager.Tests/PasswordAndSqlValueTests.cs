/*
 * Checks the CommUtility helpers that login and query building rely on. Password hashing must be
 * repeatable, must change with the input, and must differ between the desktop and web variants.
 * SQL literals must come out with their separator, quotes and null spelling exact to the
 * character. Boolean flags must map to 1, 0 or null.
 */
using System;
using ChurchManager;
using Xunit;

namespace ChurchManager.Tests
{
    public class PasswordAndSqlValueTests
    {
        // Login compares the stored C_PASSWD with the hash of what was typed; the stored length
        // (50 bytes or less: MD5, more: SHA-512) tells mCustomer_PWD_TextIncodingType which hash.
        [Fact]
        public void Password_hashes_are_stable_salted_and_told_apart_by_length()
        {
            Assert.Equal(CommUtility.fConvertSHA_5("church1234"), CommUtility.fConvertSHA_5("church1234"));
            Assert.NotEqual(CommUtility.fConvertSHA_5("church1234"), CommUtility.fConvertSHA_5("church1235"));
            Assert.NotEqual(CommUtility.fConvertSHA_5("church1234"), CommUtility.fConvertSHA_5_Web("church1234"));
            Assert.True(CommUtility.fConvertMD5("church1234").Length <= 50);
            Assert.True(CommUtility.fConvertSHA_5("church1234").Length > 50);
            // An empty input gives an empty string rather than a digest.
            Assert.Equal("", CommUtility.fConvertSHA_5(""));
        }

        [Fact]
        public void Sql_values_are_quoted_escaped_and_null_for_DBNull()
        {
            // The value is trimmed, its apostrophe is doubled and it is wrapped in quotes. DBNull
            // gives " null" with a leading space, while the bool helper gives "null" with none.
            Assert.Equal(",'O''Brien'", CommUtility.fDataDbStrToSqlValue(" O'Brien ", ","));
            Assert.Equal(", null", CommUtility.fDataDbStrToSqlValue(DBNull.Value, ","));
            // A plain null, unlike DBNull, throws, and xUnit's Throws requires the exact Exception
            // type, not a subclass.
            Assert.Throws<Exception>(() => CommUtility.fDataDbStrToSqlValue((object)null, ","));
            Assert.Equal(",1", CommUtility.fDataDbBoolToSqlValue(true, ","));
            Assert.Equal(",null", CommUtility.fDataDbBoolToSqlValue(DBNull.Value, ","));
        }

        [Fact]
        public void Flags_become_1_0_or_no_condition()
        {
            // A nullable bool and the text "False" both convert, while null or unparseable text
            // gives null.
            Assert.Equal("1", CommUtility.fConvertStrBoolToQuery((bool?)true));
            Assert.Equal("0", CommUtility.fConvertStrBoolToQuery("False"));
            Assert.Null(CommUtility.fConvertStrBoolToQuery((bool?)null));
            Assert.Null(CommUtility.fConvertStrBoolToQuery("maybe"));
        }
    }
}
