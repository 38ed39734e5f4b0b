/*
 * Defines a fixed set of administrator permission entries. Each entry holds a class code, an entry
 * code and three boolean flags. The AdminPermissionDefine constructor builds nineteen entries and
 * keeps each in its own field. It also puts every one of them in permissionList, and both paths
 * hold the same object rather than a copy, so a flag changed through a field is seen through the
 * list and the other way round. Only the MM_A11, FB_F11 and FB_F12 entries start with is_Allow
 * true, and every entry starts with is_Allow_Sub and is_Allow_DSub false.
 */
using System.Collections;

namespace ChurchManager.Library
{
    /// <summary>
    /// A single permission entry. amp_Class carries a group code (MM, MS, MSG or FB in the shown
    /// data), and amp_Code is the group code followed by an underscore and a suffix, such as MS_A20
    /// in group MS.
    /// </summary>
    public class AdminPermissionDefineField
    {

        protected internal string amp_Class;
        protected internal string amp_Code;
        protected internal bool is_Allow;
        protected internal bool is_Allow_Sub;
        protected internal bool is_Allow_DSub;

        /// <summary>
        /// Leaves both codes null and all three flags false, so an entry built this way has no code
        /// to match until its fields are assigned.
        /// </summary>
        public AdminPermissionDefineField()
        {
            amp_Class = null;
            amp_Code = null;
            is_Allow = false;
            is_Allow_Sub = false;
            is_Allow_DSub = false;
        }

        /// <summary>
        /// AdminPermissionDefine uses this to build each predefined entry, and the arguments go
        /// onto the fields in parameter order.
        /// </summary>
        protected internal AdminPermissionDefineField(string arg_amp_Class, string arg_amp_Code, bool arg_Allow, bool arg_Allow_Sub, bool arg_Allow_DSub)
        {
            amp_Class = arg_amp_Class;
            amp_Code = arg_amp_Code;
            is_Allow = arg_Allow;
            is_Allow_Sub = arg_Allow_Sub;
            is_Allow_DSub = arg_Allow_DSub;
        }
    }


    public class AdminPermissionDefine
    {
        #region 관리자 권한 클레스 선언부(청구처 전용)

        // 청구처 등록
        protected internal AdminPermissionDefineField MmA11Permission;

        // 청구처 현황 스탠다드 관리 [등록 권한]
        protected internal AdminPermissionDefineField MmA99Permission;

        // 전도시스템 구분 등록/수정 권한 [등록]
        protected internal AdminPermissionDefineField MsA11Permission;

        // 교회 정보 등록/수정 권한 [등록]
        protected internal AdminPermissionDefineField MsA12Permission;

        // 시스템 초기화 [수정]
        protected internal AdminPermissionDefineField MsA13Permission;

        // 청구처 현황 [조회] 
        protected internal AdminPermissionDefineField MsgA14Permission;
        
        // 청구/납입 [조회] 권한
        protected internal AdminPermissionDefineField MsgA15Permission;

        // 명단출력 [조회] 
        protected internal AdminPermissionDefineField MsgA16Permission;

        // 전도시스템 구분/교회 정보 수정 권한 [수정]
        protected internal AdminPermissionDefineField MsA17Permission;

        // 시스템 요금 관리
        protected internal AdminPermissionDefineField MsA20Permission;

        // 시스템 요금 조견표 조회
        protected internal AdminPermissionDefineField MsA21Permission;

        // 청구서(계산서) 작성
        protected internal AdminPermissionDefineField MsA22Permission;

        // 전도시스템 구분 삭제 권한 [삭제]
        protected internal AdminPermissionDefineField MsA23Permission;

        // 교회 정보 삭제 권한 [삭제]
        protected internal AdminPermissionDefineField MsA24Permission;

        // 관리자 계정 권한 [조회]
        protected internal AdminPermissionDefineField MsA25Permission;
        
        // 관리자 계정 권한 [수정]        
        protected internal AdminPermissionDefineField MsA26Permission;

        // 관리자 비밀번호 수정
        protected internal AdminPermissionDefineField MsA27Permission;

        // 원격지원권한
        protected internal AdminPermissionDefineField FbF11Permission;
        protected internal AdminPermissionDefineField FbF12Permission;
        #endregion

        /// <summary>
        /// ArrayList is untyped, so whatever reads from it must cast each item back to
        /// AdminPermissionDefineField before it can reach the codes or flags.
        /// </summary>
        protected internal ArrayList permissionList;
        public AdminPermissionDefine()
        {
            permissionList = new ArrayList();

            // Among all nineteen entries, only this one and the two FB entries below are created
            // with is_Allow true; the rest start with every flag false.
            MmA11Permission = new AdminPermissionDefineField("MM", "MM_A11", true, false, false);
            MmA99Permission = new AdminPermissionDefineField("MM", "MM_A99", false, false, false);
            MsA11Permission = new AdminPermissionDefineField("MS", "MS_A11", false, false, false);
            MsA12Permission = new AdminPermissionDefineField("MS", "MS_A12", false, false, false);
            MsA13Permission = new AdminPermissionDefineField("MS", "MS_A13", false, false, false);
            MsgA14Permission = new AdminPermissionDefineField("MSG", "MSG_A14", false, false, false);
            MsgA15Permission = new AdminPermissionDefineField("MSG", "MSG_A15", false, false, false);
            MsgA16Permission = new AdminPermissionDefineField("MSG", "MSG_A16", false, false, false);
            MsA17Permission = new AdminPermissionDefineField("MS", "MS_A17", false, false, false);
            MsA20Permission = new AdminPermissionDefineField("MS", "MS_A20", false, false, false);
            MsA21Permission = new AdminPermissionDefineField("MS", "MS_A21", false, false, false);
            MsA22Permission = new AdminPermissionDefineField("MS", "MS_A22", false, false, false);
            MsA23Permission = new AdminPermissionDefineField("MS", "MS_A23", false, false, false);
            MsA24Permission = new AdminPermissionDefineField("MS", "MS_A24", false, false, false);
            MsA25Permission = new AdminPermissionDefineField("MS", "MS_A25", false, false, false);
            MsA26Permission = new AdminPermissionDefineField("MS", "MS_A26", false, false, false);
            MsA27Permission = new AdminPermissionDefineField("MS", "MS_A27", false, false, false);

            FbF11Permission = new AdminPermissionDefineField("FB", "FB_F11", true, false, false);
            FbF12Permission = new AdminPermissionDefineField("FB", "FB_F12", true, false, false); 

            // The list begins with the two FB entries and then follows the field declaration
            // order, nineteen items in all, so any access by index depends on this exact order.
            permissionList = new System.Collections.ArrayList();            
            permissionList.Add( FbF11Permission );
            permissionList.Add( FbF12Permission );            
            permissionList.Add( MmA11Permission );
            permissionList.Add( MmA99Permission );
            permissionList.Add( MsA11Permission );
            permissionList.Add( MsA12Permission );
            permissionList.Add( MsA13Permission );
            permissionList.Add( MsgA14Permission );
            permissionList.Add( MsgA15Permission );
            permissionList.Add( MsgA16Permission );
            permissionList.Add( MsA17Permission );
            permissionList.Add( MsA20Permission );
            permissionList.Add( MsA21Permission );
            permissionList.Add(MsA22Permission);
            permissionList.Add(MsA23Permission);
            permissionList.Add( MsA24Permission );
            permissionList.Add( MsA25Permission );
            permissionList.Add( MsA26Permission );
            permissionList.Add(MsA27Permission);
            
        }
    }
}
