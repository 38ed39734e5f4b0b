namespace ChurchManager
{
    /// <summary>Whether the connection settings are made at first start or changed while in use.</summary>
    public enum EmOptionEditMode
    {
        useInitMode,
        useUsingMode
    }
}
