/*
 * Lists the screens the main window can open, one value per screen. Values are numbered from zero
 * in declaration order, so inserting a member shifts the number of every member after it.
 */
namespace ChurchManager
{
    /// <summary>A screen of the main window.</summary>
    public enum OpenLayoutContent
    {
        OpenMainHome,
        OpenMainAbout,
        OpenChristianManage,
        OpenChristianSetup,
        OpenChristianStatistic,
        OpenAdminLocalWorship,
        OpenAdminAttendance,
        OpenFinanceOfferingManage,
        /// <summary>
        /// The income entry screen closes itself by passing this value.
        /// </summary>
        OpenFinanceImportManage,
        OpenFinanceExpendManage,
        OpenFinanceSetup,
        OpenFinanceReport,
        OpenFinanceStatistic,
        OpenFinanceChristianList,
        OpenOfferingStatistic,
        OpenIncomStatistic,
        OpenPaymentStatistic,
        OpenBudgetManage,
        OpenBudgetStatistic,
        OpenLocalWorshipStatistic,
        OpenSmsSender,
        OpenSmsHistory,
        OpenCsHmoe,
        OpenSystemUserManager,
        OpenSetupManager,
        OpenSetup,
        OpenSystemConnectSetup,
        OpenSetupChristian,
        OpenSetupFinance
    }
}
