namespace ChurchManager
{
    /// <summary>The edition. Names are data: they are parsed from the licence server's version code and stored.</summary>
    public enum SystemVersion
    {
        None = 0,
        Lite,
        LiteFree,
        LiteOne,
        LiteOneM,
        Net_Lite,
        Net_Lite_Admin,
        CMS1NTA,
        CMS1NTG
    }
}
