namespace ChurchManager
{
    /// <summary>Which condition the member list is selected by.</summary>
    public enum ChristMemberFilter
    {
        None,
        AllFilter,
        DetailFilter,
        ChristSEQ,
        ChristName,
        ChristCode,
        Birthday,
        Email,
        HpNo,
        TelNo
    }
}
