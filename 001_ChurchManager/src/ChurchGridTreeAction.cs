namespace ChurchManager
{
    /// <summary>What a code tree does after it is filled.</summary>
    public enum ChurchGridTreeAction
    {
        None,
        AutoFocus,
        DataGet
    }
}
