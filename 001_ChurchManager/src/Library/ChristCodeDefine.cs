namespace ChurchManager.Library
{
    /// <summary>
    /// The flags of one CHRIST_CODE_DEFINE row to update; a null field leaves its column as it is.
    /// </summary>
    public class ChristCodeDefine
    {
        public object _CDD_SEQ;
        public object _CDD_SHOW_MANAGE;
        public object _CCD_CAN_USED;
        public object _CCD_CAN_DELETE;
        public object _CCD_CAN_PDELETE;
    }
}
