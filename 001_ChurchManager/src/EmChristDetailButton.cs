namespace ChurchManager
{
    /// <summary>What the member detail window does after saving.</summary>
    public enum EmChristDetailButton
    {
        SaveToClose,
        saveToNew,
        saveToMody,
        saveToAddFamily
    }
}
