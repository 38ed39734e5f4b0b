namespace ChurchManager
{
    /// <summary>Where the database is: none, the embedded main file, the online server, the LAN server, or the embedded file of the LAN settings.</summary>
    public enum DataServerType
    {
        None,
        FbEmbed,
        FbNetwork,
        FbIpNetwork,
        FbIpNetworkConfig
    }
}
