namespace ChurchManager
{
    /// <summary>A workspace of the main window.</summary>
    public enum OpenLayoutManager
    {
        OpenHome,
        OpenChristian,
        OpenSetup
    }
}
