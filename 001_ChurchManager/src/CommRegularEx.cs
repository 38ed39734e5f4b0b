using System.Text.RegularExpressions;

namespace ChurchManager
{
    /// <summary>Input checks by regular expression.</summary>
    public static class CommRegularEx
    {
        /// <summary>True when the text is one e-mail address: name@domain.tld.</summary>
        public static bool CheckRegularEx_Email(string argEmail)
        {
            return argEmail != null && Regex.IsMatch(argEmail.Trim(), @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$");
        }
    }
}
