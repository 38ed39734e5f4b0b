/*
 * Holds the window's state fields and two constructors that differ in how data setup starts. The
 * parameterized constructor stores the mode, parent list, parent row and optional member key
 * before InitializeComponent and sets bol_IsInitialzeEvent, so Window_Initialized runs the setup.
 * The parameterless one clears that flag, leaving setup to a later PopChristianDetail_Init call.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;

using ChurchManager.Library;
using DevExpress.XtraRichEdit;
using DevExpress.Xpf.Printing;

namespace ChurchManager.ViewWindow {
    /// <summary>
    /// PopChristianDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopChristianDetail : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Mody selects edit mode; any other value is treated as a new entry.
        /// </summary>
        private EmPageActMove pageActMode;
        private DsBRANOVAN dsBranovan;
        /// <summary>
        /// Points to the same DataSet as dsBranovan once setup runs.
        /// </summary>
        private DsBRANOVAN dsBranovanCode;
        private DsBRANOVAN dsBranovanAdd;
        private DataTable dtCode;
        private DataTable dtCodeDefine;
        private DataTable dtChrist;
        private DataTable dtChristFamily;
        private DataTable dtChristLocalWorShip;
        private DataTable dtChristAttend;
        private DataTable dtChristOffering;
        private DataTable dtChristDuty;
        private DataTable dtChristGrade;
        private long? christFamilyKey;
        /// <summary>
        /// Prefill values for a new family member's code, phone and address; setup resets them to
        /// empty strings.
        /// </summary>
        private string str_christFamily_Code;
        private string str_christFamily_Tel;
        private string str_christFamily_ZonecodeHome;
        private string str_christFamily_Zip1Home;
        private string str_christFamily_Zip2Home;
        private string str_christFamily_Addr1Home;
        private string str_christFamily_Addr2Home;
        private string str_christFamily_Addr3Home;
        private DataTable dtParentChrist;
        private DataRow drParentChrist;
        private long? lgParentChrist;
        private ChristListSearchKey familySerchKey;
        private DataRow drCurrentFamiliyChrist;
        private bool isExeAddinfo_LocalWorShip;
        private bool isExeAddinfo_Attending;
        private bool isExeAddinfo_Offering;
        private bool isCheck_GridDuty;
        private bool isCheck_GridGrade;
        /// <summary>
        /// Gate read by Window_Initialized. It is true once mode and parent data were supplied.
        /// </summary>
        private bool bol_IsInitialzeEvent;

        /// <처리 초기화>
        #region ==== < PopChristianDetail > ====
        public PopChristianDetail() {
            this.bol_IsInitialzeEvent = false;
            InitializeComponent();
            // Both constructors set the FI_AMOUNT currency mask after InitializeComponent, once
            // that settings object exists.
            this.TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
        }
        #endregion
        #region ==== < PopChristianDetail > ====
        /// <param name="argActMode">처리 모드</param>
        /// <param name="argCmSeq">cm_seq 값.. null 처리 가능</param>
        public PopChristianDetail(EmPageActMove argActMode, long?argCmSeq, DataTable argDtChristList, DataRow argDrChrist) {
            this.bol_IsInitialzeEvent = true;
            pageActMode = argActMode;
            this.dtParentChrist = argDtChristList;
            this.drParentChrist = argDrChrist;
            lgParentChrist = argCmSeq;
            InitializeComponent();
            this.TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            // Only this constructor sets the two grid check flags explicitly.
            this.isCheck_GridDuty = false;
            this.isCheck_GridGrade = false;
        }
        #endregion
    }
}
