namespace ChurchManager
{
    /// <summary>Whether a detail window adds a new entry or edits one.</summary>
    public enum EmPageActMove
    {
        Insert,
        Mody
    }
}
