namespace ChurchManager
{
    /// <summary>What a member search hands back.</summary>
    public enum SelectedChristMode
    {
        SimpleChristianData
    }
}
