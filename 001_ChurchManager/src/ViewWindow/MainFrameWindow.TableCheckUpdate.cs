/*
 * Checks the database schema and brings it up to date in four ordered phases. First it creates
 * eight tables if they are missing. Next it converts eight money columns whose reported type
 * differs from the expected one. It then adds missing columns and runs code and birthday data
 * migrations. Last, it drops two old indexes and creates any missing ones. Most steps read first,
 * change only what is absent or different, then read again to confirm. A failed table creation
 * shuts the application down, and any later failure throws so that the steps after it do not run.
 */
using System;
using System.ComponentModel; // InitializeComponent
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.InteropServices; //DllImport

//DevExpress 사용설정
using DevExpress.Xpf;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow
{
	/// <summary>
	/// MainFrameWindow.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class MainFrameWindow : DXRibbonWindow
	{
		/// <summary>
		/// Returns nothing; success shows only as reaching the end. The phases depend on each
		/// other: the type checks touch BUDGET_ACCOUNT, which the table phase has already ensured,
		/// and the D1–D3 and birthday indexes name columns that the column phase adds.
		/// </summary>
		private void mSystem_DB_Table_Check_Update()
		{
            // The data set is used only for its TABLE_LIST table, which serves as the result
            // buffer for every table lookup in the first phase.
            DsCmdHelper_Db_INIT ds = new DsCmdHelper_Db_INIT();
			// Every check and change below goes through this one command helper, built on the
			// connection data held by the shared App.dbCmdHelper.
			DbCmdHelper_DB_INIT dbcmd = new DbCmdHelper_DB_INIT(App.dbCmdHelper.DbConDataHelper);

            // Clearing before each lookup keeps the row count meaningful. Without it, rows left
            // over from an earlier table that was found would make Rows.Count at least 1, and a
            // missing table would be skipped.
            ds.Tables["TABLE_LIST"].Clear();
            // The lookup fills TABLE_LIST for the named table, and an empty result is taken to
            // mean the table does not exist and must be created.
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"],"MESSAGE_SEND_RECEIPT");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                // Only a false return counts as failure here; an exception from the create call is
                // not caught in this method and propagates to its caller.
                result = dbcmd.mSystemDb_MESSAGE_SEND_RECEIPT_CREATE();
                if (result == false)
                {
                    // The message says a required table could not be created and asks the user to
                    // contact support. The bracketed tag names the area: BUDGET_ACCOUNT uses a
                    // budget tag, and the other tables share a settings tag.
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Shutdown asks WPF to end the application but does not stop this method. The
                    // return after it is what keeps the remaining tables, columns and indexes from
                    // being touched after a failed creation.
                    Application.Current.Shutdown();
                    return;
                }
            }

            // Same clear, look up and create pattern as above. BUDGET_ACCOUNT is guaranteed here,
            // before its three amount columns are type-checked and its BA_ACCOUNT column is added
            // further down.
            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "BUDGET_ACCOUNT");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_BUDGET_ACCOUNT_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[예산]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            // CODE_DEFINE is checked independently of the tables before it, so a database missing
            // only some of the eight tables gets just those created.
            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "CODE_DEFINE");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_CODE_DEFINE_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            // The three ADMIN tables are checked one after another in the order member,
            // permission, group, and each is created only when its own lookup comes back empty.
            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "ADMIN_MEMBER");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_ADMIN_MEMBER_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "ADMIN_PERMISSION");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_ADMIN_PERMISSION_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "ADMIN_GROUP");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_Admin_Group_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            // The two CHRIST tables close the table phase. Once it completes, all eight tables
            // have either been found or been created with a true result.
            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "CHRIST_GRADE");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_ChristGrade_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            ds.Tables["TABLE_LIST"].Clear();
            dbcmd.mSystemDb_Select(ds.Tables["TABLE_LIST"], "CHRIST_DUTY");
            if (ds.Tables["TABLE_LIST"] == null || ds.Tables["TABLE_LIST"].Rows.Count < 1)
            {
                bool result = false;
                result = dbcmd.mSystemDb_ChristDuty_CREATE();
                if (result == false)
                {
                    MessageBox.Show("필수 테이블을 생성할수 없습니다.[설정항목]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                    return;
                }
            }

            //테이블 항목에 Varchar 항목이 Decimal(18,4) 으로 변경되었음을 확인함
            string[] vRange1 = dbcmd.mSystemDb_TableColumnType("FINANCE_IMPORT", "FI_AMOUNT"); //번호,크기,속성저장,소숫점자리수
            // The column description comes back as four strings, labelled by the trailing comment.
            // All four must match the expected values exactly as text, and any single difference
            // sends the column through conversion. The array is indexed directly, so this step
            // relies on the column existing and the result having at least four entries.
            if (vRange1[0] != "16" || vRange1[1] != "2" || vRange1[2] != "18" || vRange1[3] != "-4")
            {
                // The convert call's outcome is not used. A fresh read after it decides success,
                // and if the four strings still differ the method throws, so none of the later
                // columns, migrations or indexes are processed.
                dbcmd.mSystemDb_TableColumnConvert_Decimal("FINANCE_IMPORT", "FI_AMOUNT");
                vRange1 = dbcmd.mSystemDb_TableColumnType("FINANCE_IMPORT", "FI_AMOUNT"); //번호,크기,속성저장,소숫점자리수
                if (vRange1[0] != "16" || vRange1[1] != "2" || vRange1[2] != "18" || vRange1[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            // The same check, convert and recheck sequence repeats for FO_AMOUNT. A column that
            // already matches costs one read and no change.
            string[] vRange2 = dbcmd.mSystemDb_TableColumnType("FINANCE_EXPENSE", "FO_AMOUNT"); //번호,크기,속성저장,소숫점자리수
            if (vRange2[0] != "16" || vRange2[1] != "2" || vRange2[2] != "18" || vRange2[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("FINANCE_EXPENSE", "FO_AMOUNT");
                vRange2 = dbcmd.mSystemDb_TableColumnType("FINANCE_EXPENSE", "FO_AMOUNT"); //번호,크기,속성저장,소숫점자리수
                if (vRange2[0] != "16" || vRange2[1] != "2" || vRange2[2] != "18" || vRange2[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            // BUDGET_MASTER has three columns checked one after another. Converting one does not
            // make the others pass, so each has its own read, conversion and confirmation.
            string[] vRange3 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_TOTAL_BUDGET"); //번호,크기,속성저장,소숫점자리수
            if (vRange3[0] != "16" || vRange3[1] != "2" || vRange3[2] != "18" || vRange3[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_MASTER", "BM_TOTAL_BUDGET");
                vRange3 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_TOTAL_BUDGET"); //번호,크기,속성저장,소숫점자리수
                if (vRange3[0] != "16" || vRange3[1] != "2" || vRange3[2] != "18" || vRange3[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            string[] vRange4 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_ALLOCATED_ORG"); //번호,크기,속성저장,소숫점자리수
            if (vRange4[0] != "16" || vRange4[1] != "2" || vRange4[2] != "18" || vRange4[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_MASTER", "BM_ALLOCATED_ORG");
                vRange4 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_ALLOCATED_ORG"); //번호,크기,속성저장,소숫점자리수
                if (vRange4[0] != "16" || vRange4[1] != "2" || vRange4[2] != "18" || vRange4[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            string[] vRange5 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_ALLOCATED_ETC"); //번호,크기,속성저장,소숫점자리수
            if (vRange5[0] != "16" || vRange5[1] != "2" || vRange5[2] != "18" || vRange5[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_MASTER", "BM_ALLOCATED_ETC");
                vRange5 = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_ALLOCATED_ETC"); //번호,크기,속성저장,소숫점자리수
                if (vRange5[0] != "16" || vRange5[1] != "2" || vRange5[2] != "18" || vRange5[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            // The three BUDGET_ACCOUNT amount columns follow. The table itself is guaranteed by
            // the first phase, so the lookup targets a table that exists.
            string[] vRange6 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT"); //번호,크기,속성저장,소숫점자리수
            if (vRange6[0] != "16" || vRange6[1] != "2" || vRange6[2] != "18" || vRange6[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_ACCOUNT", "BA_AMOUNT");
                vRange6 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT"); //번호,크기,속성저장,소숫점자리수
                if (vRange6[0] != "16" || vRange6[1] != "2" || vRange6[2] != "18" || vRange6[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            string[] vRange7 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT_SUB"); //번호,크기,속성저장,소숫점자리수
            if (vRange7[0] != "16" || vRange7[1] != "2" || vRange7[2] != "18" || vRange7[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_ACCOUNT", "BA_AMOUNT_SUB");
                vRange7 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT_SUB"); //번호,크기,속성저장,소숫점자리수
                if (vRange7[0] != "16" || vRange7[1] != "2" || vRange7[2] != "18" || vRange7[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }

            string[] vRange8 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT_DSUB"); //번호,크기,속성저장,소숫점자리수
            if (vRange8[0] != "16" || vRange8[1] != "2" || vRange8[2] != "18" || vRange8[3] != "-4")
            {
                dbcmd.mSystemDb_TableColumnConvert_Decimal("BUDGET_ACCOUNT", "BA_AMOUNT_DSUB");
                vRange8 = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_AMOUNT_DSUB"); //번호,크기,속성저장,소숫점자리수
                if (vRange8[0] != "16" || vRange8[1] != "2" || vRange8[2] != "18" || vRange8[3] != "-4")
                {
                    throw new Exception("컬럼 정보가 변경되지 않았습니다.");
                }
            }


            //CHRIST_CODE, CD_D1, CD_D2, CD_D3 (INTEGER) 형식에 대한 항목 추가
            string[] vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D1");
            // For added columns, a null result means the column is absent, which is the only case
            // that triggers creation. A column that exists is left as it is, whatever its type.
            if (vdata == null)
            {
                // The type is passed as raw SQL text (here INTEGER), followed by a description
                // string. The column is read back afterwards because the create call's result is
                // not used.
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_CODE", "CD_D1", "INTEGER", "트리구성 Depth1");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D1");
                if ( vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }
            // CD_D2 and CD_D3 are checked separately, so a database holding only some of the three
            // depth columns gets just the missing ones. All three must exist before the CD_D123
            // index further down.
            vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D2");
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_CODE", "CD_D2", "INTEGER", "트리구성 Depth2");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D2");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }
            vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D3");
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_CODE", "CD_D3", "INTEGER", "트리구성 Depth3");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_CODE", "CD_D3");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }

            //BUDGET_ACCOUNT, BA_ACCOUNT (INTEGER) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_ACCOUNT");
            // BA_ACCOUNT is added here, ahead of the text-to-index conversion calls below, one of
            // which is the BudgetAccount_Account step.
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("BUDGET_ACCOUNT", "BA_ACCOUNT", "INTEGER", "예산계정");
                vdata = dbcmd.mSystemDb_TableColumnType("BUDGET_ACCOUNT", "BA_ACCOUNT");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }

            //CUSTOMER_MEMBER, C_NUMBER (VARCHAR20), C_CEO, C_BIZTYPE, C_BIZCLASS, C_M_TEL, C_M_EMAIL, C_M_DUTY, C_IMAGE_BM (BLOB) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("CUSTOMER_MEMBER", "C_NUMBER");
            // C_NUMBER stands for the whole group of eight business-info columns. If it exists,
            // none of the eight creations run; after creating them, only C_NUMBER is read back to
            // confirm.
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_NUMBER", "VARCHAR(20)", "사업자번호");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_CEO", "VARCHAR(20)", "대표자명");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_BIZTYPE", "VARCHAR(100)", "종목");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_BIZCLASS", "VARCHAR(100)", "업태");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_M_TEL", "VARCHAR(20)", "담당자 연락처");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_M_EMAIL", "VARCHAR(60)", "담당자 이메일");
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_M_DUTY", "VARCHAR(60)", "담당자 직책");
                // The BLOB type string is passed through unchanged to the create call, just as the
                // VARCHAR sizes are for the columns above it.
                dbcmd.mSystemDb_TableColumnCreate("CUSTOMER_MEMBER", "C_IMAGE_BM", "BLOB SUB_TYPE 0 SEGMENT SIZE 80", "사업자등록증 사본");
                vdata = dbcmd.mSystemDb_TableColumnType("CUSTOMER_MEMBER", "C_NUMBER");
                if (vdata == null)
                {
                    throw new Exception("사업자정보 컬럼이 생성되지 않았습니다.");
                }
            }

            //텍스트로 저장된 코드를 인덱스로 변환
            dbcmd.mSystemDb_TextToIndexConvert_ChristCode();
            dbcmd.mSystemDb_TextToIndexConvert_Import_Worship();
            dbcmd.mSystemDb_TextToIndexConvert_Import();
            dbcmd.mSystemDb_TextToIndexConvert_Expense();
            dbcmd.mSystemDb_ClearNotUsedCode_ExpenseType_741_742ToNull();
            dbcmd.mSystemDb_TextToIndexConvert_BudgetAccount_Account();
            dbcmd.mSystemDb_TextToIndexConvert_BudgetAccount_BaCode();

            //CHRIST_MEMBER, CM_POST_ZONECODE (VARCHAR(10)) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_POST_ZONECODE");
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_MEMBER", "CM_POST_ZONECODE", "VARCHAR(10)", "새우편번호 2015년도");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_POST_ZONECODE");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }

            //CHRIST_MEMBER, CM_ADDRESS_BUNJI (VARCHAR(100)) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_ADDRESS_BUNJI");
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_MEMBER", "CM_ADDRESS_BUNJI", "VARCHAR(100)", "구 번지주소");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_ADDRESS_BUNJI");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }
            }

            //CHRIST_MEMBER, CM_BIRTHDAYN (INTEGER) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_BIRTHDAYN");
            // Declared outside the branch but assigned and read only inside it, on the pass that
            // creates the birthday column.
            bool result_db, result_db2;
            // The new column's presence is the only marker that the birthday migration ran. The
            // two copy steps execute only on the pass that creates it, and later passes skip them
            // whatever their outcome was.
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("CHRIST_MEMBER", "CM_BIRTHDAYN", "INTEGER", "새우편번호 2015년도");
                vdata = dbcmd.mSystemDb_TableColumnType("CHRIST_MEMBER", "CM_BIRTHDAYN");
                if (vdata == null)
                {
                    throw new Exception("새로운 생일 컬럼이 생성되지 않았습니다. 고객센터로 연락 바랍니다.");
                }

                // Data is copied into the new column first, and the type-to-code conversion runs
                // second. A false from either call throws, so the indexes below are not created on
                // that pass.
                result_db = dbcmd.mSystemDb_CopyData_CmBirthdayToCmBirthdayN();
                if (result_db == false)
                {
                    throw new Exception("생일 데이터 이전에 실패하였습니다. 고객센터로 연락 바랍니다.");
                }

                result_db2 = dbcmd.mSystemDb_CopyConvert_CmBirthdayTypeToCode();
                if(result_db2 == false)
                {
                    throw new Exception("생일형식 데이터 이전에 실패하였습니다. 고객센터로 연락 바랍니다.");
                }

            }

            //BUDGET_MASTER, BM_TOTAL_BUDGET_IN (Decimal(18,4)) 형식에 대한 항목 추가
            vdata = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_TOTAL_BUDGET_IN");
            // BM_TOTAL_BUDGET_IN is the marker for a pair of columns. BM_COMMENT_IN is created
            // only inside this same branch and is not read back, so it is added at most on the
            // pass that adds the income budget column.
            if (vdata == null)
            {
                dbcmd.mSystemDb_TableColumnCreate("BUDGET_MASTER", "BM_TOTAL_BUDGET_IN", "Decimal(18,4)", "수입예산");
                vdata = dbcmd.mSystemDb_TableColumnType("BUDGET_MASTER", "BM_TOTAL_BUDGET_IN");
                if (vdata == null)
                {
                    throw new Exception("컬럼이 생성되지 않았습니다.");
                }

                dbcmd.mSystemDb_TableColumnCreate("BUDGET_MASTER", "BM_COMMENT_IN", "Varchar(120)", "수입설명");
            }

            string result_str;
            // Both old index names are looked up before either is deleted. Throughout this phase,
            // a non-null result from the info call is how the presence of an index is detected.
            result_str = dbcmd.mSystemDb_IndexInfo("CHRIST_CODE_IDX1");
            string result_str2 = dbcmd.mSystemDb_IndexInfo("CHRIST_CODE_IDX2");
            if (result_str != null)
            {
                // The deletion is not confirmed by a second lookup, unlike the index creations
                // below.
                dbcmd.mSystemDb_IndexDelete("CHRIST_CODE_IDX1");
            }

            if (result_str2 != null)
            {
                dbcmd.mSystemDb_IndexDelete("CHRIST_CODE_IDX2");
            }


            // Every index block has one shape: look up by name, create from the table and field
            // list when absent, look up again, and throw with the index name if it is still
            // absent. Presence is judged by name only, so an existing index with that name is kept
            // even if its columns differ.
            string vIndex_Name = "CHRIST_CODE_IDX_CD_SEQ";
            string vTabel_Name = "CHRIST_CODE";
            string vFeild_Name = "CD_SEQ";
            string vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // The local variables are reused for each block. A comma-separated field string is
            // passed as one argument and gives an index over several columns, here CD_CODE then
            // CD_CDD_FK.
            vIndex_Name = "CHRIST_CODE_IDX_CD_CODE";
            vTabel_Name = "CHRIST_CODE";
            vFeild_Name = "CD_CODE,CD_CDD_FK";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "CHRIST_CODE_IDX_CD_TEXT";
            vTabel_Name = "CHRIST_CODE";
            vFeild_Name = "CD_TEXT";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "CHRIST_CODE_IDX_CD_PARENT_SEQ";
            vTabel_Name = "CHRIST_CODE";
            vFeild_Name = "CD_PARENT_CD_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // This index names CD_D1, CD_D2 and CD_D3. If any of them had failed to be created in
            // the column phase, the method would have thrown before reaching here.
            vIndex_Name = "CHRIST_CODE_IDX_CD_D123";
            vTabel_Name = "CHRIST_CODE";
            vFeild_Name = "CD_D1,CD_D2,CD_D3";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // CHRIST_MEMBER indexes start here: sequence, code, name parts, phone parts, email
            // parts and birthday, each in its own block.
            vIndex_Name = "CHRIST_MEMBER_IDX_SEQ";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "CHRIST_MEMBER_IDX_CODE";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_CODE";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // All three name columns go into one index, in the order written in the field string.
            vIndex_Name = "CHRIST_MEMBER_IDX_NAME";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_NAME,CM_NAME_FAST,CM_NAME_LAST";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // The landline number and the three mobile-number parts share one four-column index.
            vIndex_Name = "CHRIST_MEMBER_IDX_TEL";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_TEL_NO,CM_HP_NO_F,CM_HP_NO_M,CM_HP_NO_L";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "CHRIST_MEMBER_IDX_EMAIL";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_EMAIL_ID,CM_EMAIL_DOMAIN";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // This index is on CM_BIRTHDAYN, so it depends on the birthday column created earlier
            // in this method.
            vIndex_Name = "CHRIST_MEMBER_IDX_BITHDAY";
            vTabel_Name = "CHRIST_MEMBER";
            vFeild_Name = "CM_BIRTHDAYN";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // FINANCE_IMPORT indexes start here. FI_AMOUNT is indexed only after its type check in
            // the second phase has passed.
            vIndex_Name = "FINANCE_IMPORT_IDX_SEQ";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_IN_DATE";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_IN_DATE";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_AMOUNT";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_AMOUNT";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_ACCOUNT1";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_ACCOUNT";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // The sub and detail account columns share one index, while FI_ACCOUNT has its own
            // block above.
            vIndex_Name = "FINANCE_IMPORT_IDX_ACCOUNT23";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_ACCOUNT_SUB,FI_ACCOUNT_DSUB";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_DEBTOR_SEQ";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_DEBTOR_CM_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_WORSHIP_SEQ";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_WORSHIP_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_IMPORT_IDX_ADD_VAR1";
            vTabel_Name = "FINANCE_IMPORT";
            vFeild_Name = "FI_ADD_VAR1";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // FINANCE_EXPENSE indexes follow the same layout as the import ones: sequence, date,
            // amount, then the account columns.
            vIndex_Name = "FINANCE_EXPENSE_IDX_SEQ";
            vTabel_Name = "FINANCE_EXPENSE";
            vFeild_Name = "FO_SEQ";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_EXPENSE_IDX_OUT_DATE";
            vTabel_Name = "FINANCE_EXPENSE";
            vFeild_Name = "FO_OUT_DATE";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // FO_AMOUNT is indexed only after its decimal check in the second phase has passed.
            vIndex_Name = "FINANCE_EXPENSE_IDX_AMOUNT";
            vTabel_Name = "FINANCE_EXPENSE";
            vFeild_Name = "FO_AMOUNT";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            vIndex_Name = "FINANCE_EXPENSE_IDX_ACCOUNT1";
            vTabel_Name = "FINANCE_EXPENSE";
            vFeild_Name = "FO_ACCOUNT";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

            // The last block. If it passes, the method ends normally with every table, column and
            // index in this method present.
            vIndex_Name = "FINANCE_EXPENSE_IDX_ACCOUNT2";
            vTabel_Name = "FINANCE_EXPENSE";
            vFeild_Name = "FO_ACCOUNT_SUB, FO_ACCOUNT_DSUB";
            vResult = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
            if (vResult == null)
            {
                dbcmd.mSystemDb_IndexCreate(vIndex_Name, vTabel_Name, vFeild_Name);
                string vResult2 = dbcmd.mSystemDb_IndexInfo(vIndex_Name);
                if (vResult2 == null)
                {
                    throw new Exception(vIndex_Name + " 인덱스가 생성되지 않았습니다. 관리자에 문의하여 주세요.");
                }
            }

        }

	}
}
