namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>Login against the local database, the online server or the LAN server.</summary>
    public enum CmsLoginMode
    {
        local,
        network,
        ipnetwork
    }
}
