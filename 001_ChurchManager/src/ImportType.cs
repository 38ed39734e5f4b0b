namespace ChurchManager
{
    /// <summary>Kind of a finance entry; the value is stored in FI_IMPORT_TYPE and matches the account codes (733 offering, 734 income, 741 expense).</summary>
    public enum ImportType
    {
        Offering = 733,
        Income = 734,
        Import = 734,
        Expense = 741
    }
}
