namespace ChurchManager
{
    /// <summary>The hash of the stored password.</summary>
    public enum EmTextEncodingType
    {
        MD5,
        SHA5_Add
    }
}
