/*
 * Runs startup checks for the main window. It makes sure required setup rows exist in the database
 * and sets flags on code definitions and codes to fixed values. It then loads the budget period,
 * the currency decimal setting and two M8 values into App-level state. Each CODE_DEFINE check uses
 * the same steps: select by key, insert a default if the row is missing, select again, and stop
 * the application if the row still cannot be read. The connection check loops until both the
 * connection settings and a live database connection pass, and reopens the setup dialog on
 * failure; the permission method answers ribbon access from whether each ribbon page group is
 * enabled, with the super-admin flag overriding that.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;								// ADO.NET 사용을 위해 필요..
using DevExpress.Xpf;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow
{
	public partial class MainFrameWindow: DXRibbonWindow
    {
		/// <summary>
		/// 선택코드 정의의 사용/관리화면/삭제 설정과 선택코드의 삭제/수정 설정을 기본값으로 맞춤
		/// </summary>
		private void mSystem_DB_SysteCode_Check_Update()
		{
			// Both tables are cleared before reloading, so the DataViews below only see rows from
			// this load. Every check in this method reads this snapshot, so values written by the
			// updates below do not show up in these tables until the reload at the end.
			App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"].Clear();
			App.dsBranovanSys.Tables["CHRIST_CODE"].Clear();
			App.dbCmdHelper.mChristCodeDefine_Select( App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], false, false, true);
			App.dbCmdHelper.mChristCodeData_Fill(App.dsBranovanSys, true);
			DataView _dvCodeDefine;
			ChurchManager.Library.ChristCodeDefine _ccCodeDefine;

			// 1 : 선택코드 설정 - 주일 현금 항목
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 1", "", System.Data.DataViewRowState.CurrentRows);
			// The order of the tests matters. Count is tested before row [0] is read, and the
			// blank test runs before bool.Parse, so an empty value never reaches Parse; a DBNull
			// cell becomes an empty string through ToString and is caught there. Example: "True"
			// leads to an update that writes false, while "False" skips the update, so a second
			// run makes no call.
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_CAN_USED"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_CAN_USED"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_CAN_USED"].ToString())))
			{

				// A fresh ChristCodeDefine carries only the flag and the sequence key set here;
				// what mChristCodeDefine_Update does with the fields left at their defaults is
				// decided by that method.
				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CCD_CAN_USED = false;
				_ccCodeDefine._CDD_SEQ = "1";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);

			}

			// 4 : 선택코드 설정 - 헌금자 코드 항목 - 상세구분/그룹 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 4", "", System.Data.DataViewRowState.CurrentRows);
			// Same test as above, but on CCD_SHOW_MANAGE; the object sets _CDD_SHOW_MANAGE to
			// false for definition 4.
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "4";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);

			}

			// 5 : 선택코드 설정 - 행사 코드 항목 - 상세구분/그룹 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 5", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "5";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);

			}

			// 6 : 선택코드 설정 - 지출계정 항목  - 지출액
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 6", "", System.Data.DataViewRowState.CurrentRows);
			// Sequence 6 is tested on CCD_CAN_USED, like sequence 1, not on CCD_SHOW_MANAGE.
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_CAN_USED"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_CAN_USED"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_CAN_USED"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CCD_CAN_USED = false;
				_ccCodeDefine._CDD_SEQ = "6";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);

			}



			// 9: 구매코드 항목 - 상세구분/그룹 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 9", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "9";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);

			}


			// 13: 자산코드 항목 - 상세구분 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 13", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{
				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "13";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}

			// 14: 고정항목 분류 항목 - 상세구분 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 14", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "14";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}

			// 20: 계좌코드 항목 - 상세구분 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 20", "", System.Data.DataViewRowState.CurrentRows);
			// This check runs the other way from the rest: it updates when CCD_SHOW_MANAGE is
			// missing, blank or parses as false, and it writes true. If the flag is already true,
			// the two delete flags are neither checked nor written.
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) == false))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = true;
				// Both delete flags are written in the same update call as the show flag.
				_ccCodeDefine._CCD_CAN_DELETE = true;
				_ccCodeDefine._CCD_CAN_PDELETE = true;
				_ccCodeDefine._CDD_SEQ = "20";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}

			// 29: 보고회 항목 - 상세구분 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 29", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "29";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}

			// 30: 심방 항목 - 상세구분 입력화면 보이게 하기
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 30", "", System.Data.DataViewRowState.CurrentRows);
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_SHOW_MANAGE"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_SHOW_MANAGE"].ToString())))
			{

				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CDD_SHOW_MANAGE = false;
				_ccCodeDefine._CDD_SEQ = "30";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}

			// 31: 현금 수입 지출계정 설정 non - 지출액
			_dvCodeDefine = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"], "CDD_SEQ = 31", "", System.Data.DataViewRowState.CurrentRows);
			// Sequence 31 repeats the CCD_CAN_USED test of sequences 1 and 6.
			if (_dvCodeDefine == null || _dvCodeDefine.Count <= 0
				|| _dvCodeDefine[0]["CCD_CAN_USED"] == null || string.IsNullOrWhiteSpace(_dvCodeDefine[0]["CCD_CAN_USED"].ToString()) || (bool.Parse(_dvCodeDefine[0]["CCD_CAN_USED"].ToString())))
			{
				_ccCodeDefine = new ChurchManager.Library.ChristCodeDefine();
				_ccCodeDefine._CCD_CAN_USED = false;
				_ccCodeDefine._CDD_SEQ = "31";

				App.dbCmdHelper.mChristCodeDefine_Update(_ccCodeDefine);
			}


			// 7 : 출장비 코드

			DataView _dvWork;
			// Codes are picked by their CD_CDD_FK link to a definition, not by their own sequence.
			_dvWork = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE"], "CD_CDD_FK = 7", "", System.Data.DataViewRowState.CurrentRows);

			if (_dvWork != null && _dvWork.Count > 0)
			{
                foreach (DataRowView _drv in _dvWork)
				{
					// Rows whose CD_CAN_DELETE is null, DBNull, blank or false are updated, and
					// rows already true are skipped, so later startups make no further calls for
					// them. The cast to bool is only reached after the earlier tests have ruled
					// out DBNull and blank values.
					if (_drv["CD_CAN_DELETE"] == null || _drv["CD_CAN_DELETE"] == System.DBNull.Value || string.IsNullOrWhiteSpace(_drv["CD_CAN_DELETE"].ToString()) || (bool)_drv["CD_CAN_DELETE"] == false)
					{
						// The row and its CD_SEQ, parsed as an int, are passed with null for every
						// middle argument; only the trailing flag carries a value.
						App.dbCmdHelper.mChristCode_Update(_drv.Row,
							int.Parse(_drv["CD_SEQ"].ToString()),
							null,
							null,
							null,
							null,
							null,
							null,
							null,
							null,
							null,
							null,
							true			// > 출장비 코드는 삭제가능 - "CD_CAN_DELETE"
							);
					}
				}
			}


			{
				// 1:헌금자 코드
				// 31:지출계정코드
				// 6: 헌금항목 코드  
				// > 수정,삭제에 대한 권한
				_dvWork = new System.Data.DataView(App.dsBranovanSys.Tables["CHRIST_CODE"], "CD_CDD_FK = 1 OR CD_CDD_FK = 31 OR CD_CDD_FK = 6", "", System.Data.DataViewRowState.CurrentRows);

				if (_dvWork != null && _dvWork.Count > 0)
				{
                    foreach (DataRowView _drv in _dvWork)
					{
						// A row is updated when either CD_CAN_DELETE or CD_CAN_MODY is missing,
						// blank or true; only rows where both are already false are skipped.
						// Example: delete false with modify true still triggers an update that
						// writes both as false.
						if (_drv["CD_CAN_DELETE"] == null || _drv["CD_CAN_DELETE"] == System.DBNull.Value || string.IsNullOrWhiteSpace(_drv["CD_CAN_DELETE"].ToString()) || (bool)_drv["CD_CAN_DELETE"] == true
							|| _drv["CD_CAN_MODY"] == null || _drv["CD_CAN_MODY"] == System.DBNull.Value || string.IsNullOrWhiteSpace(_drv["CD_CAN_MODY"].ToString()) || (bool)_drv["CD_CAN_MODY"] == true)
						{
							// Unlike the call above, this call passes two trailing flags, both
							// false.
							App.dbCmdHelper.mChristCode_Update(_drv.Row,
								int.Parse(_drv["CD_SEQ"].ToString()),
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								false,			// > 삭제불가능 - "CD_CAN_DELETE"
								false			// > 수정불가능 - "CD_CAN_MODY"
								);
						}
					}
				}

				// 선택코드 정의 변경
				App.dsBranovanSys.Tables["CHRIST_CODE_DEFINE"].Clear();
				// Both tables are emptied and reloaded through mChristCode_Fill, so the shared
				// dataset shows the values written above.
				App.dsBranovanSys.Tables["CHRIST_CODE"].Clear();
				App.dbCmdHelper.mChristCode_Fill(App.dsBranovanSys);
			}

		}

		/// <summary>
		/// 회계기준일 없으면 2000년 1월 1일로 만들고, 예산 회계기간 설정
		/// </summary>
		private void mSystem_DB_Budget_CHeck_Update()
		{
			// The lookups here use a local typed table, so they do not touch App.dsBranovanSys.
			DsBRANOVAN.CODE_DEFINEDataTable _dtCodeDefine = new DsBRANOVAN.CODE_DEFINEDataTable();

			_dtCodeDefine.Clear();
			App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "BGDAYMONTH", null, null);
			// When no BGDAYMONTH row exists, a default dated January 1 is inserted and the row is
			// selected again into the same table.
			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				// 1년의 시작을 yyyy년1월1일로 설정하여 Update..

				DateTime _dtTemp = new DateTime(2000, 1, 1);
				App.dbCmdHelper.mCodeDefine_Insert("BGDAYMONTH", "회계기준일", null, "예산 회계기준일에서 사용", _dtTemp, null, true, null);

				_dtCodeDefine.Clear();
				App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "BGDAYMONTH", null, null);
			}

			// If there is still no row after the insert, the required value could not be created.
			// The message is shown and Shutdown is requested, and the return keeps the rest of the
			// method from reading Rows[0].
			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				MessageBox.Show("필수 데이터를 생성할수 없습니다.[예산기준일]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
				Application.Current.Shutdown();
				return;
			}
			else
			{
				// Only the month and day of the stored CD_DATE are kept; the year comes from
				// App.appDateTimeNowInit.
				DateTime _dtCheck = DateTime.Parse(_dtCodeDefine.Rows[0]["CD_DATE"].ToString());
				App._BudgetDefineDateStart = new DateTime(App.appDateTimeNowInit.Year, _dtCheck.Month, _dtCheck.Day);
				// The period ends on the day before the same month and day one year later.
				App._BudgetDefineDateEnd = App._BudgetDefineDateStart.AddMonths(12).AddDays(-1);

				App._BudgetDefineDiffYear = 0;						// default:  이번년 회계 사용, -1 : 전년도 

				// Any start other than January 1 ends in the next calendar year, so the whole
				// period is moved back one year. Example: a stored March 1 in current year Y gives
				// Y-03-01 to the last day of February in Y+1. That crosses a year, so it becomes
				// Y-1-03-01 to the end of February in Y, with DiffYear -1. The default January 1
				// gives Y-01-01 to Y-12-31 and keeps DiffYear 0.
				if (App._BudgetDefineDateStart.Year < App._BudgetDefineDateEnd.Year)
				{
					// 전번년도 설정으로 switch
					App._BudgetDefineDateStart = App._BudgetDefineDateStart.AddYears(-1);
					App._BudgetDefineDateEnd = App._BudgetDefineDateEnd.AddYears(-1);

					App._BudgetDefineDiffYear = -1;
				}

			}


		}

		/// <summary>
		/// CodeDefine에 통화계수 없으면 만들어서 Update
		/// </summary>
		private void mSystem_DB_CurrencyPoint_CHeck_Update()
		{
			DsBRANOVAN.CODE_DEFINEDataTable _dtCodeDefine = new DsBRANOVAN.CODE_DEFINEDataTable();

			_dtCodeDefine.Clear();
			App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "FCPOINT", null, null);
			// Same select, default insert and select-again steps as the budget check, for the
			// FCPOINT key.
			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				App.dbCmdHelper.mCodeDefine_Insert("FCPOINT", "0", null, "화폐단위 소수점에서 사용", null, null, true, null);

				_dtCodeDefine.Clear();
				App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "FCPOINT", null, null);
			}

			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				MessageBox.Show("필수 데이터를 생성할수 없습니다.[화폐단위 소수점]\n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
				Application.Current.Shutdown();
				return;
			}
			else
			{
				// The CD_TEXT of the first row is stored as text in App._CurrencyPoint; it is not
				// parsed here.
				App._CurrencyPoint = _dtCodeDefine.Rows[0]["CD_TEXT"].ToString();
			}
		}

		/// <summary>
		/// M8 간편모드 사용
		/// </summary>
		/// <returns></returns>
		private string[] mSystem_DB_LiteM8Certi_CHeck_Update_Select()
		{
			// Both slots start as null. They stay null when the matching column is null or DBNull,
			// or when the row cannot be created.
			string[] _strReturn = new string[2];

			DsBRANOVAN.CODE_DEFINEDataTable _dtCodeDefine = new DsBRANOVAN.CODE_DEFINEDataTable();

			_dtCodeDefine.Clear();
			App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "LITEM8AUTH", null, null);
			// Same select, default insert and select-again steps as the checks above, for the
			// LITEM8AUTH key.
			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				App.dbCmdHelper.mCodeDefine_Insert("LITEM8AUTH", "0", null, "Lite M8 Auth 인증정보", null, null, true, null);

				_dtCodeDefine.Clear();
				App.dbCmdHelper.mCodeDefine_Select(_dtCodeDefine, null, "LITEM8AUTH", null, null);
			}

			if (_dtCodeDefine == null || _dtCodeDefine.Rows.Count < 1)
			{
				MessageBox.Show("필수 데이터가 없습니다.[사용자 인증 M8:145] \n고객센터에 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Error);
				// Unlike the other checks, failure here goes through
				// CommUtility.f_App_Terminate_Exit, and the caller still receives the two-slot
				// array with both slots null.
				CommUtility.f_App_Terminate_Exit();
				return _strReturn;
			}
			else
			{
				if (_dtCodeDefine.Rows[0]["CD_ADD_BOB1"] != null && _dtCodeDefine.Rows[0]["CD_ADD_BOB1"] != DBNull.Value)
				{
					// Slot 0 comes from CD_ADD_BOB1 and slot 1 from CD_ADD_BOB2 of the first row.
					_strReturn[0] = _dtCodeDefine.Rows[0]["CD_ADD_BOB1"].ToString();
				}
				if (_dtCodeDefine.Rows[0]["CD_ADD_BOB2"] != null && _dtCodeDefine.Rows[0]["CD_ADD_BOB2"] != DBNull.Value)
				{
					_strReturn[1] = _dtCodeDefine.Rows[0]["CD_ADD_BOB2"].ToString();
				}
			}
			return _strReturn;
		}

		/// <summary>
		///  접속정보 및 DB 접속 확인 - 시작에서 체크
		/// </summary>
		private void mSystem_Connect_Check()
		{
			// The loop repeats while this flag is true. It only becomes false after a successful
			// connection test, and the rechecks below can set it back to true.
			bool _isRestartLogic = true;
			do
			{
				// 파일 체크
				SystemDbConnectionDataCheck _resultConnectFile = App.dbConnectDataHelper.fbConnectInfoCheck(DataServerType.FbIpNetwork);
				// If the connection settings check fails, the setup dialog opens modally. Unless
				// the dialog marks the application for shutdown, the flag stays true and the loop
				// starts over with a fresh check.
				if (_resultConnectFile.isComplate == false)
				{
					MessageBox.Show("\n" + _resultConnectFile.errorString, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					// 접속설정으로 윈도우 열기
					PopSystemConnectSetup _pop = new PopSystemConnectSetup(EmOptionEditMode.useInitMode, 0, false);
					_pop.ShowDialog();

					// 시스템 DB 접속설정으로 종료됨
					if (App.IsSystemShutdown == true)
					{
						return;			// > app.xaml.cs mApplication_Run() 로 리턴하여 App.Shutdown(); mDbHelper_Shutdown_Database(); 시행
					}
				}
				else
				{
					// DB 접속 테스팅
					SystemDbConnectionTestInfo _resultConnection = App.dbCmdHelper.mSystem_Db_IsConnection();
					// A failed connection test opens the setup dialog with the returned error code
					// and then leaves the method, whether or not the dialog fixed the settings.
					if (_resultConnection.isConnected == false)
					{
						MessageBox.Show("관리자에 문의하여 주세요.\n" + _resultConnection.strConnectedError, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						// 접속설정으로 윈도우 열기
						PopSystemConnectSetup _pop = new PopSystemConnectSetup(EmOptionEditMode.useInitMode, _resultConnection.errorCode, false);
						_pop.ShowDialog();

						// 시스템 DB 접속설정으로 종료됨
						if (App.IsSystemShutdown == true)
						{
							// These two flags are set before shutdown; how they are used is
							// decided outside this method.
							App.ThisDeEnd = false;
							App.ThisReStart = true;
							CommUtility.f_App_Terminate_Shutdown();
						}
						return;
					}
					else
					{
						_isRestartLogic = false;
					}
				}


				// After a successful test, the settings and the connection are both checked once
				// more. A failure on either sets the flag, and continue jumps to the loop
				// condition, which starts another full pass.
				if (_isRestartLogic == false)
				{
					// 다시 파일유무 확인
					_resultConnectFile = App.dbConnectDataHelper.fbConnectInfoCheck(DataServerType.FbIpNetwork);
					if (_resultConnectFile.isComplate == false)
					{
						_isRestartLogic = true;
						continue;
					}

					// DB 재접속 테스팅
					SystemDbConnectionTestInfo _resultConnection = App.dbCmdHelper.mSystem_Db_IsConnection();
					if (_resultConnection.isConnected == false)
					{
						_isRestartLogic = true;
						continue;
					}
				}

			} while (_isRestartLogic);
		}

		/// <summary>
		/// 리본메뉴 권한 체크.. 
		/// </summary>
		/// <param name="argID"></param>
		/// <returns></returns>
		public bool mSystem_Permission_Status(string argID)
		{
			// A logged-in super administrator passes every check, even with a blank or unknown ID.
			if (App.IsMemberLogin_S_Admin == true)
			{
				// 최고이므로 권한 무조건 ok
				return true;
			}
			else
			{
				// 로그인 안된 경우..
				if (string.IsNullOrWhiteSpace(argID) == true)
				{
					// With no super-admin login, a blank ID is always refused.
					return false;
				}
				else
				{
					bool _isReturn = false;
					// Each known ID maps to one ribbon page group, and access follows whether that
					// group is enabled; an ID not in the list leaves the result false.
					switch (argID)
					{
						case "_offering":
							if (this.ribbonPageGroup_Offering.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
						case "_income":
							if (this.ribbonPageGroup_Income.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
						case "_payment":
							if (this.ribbonPageGroup_Payment.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
						case "_budget":
							if (this.ribbonPageGroup_Budget.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
						case "_report":
							if (ribbonPageGroup_Report.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
						case "_setup":
							if (ribbonPageGroup_Setup.IsEnabled == true)
							{
								_isReturn = true;
							}
							break;
					}
					return _isReturn;
				}

			}

		}

	}
}
