namespace ChurchManager
{
    /// <summary>Offerings of all givers, of givers who are members, or of the others.</summary>
    public enum EmSearchOfferingChristMode
    {
        All,
        Debtor_Christ,
        Debtor_NotChrist
    }
}
