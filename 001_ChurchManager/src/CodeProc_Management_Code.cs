namespace ChurchManager
{
    /// <summary>CODE_UTIL_LEF codes of the last LAN login: its type and the administrator's id.</summary>
    public static class CodeProc_Management_Code
    {
        public const int Client_Login_Admin_Select = 101;
        public const int Client_Login_Admin_ID = 102;
    }
}
