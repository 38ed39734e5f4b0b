/*
 * Loads church member records from a Firebird database into the CHRIST_MEMBER table of a
 * DsBRANOVAN dataset, or into a single row the caller supplies. fChristMemberSelect builds two SQL
 * strings side by side: a full column select and a COUNT query. It appends the same deletion,
 * paging and search conditions to both, so the returned total matches the rows the filter selects.
 * The search part depends on ChristMemberFilter: a multi-field detail search, a keyword across
 * many columns, a single CM_SEQ lookup, or a keyword on one field. Both queries then run in one
 * transaction, and each record is copied into a DataRow along with display values built on the
 * client. The helpers fToSqlInteger and fToSqlAndOr turn caller values into integer literals and
 * an AND/OR keyword before they are put into the SQL text.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using FirebirdSql.Data.FirebirdClient;
using System.IO;
using System.Globalization;
using ChurchManager.Library;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 교적원을 불러 옵니다.
        /// </summary>
        /// <param name="christFilter">존재하면, 상세한 매개변수가 없이 키 검색으로 검색 시도를 한다</param>
        /// <param name="christData">채워질 데이터셋</param>
        /// <param name="searchKey">검색 키 워드</param>
        /// <param name="argIsDeleted">만약 존재 하면 1,참 2.거짓 없으면 존재하는 모든 리스트</param>
        /// <param name="argIsPage">자료를 페이지로 끊또록 것인지 옵션</param>
        /// <param name="argRowPage">몇 페이지의 자료를 원하시는지</param>
        /// <param name="argRowsTo">한 페이지에 몇 row</param>
        /// <param name="argGetSEQ">이 파라메터가 존재하면 seq옵션으로 작동한다. searchKey를 신경쓰지 않느다</param>
        /// <param name="argGetRow">이 파라메터가 존재하면 가져온 값을 바로 이 로에 쑤겨넣는다. 주의! 한개의 row만 가져온다</param>
        /// <param name="argChristCearchKey">상세 검색을 해야할 경우에 이 클래스를 이용</param>
        /// <returns>총 row의 카운트</returns>
        protected internal int fChristMemberSelect(DsBRANOVAN christData, ChristMemberFilter christFilter,
            string searchKey, Nullable<Boolean> argIsDeleted, Boolean argIsPage, int argRowPage, int argRowsTo,
            Nullable<long> argGetSEQ, DataRow argGetRow, ChristListSearchKey argChristCearchKey)
        {
            // Today's date is taken once, so the SQL age literals and the lunar conversion below
            // use the same instant. The Gregorian form feeds the BT10010 branch of EXT_CM_AGE. The
            // lunisolar form feeds the BT10020 branch.
            DateTime today = get_ToDay();
            // KoreanLunisolarCalendar turns the same DateTime into a lunar year, month and day.
            // The lunar parts are then written into the age expression as plain numeric literals.
            KoreanLunisolarCalendar korCal = new KoreanLunisolarCalendar();
            String strToYear = korCal.GetYear(today).ToString();
            // Month and day are padded to two digits so that together they form an MMdd number;
            // lunar month 3, day 7 gives "0307", read by SQL as 307. In a lunar year with a leap
            // month, GetMonth numbers the later months one higher, so a value of 13 can appear.
            String strToMonth = korCal.GetMonth(today).ToString("00");
            String strToDay = korCal.GetDayOfMonth(today).ToString("00");


            // Holds the value this method returns. It is the COUNT result for the filtered query,
            // or 1 for a CM_SEQ lookup. It stays 0 if the count comes back null or the lookup path
            // never reaches it.
            Int32 rowCount = 0;

            // 검색 참
            if (String.IsNullOrWhiteSpace(searchKey))
            {
                // A null or whitespace key becomes an empty string. Every branch below that uses
                // the key checks IsNullOrWhiteSpace first, so an empty key adds no keyword
                // condition.
                searchKey = "";
            }
            else
            {
                // Single quotes are doubled because the key is placed inside quoted SQL literals;
                // O'Neil becomes O''Neil, and the CONTAINING test looks for the text O'Neil.
                searchKey = searchKey.Trim().Replace("'", "''");
            }

            // sbQuery collects the data select and sbCountQuery the matching COUNT. Every WHERE
            // fragment below must go into both, or the returned total would disagree with the rows
            // loaded. The single CM_SEQ lookup is the only path that writes to sbQuery alone.
            StringBuilder sbQuery = new StringBuilder();
            StringBuilder sbCountQuery = new StringBuilder();

            // 기본 셀렉트
            sbQuery.Append("SELECT CM.CM_SEQ, CM.CM_CODE, CM.CM_REGISTER_DATETIME, CM.CM_MODY_DATETIME, CM.CM_NAME, CM.CM_NAME_FAST, CM.CM_NAME_LAST ");
            sbQuery.Append(" , CM.CM_PHOTO_ID_NAME, CM.CM_PHOTO_ID_PATH, CM.CM_PHOTO_SUB_NAME, CM.CM_PHOTO_SUB_PATH, CM.CM_GENDER, CM.CM_TEL_NO, CM.CM_HP_NO_F, CM.CM_HP_NO_M, CM.CM_HP_NO_L, CM.CM_POST_ZONECODE, CM.CM_POST_NO_F, CM.CM_POST_NO_L, CM.CM_ADDRESS, CM.CM_STREET, CM.CM_ADDRESS_BUNJI, CM.CM_EMAIL_ID, CM.CM_EMAIL_DOMAIN, CM.CM_MEMO, CM.CM_RESIDENCE_TYPE, CM.CM_RESIDENCE_TYPE_CODE, CM.CM_HAVE_CAR, CM.CM_HAVE_CAR_NUMBER, CM.CM_HAVE_CAR_TYPE, CM.CM_MARRIED, CM.CM_MARRED_DATE, CM.CM_EDU, CM.CM_EDU_YEAR, CM.CM_EDU_MONTH, CM.CM_EDU_DATE, CM.CM_EDU_SCHOOL_NAME, CM.CM_EDU_SPECIALTY, CM.CM_REGSTER_REASON, CM.CM_REGSTER_REASON_ID, CM.CM_REGSTER_GUIDE_NAME, CM.CM_REGSTER_GUIDE_ID, CM.CM_PREVIOUS_CHURCH_NAME, CM.CM_PREVIOUS_CHURCH_ID, CM.CM_CHRIST_CAREER_YEAR, CM.CM_CHRIST_CAREER_MONTH, CM.CM_CHRIST_CAREER ");
            sbQuery.Append(" , CM.CM_CHRIST_CAREER_ID, CM.CM_JOB_TYPE, CM.CM_JOB_DUTY, CM.CM_JOB_COMPANY_NAME, CM.CM_JOB_MEMO, CM.CM_JOB_TEL_NO, CM.CM_JOB_EMAIL_ID, CM.CM_JOB_POST_NO_F, CM.CM_JOB_POST_NO_L, CM.CM_JOB_EMAIL_DOMAIN, CM.CM_JOB_ADDRESS, CM.CM_JOB_STREET, CM.CM_TYPE, CM.CM_TYPE_SUB, CM.CM_STATUS, CM.CM_GIFT, CM.CM_MANAGE_PASTOR, CM.CM_MANAGE_PASTOR_ID, CM.CM_AGREE_EMAIL, CM.CM_AGREE_SMS, CM.CM_IS_MANAGER, CM.CM_IS_DELETED, CM.CM_DUTY, CM.CM_POSITION, CM.CM_DUTY_DATE, CM.CM_DUTY_CHRIST_ID, CM.CM_DUTY_CHRIST, CM.CM_DUTY_CHURCH_ID, CM.CM_DUTY_CHURCH, CM.CM_GRADE, CM.CM_GRADE_DATE, CM.CM_GRADE_CHRIST_ID, CM.CM_GRADE_CHRIST, CM.CM_GRADE_CHURCH_ID, CM.CM_GRADE_CHURCH ");
            sbQuery.Append(" , CM.CM_CHRIST_HOLD_NAME, CM.CM_CHRIST_HOLD_CODE, CM.CM_CHRIST_FAMILY_RELATION, CM.CM_BANABA_NAME, CM.CM_BANABA_CM_ID, CM.CM_FAMILY_MASTER_CM_SEQ, CM.CM_ADD_INT1, CM.CM_ADD_INT2, CM.CM_ADD_INT3, CM.CM_ADD_INT4, CM.CM_ADD_VAR1, CM.CM_ADD_VAR2, CM.CM_ADD_VAR3, CM.CM_ADD_VAR4, CM.CM_ADD_VAR5, CM.CM_ADD_VAR6, CM.CM_ADD_VAR7, CM.CM_ADD_VAR8, CM.CM_ADD_TEXT1, CM.CM_ADD_BINARY, CM.CM_ADD_BIG1, CM.CM_ADD_BIG2, CM.CM_ADD_DAE1, CM.CM_ADD_DAE2, CM.CM_ADD_DAS1, CM.CM_ADD_DAS2, CM.CM_ADD_BOL1, CM.CM_ADD_BOL2, CM.CM_ADD_BOL3 ");
            sbQuery.Append(" , CM.CM_EDU_TXT, CM.CM_GRADE_TXT, CM.CM_DUTY_TXT, CM.CM_POSITION_TXT, CM.CM_JOB_TYPE_TXT, CM.CM_JOB_DUTY_TXT, CM.CM_TYPE_TXT, CM.CM_TYPE_SUB_TXT, CM.CM_STATUS_TXT, CM.CM_GIFT_TXT, CM.CM_CHRIST_FAMILY_RELATION_TXT, CM.CM_FAMILY_PARTHER_CM_SEQ, CM.CM_FAMILY_PARTHER_CM_NAME ");
            // Turns the eight-character CM_BIRTHDAYN text into a dashed date string under the
            // alias CM_BIRTHDAY. For example, 19900320 is read as characters 1–4, 5–6 and 7–8 and
            // becomes 1990-03-20.
            sbQuery.Append(" , substring(cm.cm_birthdayn from 1 for 4 ) || '-' || substring(cm.cm_birthdayn from 5 for 2 ) || '-' || substring(cm.cm_birthdayn from 7 for 2 ) as CM_BIRTHDAY ");
            // CD_TEXT of the joined code row is returned as CM_BIRTHDAY_TYPE. It is null when the
            // member has no birthday code or the code has no match, because the join is an outer
            // join.
            sbQuery.Append(" , CM.CM_BIRTHDAYN, CM.CM_BIRTHDAY_CODE, CC_BIRTHDAY.cd_text as CM_BIRTHDAY_TYPE ");
            // Computes EXT_CM_AGE in SQL. BT10010 birthdays compare today's Gregorian MMdd and
            // year; BT10020 birthdays compare the lunar MMdd and year. Both branches subtract the
            // birth MMdd as an integer and give one year less unless the difference is positive.
            // Example, BT10010 on 03-15 for birthday 19900320: 315 − 320 = −5, so the result is
            // year − 1990 − 1. On the birthday itself the difference is 0 and the else branch is
            // used. A null CM_BIRTHDAYN or another code gives null.
            sbQuery.Append(" \r\n, case when (CM.cm_birthdayn is not null) then (\r\n    case when (CC_BIRTHDAY.cd_code ='BT10010') then (\r\n            case when (" + today.ToString("MMdd") +" - cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) > 0)\r\n                then (" + today.ToString("yyyy") + " - cast(substring(cm.cm_birthdayn from 1 for 4 ) as integer) )\r\n                else (" + today.ToString("yyyy") + " - cast(substring(cm.cm_birthdayn from 1 for 4 ) as integer) -1)\r\n            end\r\n         )\r\n         when (CC_BIRTHDAY.cd_code ='BT10020') then (\r\n            case when (" + strToMonth + strToDay + " - cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) > 0)\r\n                then (" + strToYear + " - cast(substring(cm.cm_birthdayn from 1 for 4 ) as integer) )\r\n                else (" + strToYear + " - cast(substring(cm.cm_birthdayn from 1 for 4 ) as integer) -1)\r\n            end\r\n         )\r\n         else null\r\n     end\r\n    )\r\n    else null\r\n   end\r\nEXT_CM_AGE ");
            sbQuery.Append(" FROM CHRIST_MEMBER CM ");
            // A LEFT OUTER JOIN keeps members with no or unmatched CM_BIRTHDAY_CODE in the result.
            // The alias CC_BIRTHDAY is also what the birthday search conditions refer to through
            // cd_code.
            sbQuery.Append("   LEFT OUTER JOIN christ_code CC_BIRTHDAY ON (CM.cm_birthday_code = CC_BIRTHDAY.cd_seq) ");


            // The count query repeats the same join. The detail birthday conditions name
            // CC_BIRTHDAY.cd_code, and without the join those shared WHERE fragments would refer
            // to an unknown alias in the COUNT statement.
            sbCountQuery.Append("SELECT COUNT(CM.CM_SEQ) AS MAXROWS FROM CHRIST_MEMBER AS CM LEFT OUTER JOIN christ_code CC_BIRTHDAY ON (CM.cm_birthday_code = CC_BIRTHDAY.cd_seq) ");

            // Records whether a WHERE keyword has been written. Every later fragment reads it to
            // choose between a leading "WHERE (" and "AND (", so it must be set to true whenever a
            // clause opens the WHERE.
            Boolean isQueryStringOpen = false;

            //// 검색 우선순위
            //// 1순위 삭제 상태 확인
            //// 2연순위 색인 키 확인
            //// 반드시 두쿼리에 같은 where 조건을 붙인다

            // 일단 삭제 상태부터 확인한다
            if (argIsDeleted.HasValue || argIsPage)
            {
                // 어떤 상태로든 where 구문이 들어갈 수 있다
                sbQuery.Append(" WHERE ");
                sbCountQuery.Append(" WHERE ");
                // WHERE is opened only when a deletion flag is given or paging is on. The deletion
                // condition that follows is then the first predicate, with no leading AND.
                isQueryStringOpen = true;
            }

            // 일단 삭제된 상태 부터 확인한다
            if (argIsDeleted.HasValue)
            {
                // A true flag limits both queries to rows marked deleted, CM_IS_DELETED = 1.
                if (argIsDeleted == true && argIsDeleted.HasValue)
                {
                    sbQuery.Append(" ( CM.CM_IS_DELETED = 1 )");
                    sbCountQuery.Append(" ( CM.CM_IS_DELETED = 1 )");
                    isQueryStringOpen = true;
                }
            }
            
            // A missing flag is handled the same as false. So unless argIsDeleted is true, only
            // rows with CM_IS_DELETED = 0 are selected by both queries.
            if (!argIsDeleted.HasValue || argIsDeleted == false)
            {
                sbQuery.Append(" ( CM.CM_IS_DELETED = 0 ) ");
                sbCountQuery.Append(" ( CM.CM_IS_DELETED = 0 ) ");
                isQueryStringOpen = true;
            }

            // 다음은 페이지 시작 시퀀스 번호를 셋팅해야 한다
            if (argIsPage)
            {
                // Paging continues from rows already in the dataset. MIN of CM_SEQ over the loaded
                // CHRIST_MEMBER rows is the lowest key fetched so far.
                long lLength = 0;
                // DataTable.Compute returns DBNull when the table is empty. lLength then stays 0
                // and no key bound is added. So the first page starts at the highest CM_SEQ.
                Object oLength = christData.Tables[GlobalConst.TABLE_NAME_CHRIST_MEMBER].Compute("MIN([" + GlobalConst.FIELD_CM_SEQ + "])", "");
                if ((oLength != null) && (oLength != DBNull.Value))
                {
                    lLength = long.Parse(oLength.ToString());
                }

                // With rows already loaded, for example seqs 500 down to 481, this adds CM_SEQ <
                // 481 to both queries. Together with ORDER BY CM_SEQ DESC, the next fetch picks up
                // below the rows already held.
                if (lLength > 0)
                {
                    // The deletion condition has always written a predicate by this point, so the
                    // AND form is the branch that normally runs. The bare form covers the case
                    // where nothing has been written yet.
                    if (isQueryStringOpen)
                    {
                        sbQuery.Append(" AND ( CM."+ GlobalConst.FIELD_CM_SEQ +" <  " + lLength.ToString() + ") ");
                        sbCountQuery.Append(" AND ( CM." + GlobalConst.FIELD_CM_SEQ + " < " + lLength.ToString() + ") ");
                    }
                    else
                    {
                        sbQuery.Append(" ( CM." + GlobalConst.FIELD_CM_SEQ + " < " + lLength.ToString() + ") ");
                        sbCountQuery.Append(" ( CM." + GlobalConst.FIELD_CM_SEQ + " < " + lLength.ToString() + ") ");
                    }
                    isQueryStringOpen = true;
                }
            }
            
            // 제 2 순위, 검색 옵션이 존재하는가 
            if (christFilter == ChristMemberFilter.DetailFilter)
            {
                // A null search-key object adds no detail conditions. The query then filters only
                // on deletion state and paging.
                if (argChristCearchKey != null)
                {
                    // Detail conditions are collected here first. They are added to both queries
                    // as one parenthesised group only if something was written.
                    StringBuilder sbSearchQuery = new StringBuilder();

                    // strTempSearch joins the criteria groups: it starts as a blank and becomes "
                    // AND " once any group is written, so every criterion that is set must match.
                    // strTempForOrder joins the items inside one list, usually with OR.
                    String strTempSearch = " ";
                    String strTempForOrder = " ";
                    // Quotes are removed here, not doubled, so O'Neil is searched as ONeil. The
                    // text is then matched against code, name parts, landline, mobile parts,
                    // dashed mobile and email forms in one OR group.
                    if (argChristCearchKey.ar_VarietySearch != null && !String.IsNullOrWhiteSpace(argChristCearchKey.ar_VarietySearch.Trim().Replace("'", "")))
                    {
                        String strTempVariety = argChristCearchKey.ar_VarietySearch.Trim().Replace("'", "");
                        String strTempVariety_Where = "";
                        // CONTAINING is Firebird's case-insensitive substring test. "1234"
                        // therefore matches a mobile stored as 010, 1234, 5678 both through the
                        // CM_HP_NO_M column and through the combined "010-1234-5678" form.
                        strTempVariety_Where = " CM.CM_CODE CONTAINING '" + strTempVariety + "'" +
                            "  OR CM.CM_NAME CONTAINING '" + strTempVariety + "'" +
                            "  OR CM.CM_NAME_FAST CONTAINING '" + strTempVariety + "'" +
                            "  OR CM.CM_NAME_LAST CONTAINING '" + strTempVariety + "'" +
                            "  OR CM.CM_TEL_NO CONTAINING '" + strTempVariety + "'" +
                            "  OR  ((CM.CM_HP_NO_F || '-' || CM.CM_HP_NO_M || '-' || CM.CM_HP_NO_L) CONTAINING '" + strTempVariety + "')" +
                            "  OR  CM.CM_HP_NO_F CONTAINING '" + strTempVariety + "'" +
                            "  OR  CM.CM_HP_NO_M CONTAINING '" + strTempVariety + "'" +
                            "  OR  CM.CM_HP_NO_L CONTAINING '" + strTempVariety + "'" +
                            "  OR  ((CM.CM_EMAIL_ID || '@' || CM.CM_EMAIL_DOMAIN) CONTAINING '" + strTempVariety + "')" +
                            "  OR  CM.CM_EMAIL_ID CONTAINING '" + strTempVariety + "'" +
                            "  OR  CM.CM_EMAIL_DOMAIN CONTAINING '" + strTempVariety + "' ";
                        sbSearchQuery.Append(strTempSearch + " ( " + strTempVariety_Where + " ) ");
                        strTempSearch = " AND ";
                    }
                    
                    // 교적원 키
                    if (argChristCearchKey.ar_CM_SEQ.Count > 0)
                    {
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for(int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_SEQ.Count; iCrtFor++)
                        {
                            if (!String.IsNullOrWhiteSpace(argChristCearchKey.ar_CM_SEQ[iCrtFor].ToString()))
                            {
                                // fToSqlInteger parses the entry as a 64-bit integer. A
                                // non-numeric entry throws before any SQL is sent, so only digits
                                // and an optional sign reach the statement.
                                sbSearchQuery.Append(String.Format( "{0} CM.CM_SEQ = {1} " ,strTempForOrder ,fToSqlInteger(argChristCearchKey.ar_CM_SEQ[iCrtFor])));
                                strTempForOrder = " OR ";
                            }
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    // 등록자 (여러건)
                    if (argChristCearchKey.ar_CM_NAME.Count > 0)
                    {
                        // The item joiner is reset to empty for each list, so the first item in
                        // the parentheses has no leading OR. Without the reset the group would
                        // start with " OR " left over from an earlier list.
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_NAME.Count; iCrtFor++)
                        {
                            // Every name entry is matched by substring with doubled quotes, and
                            // the entries are ORed. Blank entries are not skipped, so an empty
                            // entry turns into CONTAINING '' on CM_NAME.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_NAME CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_NAME[iCrtFor].ToString().Replace("'", "''")));
                            strTempForOrder = " OR ";
                       }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    // 성별가지고 특별검색
                    if (argChristCearchKey.ar_CM_GENDER.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_GENDER.Count; iCrtFor++)
                        {
                            // A DBNull entry selects members with no gender stored. This lets the
                            // list ask for "unknown" alongside given values.
                            if (argChristCearchKey.ar_CM_GENDER[iCrtFor] == DBNull.Value)
                            {
                                sbSearchQuery.Append(String.Format("{0} CM.CM_GENDER IS NULL ", strTempForOrder));
                                strTempForOrder = " OR ";
                            }
                            else
                            {
                                if (String.IsNullOrWhiteSpace(argChristCearchKey.ar_CM_GENDER[iCrtFor].ToString()))
                                {
                                    // A blank entry becomes CONTAINING '', which in Firebird holds
                                    // for any non-null gender value. The second format argument is
                                    // not used by this format string.
                                    sbSearchQuery.Append(String.Format("{0} CM.CM_GENDER CONTAINING '' ", strTempForOrder, argChristCearchKey.ar_CM_GENDER[iCrtFor].ToString()));
                                    strTempForOrder = " OR ";
                                }
                                else
                                {
                                    // Any other gender entry is matched by substring with quotes
                                    // doubled, and ORed with the other entries.
                                    sbSearchQuery.Append(String.Format("{0} CM.CM_GENDER CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_GENDER[iCrtFor].ToString().Replace("'", "''")));
                                    strTempForOrder = " OR ";
                                }
                            }
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }


                    // 인도자 (여러건)
                    if (argChristCearchKey.ar_CM_REGSTER_GUIDE_NAME.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_REGSTER_GUIDE_NAME.Count; iCrtFor++)
                        {
                            // Blank guide names are skipped, so only filled entries add a
                            // substring test on CM_REGSTER_GUIDE_NAME.
                            if(!String.IsNullOrWhiteSpace(argChristCearchKey.ar_CM_REGSTER_GUIDE_NAME[iCrtFor].ToString()))
                            {
                                sbSearchQuery.Append(String.Format("{0} CM.CM_REGSTER_GUIDE_NAME CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_REGSTER_GUIDE_NAME[iCrtFor].ToString().Replace("'", "''")));
                                strTempForOrder = " OR ";
                            }
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    // 등록일자 
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_REGISTER_DATETIME_START))
                    {
                        // Registration start and end are passed as quoted text with quotes
                        // doubled. The database converts them for comparison with
                        // CM_REGISTER_DATETIME, and both bounds include their end value.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_REGISTER_DATETIME >= '{1}' ) ", strTempSearch, argChristCearchKey.st_CM_REGISTER_DATETIME_START.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_REGISTER_DATETIME_END))
                    {
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_REGISTER_DATETIME <= '{1}' ) ", strTempSearch, argChristCearchKey.st_CM_REGISTER_DATETIME_END.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }

                    // 앞쪽전화 번호(검색일치)
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_HP_NO_F))
                    {
                        // The three mobile-number parts are searched separately, each by substring
                        // on its own column. Setting more than one requires all of them to match,
                        // since the groups are joined by AND.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_HP_NO_F CONTAINING '{1}' ) ", strTempSearch,argChristCearchKey.st_CM_HP_NO_F.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    // 중간전화 번호(검색일치)
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_HP_NO_M))
                    {
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_HP_NO_M CONTAINING '{1}' ) ", strTempSearch, argChristCearchKey.st_CM_HP_NO_M.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    // 뒤쪽전화 번호(검색일치)
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_HP_NO_L))
                    {
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_HP_NO_L CONTAINING '{1}' ) ", strTempSearch, argChristCearchKey.st_CM_HP_NO_L.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }

                    if (argChristCearchKey.ar_CM_TEL_NO.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_TEL_NO.Count; iCrtFor++)
                        {
                            // Landline entries are trimmed and have quotes removed before the
                            // substring test, and the entries are ORed.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_TEL_NO CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_TEL_NO[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }


                    if (argChristCearchKey.ar_CM_ADDRESS.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_ADDRESS.Count; iCrtFor++)
                        {
                            // Each address term is tested against both CM_ADDRESS and
                            // CM_ADDRESS_BUNJI, so one term adds two ORed tests. "{1}" is used
                            // twice by String.Format for that reason.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_ADDRESS CONTAINING '{1}' OR CM.CM_ADDRESS_BUNJI CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_ADDRESS[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    

                    if (argChristCearchKey.ar_CM_HAVE_CAR_NUMBER.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_HAVE_CAR_NUMBER.Count; iCrtFor++)
                        {
                            // Car numbers are trimmed, quotes are removed, and they are matched by
                            // substring. Any listed number qualifies a member.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_HAVE_CAR_NUMBER CONTAINING '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_HAVE_CAR_NUMBER[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    if (argChristCearchKey.ar_CM_FAMILY.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_FAMILY.Count; iCrtFor++)
                        {
                            // Family entries are integer keys compared with
                            // CM_FAMILY_MASTER_CM_SEQ. They select the members whose family master
                            // is any of the given keys.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_FAMILY_MASTER_CM_SEQ = {1} ", strTempForOrder, fToSqlInteger(argChristCearchKey.ar_CM_FAMILY[iCrtFor])));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";

                    }
                    
                    

                    // A set flag filters on the SMS agreement column: true keeps CM_AGREE_SMS = 1,
                    // false keeps CM_AGREE_SMS = 0. An unset flag adds nothing.
                    if (argChristCearchKey.bol_msg_AgreeReceive.HasValue)
                    {
                        if (argChristCearchKey.bol_msg_AgreeReceive.HasValue && argChristCearchKey.bol_msg_AgreeReceive == true)
                        {
                            sbSearchQuery.Append(String.Format(" {0} ( CM.CM_AGREE_SMS = 1 ) ", strTempSearch));
                        }
                        else
                        {
                            sbSearchQuery.Append(String.Format(" {0} ( CM.CM_AGREE_SMS = 0 ) ", strTempSearch));
                        }
                        strTempSearch = " AND ";
                    }

                    // True keeps members whose three mobile parts, joined together, are neither
                    // null nor empty. False keeps the members for whom that joined value is null
                    // or empty.
                    if (argChristCearchKey.bol_msg_HpNumEmpty.HasValue)
                    {
                        if (argChristCearchKey.bol_msg_HpNumEmpty.HasValue && argChristCearchKey.bol_msg_HpNumEmpty == true)
                        {
                            sbSearchQuery.Append(String.Format(" {0} ( CONCAT(CM_HP_NO_F, CM_HP_NO_M, CM_HP_NO_L) IS NOT NULL AND CONCAT(CM_HP_NO_F, CM_HP_NO_M, CM_HP_NO_L) <> '' ) ", strTempSearch));
                        }
                        else
                        {
                            sbSearchQuery.Append(String.Format(" {0} ( CONCAT(CM_HP_NO_F, CM_HP_NO_M, CM_HP_NO_L) IS NULL OR CONCAT(CM_HP_NO_F, CM_HP_NO_M, CM_HP_NO_L) = '' ) ", strTempSearch));
                        }
                        strTempSearch = " AND ";
                    }

                    // 교적원 부서가 이렇게 ㄹ 되어있음... 이 주석을 안지우는건 tag search하면 변수명을 알수있도록..
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.str_Depart_var1))
                    {
                        // Matched by substring on CM_ADD_VAR1, with quotes doubled.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_ADD_VAR1 CONTAINING '{1}' ) ", strTempSearch , argChristCearchKey.str_Depart_var1.Replace("'", "''") ));
                        strTempSearch = " AND ";
                    }


                    // Hold the two optional full-birthday criteria, A and B. They are built
                    // separately and then joined below so that either one can satisfy the search.
                    String strSendA = "";
                    String strSendB = "";

                    
                    // Criterion A compares the whole CM_BIRTHDAYN value as a number. For example,
                    // 19900101 to 19901231 covers members born in 1990. A type code, with quotes
                    // removed, can also limit it to one CC_BIRTHDAY code.
                    if (argChristCearchKey.is_Bday_A_Search)
                    {
                        String strType_A = "";
                        String strStart_A = "";
                        String strEnd_A = "";

                        if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_Bday_A_Type))
                        {
                            strType_A = string.Format(" CC_BIRTHDAY.cd_code = '{0}' ",  argChristCearchKey.st_Bday_A_Type.Replace("'", ""));
                        }

                        // When start and end have the same text, a single equality test is used
                        // instead of two bounds. For example, both 19900320 gives cm_birthdayn =
                        // 19900320.
                        if (argChristCearchKey.st_Bday_A_Start != null && argChristCearchKey.st_Bday_A_End != null && argChristCearchKey.st_Bday_A_Start.ToString() == argChristCearchKey.st_Bday_A_End.ToString())
                        {
                            strStart_A = string.Format(" cm.cm_birthdayn = {0} ", fToSqlInteger(argChristCearchKey.st_Bday_A_Start));
                        }
                        else
                        {
                            if (argChristCearchKey.st_Bday_A_Start != null)
                            {
                                strStart_A = string.Format(" cm.cm_birthdayn >= {0} ", fToSqlInteger(argChristCearchKey.st_Bday_A_Start));
                            }

                            if (argChristCearchKey.st_Bday_A_End != null)
                            {
                                strEnd_A = string.Format("  cm.cm_birthdayn <= {0} ", fToSqlInteger(argChristCearchKey.st_Bday_A_End));
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(strStart_A) && !String.IsNullOrWhiteSpace(strEnd_A))
                        {
                            // With both bounds present, fToSqlAndOr chooses how they combine. AND
                            // keeps values between start and end. OR keeps a value that meets
                            // either bound, which covers a range that wraps, such as start
                            // 19951201 OR end 19900131. The type test is placed before the bounds
                            // with AND.
                            strSendA = string.Format(" {0} AND ({1} {2} {3}) ", strType_A,strStart_A,fToSqlAndOr(argChristCearchKey.st_Bday_A_AndOr),strEnd_A);
                        }
                        else if (!String.IsNullOrWhiteSpace(strStart_A) || !String.IsNullOrWhiteSpace(strEnd_A))
                        {
                            // With only one bound, the empty one adds nothing, so just the start
                            // or the end test goes inside the parentheses.
                            strSendA = string.Format(" {0} AND ({1} {2}) ", strType_A, strStart_A, strEnd_A);
                        }
                    }

                    if (argChristCearchKey.is_Bday_B_Search)
                    {
                        String strType_B = "";
                        String strStart_B = "";
                        String strEnd_B = "";
                        if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_Bday_B_Type))
                        {
                            strType_B = string.Format(" CC_BIRTHDAY.cd_code = '{0}' ", argChristCearchKey.st_Bday_B_Type.Replace("'", ""));
                        }

                        if (argChristCearchKey.st_Bday_B_Start != null && argChristCearchKey.st_Bday_B_End != null && argChristCearchKey.st_Bday_B_Start.ToString() == argChristCearchKey.st_Bday_B_End.ToString())
                        {
                            strStart_B = string.Format(" cm.cm_birthdayn = {0} ", fToSqlInteger(argChristCearchKey.st_Bday_B_Start));
                        }
                        else
                        {
                            if (argChristCearchKey.st_Bday_B_Start != null)
                            {
                                strStart_B = string.Format("cm.cm_birthdayn >= {0} ", fToSqlInteger(argChristCearchKey.st_Bday_B_Start));
                            }

                            if (argChristCearchKey.st_Bday_B_End != null)
                            {
                                strEnd_B = string.Format(" cm.cm_birthdayn <= {0} ", fToSqlInteger(argChristCearchKey.st_Bday_B_End));
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(strStart_B) && !String.IsNullOrWhiteSpace(strEnd_B))
                        {
                            strSendB = string.Format(" {0} AND ({1} {2} {3}) ", strType_B, strStart_B, fToSqlAndOr(argChristCearchKey.st_Bday_B_AndOr), strEnd_B);
                        }
                        else if (!String.IsNullOrWhiteSpace(strStart_B) || !String.IsNullOrWhiteSpace(strEnd_B))
                        {
                            strSendB = string.Format(" {0} AND {1} {2} ", strType_B, strStart_B, strEnd_B);
                        }
                    }

                    // When both A and B produced text, they are joined by OR inside one group, so
                    // a member matching either birthday criterion passes. With only one of them,
                    // that one is added alone.
                    if(!String.IsNullOrEmpty(strSendA) && !String.IsNullOrEmpty(strSendB))
                    {
                        sbSearchQuery.Append(string.Format(" {0} ( ({1}) OR ({2}) )  ", strTempSearch,strSendA,strSendB));
                        strTempSearch = " AND ";
                    }
                    else if (!String.IsNullOrEmpty(strSendA) || !String.IsNullOrEmpty(strSendB))
                    {
                        sbSearchQuery.Append(string.Format(" {0} ( {1} {2} ) ", strTempSearch, strSendA, strSendB));
                        strTempSearch = " AND ";
                    }




                    // Hold the two optional month-day birthday criteria. Unlike the full-date
                    // criteria above, these ignore the birth year.
                    String strDADateA = "";
                    String strDADateB = "";


                    // Criterion A compares characters 5–8 of CM_BIRTHDAYN, the MMdd part, as an
                    // integer. A birthday of 19900320 gives 320, so a range of 301 to 331 finds
                    // March birthdays from any year.
                    if (argChristCearchKey.is_A_Birthday_Search)
                    {
                        String strType_A = "";
                        String strStart_A = "";
                        String strEnd_A = "";

                        if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_A_Birthday_Type))
                        {
                            strType_A = string.Format(" CC_BIRTHDAY.cd_code = '{0}' ", argChristCearchKey.st_A_Birthday_Type.Replace("'", ""));
                        }

                        // Equal start and end give one equality test on the MMdd number. For
                        // example, 320 for both finds every member born on 20 March.
                        if (argChristCearchKey.date_A_Birthday_Start != null && argChristCearchKey.date_A_Birthday_End != null && argChristCearchKey.date_A_Birthday_Start.ToString() == argChristCearchKey.date_A_Birthday_End.ToString())
                        {
                            strStart_A = string.Format(" cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) = {0} ", fToSqlInteger(argChristCearchKey.date_A_Birthday_Start));
                        }
                        else
                        {
                            if (argChristCearchKey.date_A_Birthday_Start != null)
                            {
                                strStart_A = string.Format(" cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) >= {0} ", fToSqlInteger(argChristCearchKey.date_A_Birthday_Start));
                            }

                            if (argChristCearchKey.date_A_Birthday_End != null)
                            {
                                strEnd_A = string.Format("  cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) <= {0} ", fToSqlInteger(argChristCearchKey.date_A_Birthday_End));
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(strStart_A) && !String.IsNullOrWhiteSpace(strEnd_A))
                        {
                            // As with the full dates, fToSqlAndOr joins the two bounds. OR lets a
                            // range such as 1201 OR 131 span the year end.
                            strDADateA = string.Format(" {0} AND ({1} {2} {3}) ", strType_A, strStart_A, fToSqlAndOr(argChristCearchKey.date_A_Birthday_AndOr), strEnd_A);
                        }
                        else if (!String.IsNullOrWhiteSpace(strStart_A) || !String.IsNullOrWhiteSpace(strEnd_A))
                        {
                            strDADateA = string.Format(" {0} AND ({1} {2}) ", strType_A, strStart_A, strEnd_A);
                        }
                    }

                    if (argChristCearchKey.is_B_Birthday_Search)
                    {
                        String strType_B = "";
                        String strStart_B = "";
                        String strEnd_B = "";
                        if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_B_Birthday_Type))
                        {
                            strType_B = string.Format(" CC_BIRTHDAY.cd_code = '{0}' ", argChristCearchKey.st_B_Birthday_Type.Replace("'", ""));
                        }

                        if (argChristCearchKey.date_B_Birthday_Start != null && argChristCearchKey.date_B_Birthday_End != null && argChristCearchKey.date_B_Birthday_Start.ToString() == argChristCearchKey.date_B_Birthday_End.ToString())
                        {
                            strStart_B = string.Format(" cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) = {0} ", fToSqlInteger(argChristCearchKey.date_B_Birthday_Start));
                        }
                        else
                        {
                            if (argChristCearchKey.date_B_Birthday_Start != null)
                            {
                                strStart_B = string.Format(" cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) >= {0} ", fToSqlInteger(argChristCearchKey.date_B_Birthday_Start));
                            }

                            if (argChristCearchKey.date_B_Birthday_End != null)
                            {
                                strEnd_B = string.Format("  cast(substring(cm.cm_birthdayn from 5 for 4 ) as integer) <= {0} ", fToSqlInteger(argChristCearchKey.date_B_Birthday_End));
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(strStart_B) && !String.IsNullOrWhiteSpace(strEnd_B))
                        {
                            strDADateB = string.Format(" {0} AND ({1} {2} {3}) ", strType_B, strStart_B, fToSqlAndOr(argChristCearchKey.date_B_Birthday_AndOr), strEnd_B);
                        }
                        else if (!String.IsNullOrWhiteSpace(strStart_B) || !String.IsNullOrWhiteSpace(strEnd_B))
                        {
                            strDADateB = string.Format(" {0} AND {1} {2} ", strType_B, strStart_B, strEnd_B);
                        }
                    }

                    // The two month-day criteria are joined by OR into one group, in the same way
                    // as the full-date pair above.
                    if (!String.IsNullOrEmpty(strDADateA) && !String.IsNullOrEmpty(strDADateB))
                    {
                        sbSearchQuery.Append(string.Format(" {0} ( ({1}) OR ({2}) )  ", strTempSearch, strDADateA, strDADateB));
                        strTempSearch = " AND ";
                    }
                    else if (!String.IsNullOrEmpty(strDADateA) || !String.IsNullOrEmpty(strDADateB))
                    {
                        sbSearchQuery.Append(string.Format(" {0} ( {1} {2} ) ", strTempSearch, strDADateA, strDADateB));
                        strTempSearch = " AND ";
                    }


                    // 전체 등록번호 기록(기준 기간)
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_GRADE_OVER_Month))
                    {
                        // Keeps members registered at least the given number of months ago,
                        // counted from the date part of CM_REGISTER_DATETIME to CURRENT_DATE. For
                        // example, 12 keeps anyone registered a year or more back.
                        sbSearchQuery.Append(String.Format(" {0} ( DATEDIFF( MONTH, CAST(CM.CM_REGISTER_DATETIME AS DATE), CURRENT_DATE ) >= {1} ) ", strTempSearch, fToSqlInteger(argChristCearchKey.st_GRADE_OVER_Month)));
                        strTempSearch = " AND ";
                    }

                    // 등록기간 
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_REGISTER_DATE_YEAR) && !String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_REGISTER_DATE_YEAR_OVER))
                    {
                        // Needs both a reference date and a year count. It keeps members whose
                        // registration lies at least that many whole years, as DATEDIFF counts
                        // them, before the given date.
                        sbSearchQuery.Append(String.Format(" {0} ( DATEDIFF( YEAR, CM.CM_REGISTER_DATETIME, CAST( '{1}' AS DATE ))  >= {2} ) ", strTempSearch, argChristCearchKey.st_CM_REGISTER_DATE_YEAR.Replace("'", "''") , fToSqlInteger(argChristCearchKey.st_CM_REGISTER_DATE_YEAR_OVER)));
                        strTempSearch = " AND ";
                    }

                    // 직분
                    if (argChristCearchKey.ar_CM_GRADE.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_GRADE.Count; iCrtFor++)
                        {
                            // Grade entries are trimmed and have quotes removed, then compared for
                            // exact equality with CM_GRADE_TXT. Any listed grade qualifies.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_GRADE_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_GRADE[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    //불포함 .
                    if(argChristCearchKey.bol_GRADE_NotIn.HasValue && argChristCearchKey.bol_GRADE_NotIn.Value)
                    {
                        // When set to true, keeps only members with no grade text, either null or
                        // empty. This can be combined with the grade list, and the two then must
                        // both hold.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_GRADE_TXT IS NULL OR CM.CM_GRADE_TXT = '') ", strTempSearch));
                        strTempSearch = " AND ";
                    }

                    // 직분 입력일
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_GRADE_In_Date_Start))
                    {
                        // Grade start and end dates are inclusive bounds on CM_GRADE_DATE, passed
                        // as quoted text with quotes doubled.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_GRADE_DATE >= '{1}' ) ", strTempSearch, argChristCearchKey.st_GRADE_In_Date_Start.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_GRADE_In_Date_End))
                    {
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_GRADE_DATE <= '{1}' ) ", strTempSearch, argChristCearchKey.st_GRADE_In_Date_End.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_GRADE_OVER_Month))
                    {
                        // st_GRADE_OVER_Month is read here a second time. Setting it therefore
                        // adds both the months-since-registration test above and this
                        // months-since-grade-date test, joined by AND.
                        sbSearchQuery.Append(String.Format(" {0} ( DATEDIFF( MONTH, CM.CM_GRADE_DATE, CURRENT_DATE ) >= {1} ) ", strTempSearch, fToSqlInteger(argChristCearchKey.st_GRADE_OVER_Month)));
                        strTempSearch = " AND ";
                    }
                    
                    // 직임
                    if (argChristCearchKey.ar_CM_DUTY.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_DUTY.Count; iCrtFor++)
                        {
                            // Duty entries are matched exactly against CM_DUTY_TXT after trimming
                            // and removing quotes, and are ORed.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_DUTY_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_DUTY[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    // 직위
                    if (argChristCearchKey.ar_CM_POSITION.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_POSITION.Count; iCrtFor++)
                        {
                            // Position entries are matched exactly against CM_POSITION_TXT after
                            // trimming and removing quotes, and are ORed.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_POSITION_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_POSITION[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    //직임 불포함
                    if (argChristCearchKey.bol_DUTY_NotIn.HasValue && argChristCearchKey.bol_DUTY_NotIn.Value)
                    {
                        // When true, keeps only members with no duty text, either null or empty.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_DUTY_TXT IS NULL OR CM.CM_DUTY_TXT = '') ", strTempSearch));
                        strTempSearch = " AND ";
                    }
                    //직위 불포함
                    if (argChristCearchKey.bol_POSITION_NotIn.HasValue && argChristCearchKey.bol_POSITION_NotIn.Value)
                    {
                        // When true, keeps only members with no position text, either null or
                        // empty.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_POSITION_TXT IS NULL OR CM.CM_POSITION_TXT = '') ", strTempSearch));
                        strTempSearch = " AND ";
                    }
                    // 직임
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_DUTY_In_Date_Start))
                    {
                        // Duty start and end dates are inclusive bounds on CM_DUTY_DATE, with
                        // quotes doubled.
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_DUTY_DATE >= '{1}' ) ", strTempSearch, argChristCearchKey.st_DUTY_In_Date_Start.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_DUTY_In_Date_End))
                    {
                        sbSearchQuery.Append(String.Format(" {0} ( CM.CM_DUTY_DATE <= '{1}' ) ", strTempSearch, argChristCearchKey.st_DUTY_In_Date_End.Replace("'", "''")));
                        strTempSearch = " AND ";
                    }
                    if (!String.IsNullOrWhiteSpace(argChristCearchKey.st_CM_DUTY_OVER_MONTH))
                    {
                        // Keeps members whose CM_DUTY_DATE is at least the given whole number of
                        // months before CURRENT_DATE. The count goes through fToSqlInteger, so it
                        // must be an integer.
                        sbSearchQuery.Append(String.Format(" {0} ( DATEDIFF( MONTH, CM.CM_DUTY_DATE, CURRENT_DATE ) >= {1} ) ", strTempSearch, fToSqlInteger(argChristCearchKey.st_CM_DUTY_OVER_MONTH)));
                        strTempSearch = " AND ";
                    }


                    // 마 타입별
                    if (argChristCearchKey.ar_CM_TYPE.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_TYPE.Count; iCrtFor++)
                        {
                            // Type entries are compared exactly with CM_TYPE_TXT after trimming
                            // and removing quotes.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_TYPE_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_TYPE[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }


                    // 교적구분
                    if (argChristCearchKey.ar_CM_TYPE_SUB.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_TYPE_SUB.Count; iCrtFor++)
                        {
                            // Sub-type entries are compared exactly with CM_TYPE_SUB_TXT after
                            // trimming and removing quotes.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_TYPE_SUB_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_TYPE_SUB[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }
                    // 교우상태
                    if (argChristCearchKey.ar_CM_STATUS.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_STATUS.Count; iCrtFor++)
                        {
                            // Status entries are compared exactly with CM_STATUS_TXT after
                            // trimming and removing quotes. Any listed status qualifies.
                            sbSearchQuery.Append(String.Format("{0} CM.CM_STATUS_TXT = '{1}' ", strTempForOrder, argChristCearchKey.ar_CM_STATUS[iCrtFor].ToString().Trim().Replace("'", "")));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    //조직부서속하고 있다.
                    if (argChristCearchKey.ar_CM_ORG_DEPART.Count > 0)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_ORG_DEPART.Count; iCrtFor++)
                        {
                            // Each organisation key adds a subquery on
                            // CHRIST_ORGANIZATION_HISTORY, and the subqueries are ORed. A member
                            // with a history row for any listed organisation is kept.
                            sbSearchQuery.Append(String.Format("{0}(CM.CM_SEQ IN ( SELECT COH_CM_SEQ FROM CHRIST_ORGANIZATION_HISTORY WHERE COH_ORGANIZATION_ID = {1} )) ", strTempForOrder, fToSqlInteger(argChristCearchKey.ar_CM_ORG_DEPART[iCrtFor])));
                            strTempForOrder = " OR ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    // Exclusion uses two lists read in step: a year list and a group-code list.
                    // The block runs only when both are non-empty and of equal length; otherwise
                    // it is left out entirely.
                    if (argChristCearchKey.ar_CM_ORG_NO_DEPART_YEAR.Count > 0 && argChristCearchKey.ar_CM_ORG_NO_DEPART.Count > 0 && argChristCearchKey.ar_CM_ORG_NO_DEPART_YEAR.Count == argChristCearchKey.ar_CM_ORG_NO_DEPART.Count)
                    {
                        strTempForOrder = "";
                        sbSearchQuery.Append(strTempSearch + " ( ");
                        for (int iCrtFor = 0; iCrtFor < argChristCearchKey.ar_CM_ORG_NO_DEPART_YEAR.Count; iCrtFor++)
                        {
                            // Each pair removes members with history in any organisation of that
                            // year and group code, found through ORGANIZATION_MASTER. The pairs
                            // are joined by AND, so years (2020, 2021) with groups (7, 7) keep
                            // only members absent from group 7 in both years.
                            sbSearchQuery.Append(String.Format("{0}CM.CM_SEQ NOT IN ( SELECT COH_CM_SEQ FROM CHRIST_ORGANIZATION_HISTORY EXCOH LEFT OUTER JOIN ORGANIZATION_MASTER EXOM ON ( EXCOH.COH_ORGANIZATION_ID = EXOM.OM_SEQ ) WHERE EXOM.OM_YEAR = {1} AND EXOM.OM_GROUP_CD_FK = {2} GROUP BY COH_CM_SEQ)  ", strTempForOrder, fToSqlInteger(argChristCearchKey.ar_CM_ORG_NO_DEPART_YEAR[iCrtFor]), fToSqlInteger(argChristCearchKey.ar_CM_ORG_NO_DEPART[iCrtFor])));
                            strTempForOrder = " AND ";
                        }
                        sbSearchQuery.Append(" ) ");
                        strTempSearch = " AND ";
                    }

                    // 런타임에 조건식을 완성하여서 넣습니다.
                    if (!String.IsNullOrWhiteSpace(sbSearchQuery.ToString()))
                    {
                        String strTempQueryOpen = "";
                        if (isQueryStringOpen)
                        {
                            strTempQueryOpen = "  AND ( ";
                        }
                        else
                        {
                            strTempQueryOpen = "WHERE ( ";
                            isQueryStringOpen = true;
                        }
                        sbQuery.Append(strTempQueryOpen + sbSearchQuery.ToString() + " ) ");
                        sbCountQuery.Append(strTempQueryOpen + sbSearchQuery.ToString() + " ) ");
                    }
                }
            }
            // 제3 순위, 검색 옵션이 검색키인가 
            else if (christFilter == ChristMemberFilter.AllFilter && !String.IsNullOrWhiteSpace(searchKey))
            {
                // For the AllFilter keyword, the key, with quotes already doubled, is
                // substring-matched against code, names, the birthday cast to text, landline,
                // mobile parts and email parts, all ORed.
                String strTempWhere = " CM.CM_CODE CONTAINING '" + searchKey + "'" +
                    "  OR CM.CM_NAME CONTAINING '" + searchKey + "'" +
                    "  OR CM.CM_NAME_FAST CONTAINING '" + searchKey + "'" +
                    "  OR CM.CM_NAME_LAST CONTAINING '" + searchKey + "'" +
                    "  OR CAST ( CM.CM_BIRTHDAY AS VARCHAR(16)) CONTAINING '" + searchKey + "'" +
                    "  OR CM.CM_TEL_NO CONTAINING '" + searchKey + "'" +
                    "  OR  ((CM.CM_HP_NO_F || '-' || CM.CM_HP_NO_M || '-' || CM.CM_HP_NO_L) CONTAINING '" + searchKey + "')" +
                    "  OR  CM.CM_HP_NO_F CONTAINING '" + searchKey + "'" +
                    "  OR  CM.CM_HP_NO_M CONTAINING '" + searchKey + "'" +
                    "  OR  CM.CM_HP_NO_L CONTAINING '" + searchKey + "'" +
                    "  OR  ((CM.CM_EMAIL_ID || '@' || CM.CM_EMAIL_DOMAIN) CONTAINING '" + searchKey + "')" +
                    "  OR  CM.CM_EMAIL_ID CONTAINING '" + searchKey + "'" +
                    "  OR  CM.CM_EMAIL_DOMAIN CONTAINING '" + searchKey + "' ";

                String strTempQueryOpen = "";
                // The keyword group opens the WHERE only when no earlier clause has. Otherwise it
                // is added with AND, so the deletion filter still applies.
                if (isQueryStringOpen)
                {
                    strTempQueryOpen = "  AND ( ";
                }
                else
                {
                    strTempQueryOpen = "WHERE ( ";
                    isQueryStringOpen = true;
                }

                sbQuery.Append(strTempQueryOpen + strTempWhere + " ) ");
                sbCountQuery.Append(strTempQueryOpen + strTempWhere + " ) ");
            }
            // 마지막 4순위, 입력 값이 하나의 row만을 찾아오던 seq인가 
            //// 제4 순위, 가져오는  seq선택인가 
            else
            {
                // A single-record lookup needs a positive argGetSEQ. The condition goes only into
                // sbQuery, because the count query is not run for this filter. A null or
                // non-positive sequence falls through to the keyword branch.
                if (christFilter == ChristMemberFilter.ChristSEQ && argGetSEQ.HasValue && argGetSEQ > 0)
                {
                    if (isQueryStringOpen)
                    {
                        sbQuery.Append(" AND CM.CM_SEQ = " + argGetSEQ);
                    }
                    else
                    {
                        sbQuery.Append(" WHERE CM.CM_SEQ = " + argGetSEQ);
                        isQueryStringOpen = true;
                    }
                }
                else if (christFilter != ChristMemberFilter.DetailFilter && !String.IsNullOrWhiteSpace(searchKey))
                {
                    // 마직막... 키인 경우 검색
                    String strTempWhere = "";
                    // Each single-field filter limits the key to its own columns. ChristName, for
                    // example, checks the full, first and last name columns. A filter value not
                    // listed gives an empty condition, and nothing is added.
                    switch (christFilter)
                    {
                        case ChristMemberFilter.ChristCode:
                            strTempWhere = " CM.CM_CODE CONTAINING '" + searchKey + "' ";
                            break;
                        case ChristMemberFilter.ChristName:
                            strTempWhere = " CM.CM_NAME CONTAINING '" + searchKey + "'" +
                                "  OR CM.CM_NAME_FAST CONTAINING '" + searchKey + "'" +
                                "  OR CM.CM_NAME_LAST CONTAINING '" + searchKey + "' ";
                            break;
                        case ChristMemberFilter.Birthday:
                            strTempWhere = " CAST ( CM.CM_BIRTHDAY AS VARCHAR(16)) CONTAINING '" + searchKey + "' ";
                            break;
                        case ChristMemberFilter.TelNo:
                            strTempWhere = " CM.CM_TEL_NO CONTAINING '" + searchKey + "' ";
                            break;
                        case ChristMemberFilter.HpNo:
                            strTempWhere = " ((CM.CM_HP_NO_F || '-' || CM.CM_HP_NO_M || '-' || CM.CM_HP_NO_L) CONTAINING '" + searchKey + "')" +
                                "  OR  CM.CM_HP_NO_F CONTAINING '" + searchKey + "'" +
                                "  OR  CM.CM_HP_NO_M CONTAINING '" + searchKey + "'" +
                                "  OR  CM.CM_HP_NO_L CONTAINING '" + searchKey + "' ";
                            break;
                        case ChristMemberFilter.Email:
                            strTempWhere = " ((CM.CM_EMAIL_ID || '@' || CM.CM_EMAIL_DOMAIN) CONTAINING '" + searchKey + "')" +
                                "  OR  CM.CM_EMAIL_ID CONTAINING '" + searchKey + "'" +
                                "  OR CM.CM_EMAIL_DOMAIN CONTAINING '" + searchKey + "' ";
                            break;
                        default:
                            strTempWhere = "";
                            break;
                    }
                    if (!String.IsNullOrWhiteSpace(strTempWhere))
                    {
                        String strTempQueryOpen = "";
                        if (isQueryStringOpen)
                        {
                            strTempQueryOpen = "  AND ( ";
                        }
                        else
                        {
                            strTempQueryOpen = "WHERE ( ";
                            isQueryStringOpen = true;
                        }
                        sbQuery.Append(strTempQueryOpen + strTempWhere + " ) ");
                        sbCountQuery.Append(strTempQueryOpen + strTempWhere + " ) ");
                    }
                }
            }

            // Newest first by key. Paging depends on this descending order together with the
            // lower-bound-on-CM_SEQ condition. The count query gets no ORDER BY because order does
            // not change the count.
            sbQuery.Append(" ORDER BY CM.CM_SEQ DESC ");


            if (argIsPage)
            {
                int iStart = 0;
                int iEnd = 0;

                // Firebird's ROWS m TO n is 1-based and inclusive. Page 3 at 20 rows gives 41 TO
                // 60. Page 1 or lower uses argRowPage itself as the start, so page 1 gives 1 TO
                // 20.
                if (argRowPage > 1)
                {
                    iEnd = argRowPage * argRowsTo;
                    iStart = ((argRowPage - 1) * argRowsTo) + 1;
                }
                else
                {
                    iStart = argRowPage;
                    iEnd = argRowsTo;
                }

                sbQuery.Append(String.Format(" ROWS {0} TO {1} ", iStart, iEnd));
            }

            // The connection comes from dbConDataHelper and is cast to FbConnection. Both commands
            // are created on it so they can share the one transaction opened below.
            FbConnection oCon = (dbConDataHelper.fGetSqlConnion()) as FbConnection;
            FbCommand command = oCon.CreateCommand();
            FbCommand countCommand = oCon.CreateCommand();

            command.CommandType = CommandType.Text;
            countCommand.CommandType = CommandType.Text;
            command.CommandText = sbQuery.ToString();
            countCommand.CommandText = sbCountQuery.ToString();

            try
            {
                oCon.Open();
                // One transaction covers both the count and the select. Both statements therefore
                // see the same snapshot of the data.
                FbTransaction Tran = oCon.BeginTransaction();
                command.Transaction = Tran;


                try
                {
                    // 전체 row 숫자 가져오기
                    if (christFilter != ChristMemberFilter.ChristSEQ)
                    {
                        countCommand.Transaction = Tran;
                        Object object1 = countCommand.ExecuteScalar();
                        if (object1 != null)
                        {
                            rowCount = int.Parse(object1.ToString());
                        }
                    }
                    else
                    {
                        // A single-sequence lookup reports 1 without checking whether a record was
                        // found.
                        rowCount = 1;
                    }

                    // Each record read either fills the caller's row or goes into a row of the
                    // CHRIST_MEMBER table.
                    FbDataReader rder = command.ExecuteReader();
                    while (rder.Read())
                    {
                        // row
                        DataRow row = null;

                        // 만약 셀이 있으면 가져와서 넣기
                        if(argGetRow != null)
                        {
                            // When a target row is given, every column is written into it, and the
                            // loop stops after the first record.
                            row = argGetRow;
                        }
                        else
                        {
                            // 셀이 없으면 신규 유저
                            DataRow[] foundRows;
                            // 키값이 이미 있나 검토
                            foundRows = christData.Tables[GlobalConst.TABLE_NAME_CHRIST_MEMBER].Select(GlobalConst.FIELD_CM_SEQ + " = " + rder[GlobalConst.FIELD_CM_SEQ].ToString());
                            if (foundRows == null)
                            {
                                row = foundRows[0];
                            }
                            else
                            {
                                // Builds a fresh row from the table schema. It is added to the
                                // table only after all columns are filled.
                                row = christData.Tables[GlobalConst.TABLE_NAME_CHRIST_MEMBER].NewRow();
                            }
                        }

                    

                        // The grid check mark is cleared on every row filled here, including a row
                        // the caller passed in.
                        row["CM_GRID_CHECKED"] = false;
                        // The columns below are copied one by one, by the same GlobalConst names
                        // used in the SELECT list. A name with no matching SELECT column makes the
                        // reader throw.
                        row[GlobalConst.FIELD_CM_SEQ] = rder[GlobalConst.FIELD_CM_SEQ];
                        row[GlobalConst.FIELD_CM_CODE] = rder[GlobalConst.FIELD_CM_CODE];
                        row[GlobalConst.FIELD_CM_REGISTER_DATETIME] = rder[GlobalConst.FIELD_CM_REGISTER_DATETIME];
                        row[GlobalConst.FIELD_CM_MODY_DATETIME] = rder[GlobalConst.FIELD_CM_MODY_DATETIME];
                        row[GlobalConst.FIELD_CM_NAME] = rder[GlobalConst.FIELD_CM_NAME];
                        row[GlobalConst.FIELD_CM_NAME_FAST] = rder[GlobalConst.FIELD_CM_NAME_FAST];
                        row[GlobalConst.FIELD_CM_NAME_LAST] = rder[GlobalConst.FIELD_CM_NAME_LAST];
                        row[GlobalConst.FIELD_CM_PHOTO_ID_NAME] = rder[GlobalConst.FIELD_CM_PHOTO_ID_NAME];
                        row[GlobalConst.FIELD_CM_PHOTO_ID_PATH] = rder[GlobalConst.FIELD_CM_PHOTO_ID_PATH];
                        row[GlobalConst.FIELD_CM_PHOTO_SUB_NAME] = rder[GlobalConst.FIELD_CM_PHOTO_SUB_NAME];
                        row[GlobalConst.FIELD_CM_PHOTO_SUB_PATH] = rder[GlobalConst.FIELD_CM_PHOTO_SUB_PATH];
                        row[GlobalConst.FIELD_CM_GENDER] = rder[GlobalConst.FIELD_CM_GENDER];
                        row[GlobalConst.FIELD_CM_BIRTHDAY] = rder[GlobalConst.FIELD_CM_BIRTHDAY];
                        row[GlobalConst.FIELD_CM_BIRTHDAY_CODE] = rder[GlobalConst.FIELD_CM_BIRTHDAY_CODE];
                        row[GlobalConst.FIELD_CM_BIRTHDAY_TYPE] = rder[GlobalConst.FIELD_CM_BIRTHDAY_TYPE];
                        row[GlobalConst.FIELD_CM_TEL_NO] = rder[GlobalConst.FIELD_CM_TEL_NO];
                        row[GlobalConst.FIELD_CM_HP_NO_F] = rder[GlobalConst.FIELD_CM_HP_NO_F];
                        row[GlobalConst.FIELD_CM_HP_NO_M] = rder[GlobalConst.FIELD_CM_HP_NO_M];
                        row[GlobalConst.FIELD_CM_HP_NO_L] = rder[GlobalConst.FIELD_CM_HP_NO_L];
                        row[GlobalConst.FIELD_CM_POST_ZONECODE] = rder[GlobalConst.FIELD_CM_POST_ZONECODE];
                        row[GlobalConst.FIELD_CM_POST_NO_F] = rder[GlobalConst.FIELD_CM_POST_NO_F];
                        row[GlobalConst.FIELD_CM_POST_NO_L] = rder[GlobalConst.FIELD_CM_POST_NO_L];
                        row[GlobalConst.FIELD_CM_ADDRESS] = rder[GlobalConst.FIELD_CM_ADDRESS];
                        row[GlobalConst.FIELD_CM_STREET] = rder[GlobalConst.FIELD_CM_STREET];
                        row[GlobalConst.FIELD_CM_ADDRESS_BUNJI] = rder[GlobalConst.FIELD_CM_ADDRESS_BUNJI];
                        row[GlobalConst.FIELD_CM_EMAIL_ID] = rder[GlobalConst.FIELD_CM_EMAIL_ID];
                        row[GlobalConst.FIELD_CM_EMAIL_DOMAIN] = rder[GlobalConst.FIELD_CM_EMAIL_DOMAIN];
                        row[GlobalConst.FIELD_CM_MEMO] = rder[GlobalConst.FIELD_CM_MEMO];
                        row[GlobalConst.FIELD_CM_RESIDENCE_TYPE] = rder[GlobalConst.FIELD_CM_RESIDENCE_TYPE];
                        row[GlobalConst.FIELD_CM_RESIDENCE_TYPE_CODE] = rder[GlobalConst.FIELD_CM_RESIDENCE_TYPE_CODE];
                        row[GlobalConst.FIELD_CM_HAVE_CAR] = rder[GlobalConst.FIELD_CM_HAVE_CAR];
                        row[GlobalConst.FIELD_CM_HAVE_CAR_NUMBER] = rder[GlobalConst.FIELD_CM_HAVE_CAR_NUMBER];
                        row[GlobalConst.FIELD_CM_HAVE_CAR_TYPE] = rder[GlobalConst.FIELD_CM_HAVE_CAR_TYPE];
                        row[GlobalConst.FIELD_CM_MARRIED] = rder[GlobalConst.FIELD_CM_MARRIED];
                        row[GlobalConst.FIELD_CM_MARRED_DATE] = rder[GlobalConst.FIELD_CM_MARRED_DATE];
                        row[GlobalConst.FIELD_CM_EDU] = rder[GlobalConst.FIELD_CM_EDU];
                        row[GlobalConst.FIELD_CM_EDU_YEAR] = rder[GlobalConst.FIELD_CM_EDU_YEAR];
                        row[GlobalConst.FIELD_CM_EDU_MONTH] = rder[GlobalConst.FIELD_CM_EDU_MONTH];
                        row[GlobalConst.FIELD_CM_EDU_DATE] = rder[GlobalConst.FIELD_CM_EDU_DATE];
                        row[GlobalConst.FIELD_CM_EDU_SCHOOL_NAME] = rder[GlobalConst.FIELD_CM_EDU_SCHOOL_NAME];
                        row[GlobalConst.FIELD_CM_EDU_SPECIALTY] = rder[GlobalConst.FIELD_CM_EDU_SPECIALTY];
                        row[GlobalConst.FIELD_CM_REGSTER_REASON] = rder[GlobalConst.FIELD_CM_REGSTER_REASON];
                        row[GlobalConst.FIELD_CM_REGSTER_REASON_ID] = rder[GlobalConst.FIELD_CM_REGSTER_REASON_ID];
                        row[GlobalConst.FIELD_CM_REGSTER_GUIDE_NAME] = rder[GlobalConst.FIELD_CM_REGSTER_GUIDE_NAME];
                        row[GlobalConst.FIELD_CM_REGSTER_GUIDE_ID] = rder[GlobalConst.FIELD_CM_REGSTER_GUIDE_ID];
                        row[GlobalConst.FIELD_CM_PREVIOUS_CHURCH_NAME] = rder[GlobalConst.FIELD_CM_PREVIOUS_CHURCH_NAME];
                        row[GlobalConst.FIELD_CM_PREVIOUS_CHURCH_ID] = rder[GlobalConst.FIELD_CM_PREVIOUS_CHURCH_ID];
                        row[GlobalConst.FIELD_CM_CHRIST_CAREER_YEAR] = rder[GlobalConst.FIELD_CM_CHRIST_CAREER_YEAR];
                        row[GlobalConst.FIELD_CM_CHRIST_CAREER_MONTH] = rder[GlobalConst.FIELD_CM_CHRIST_CAREER_MONTH];
                        row[GlobalConst.FIELD_CM_CHRIST_CAREER] = rder[GlobalConst.FIELD_CM_CHRIST_CAREER];
                        row[GlobalConst.FIELD_CM_CHRIST_CAREER_ID] = rder[GlobalConst.FIELD_CM_CHRIST_CAREER_ID];
                        row[GlobalConst.FIELD_CM_JOB_TYPE] = rder[GlobalConst.FIELD_CM_JOB_TYPE];
                        row[GlobalConst.FIELD_CM_JOB_DUTY] = rder[GlobalConst.FIELD_CM_JOB_DUTY];
                        row[GlobalConst.FIELD_CM_JOB_COMPANY_NAME] = rder[GlobalConst.FIELD_CM_JOB_COMPANY_NAME];
                        row[GlobalConst.FIELD_CM_JOB_MEMO] = rder[GlobalConst.FIELD_CM_JOB_MEMO];
                        row[GlobalConst.FIELD_CM_JOB_TEL_NO] = rder[GlobalConst.FIELD_CM_JOB_TEL_NO];
                        row[GlobalConst.FIELD_CM_JOB_EMAIL_ID] = rder[GlobalConst.FIELD_CM_JOB_EMAIL_ID];
                        row[GlobalConst.FIELD_CM_JOB_EMAIL_DOMAIN] = rder[GlobalConst.FIELD_CM_JOB_EMAIL_DOMAIN];
                        row[GlobalConst.FIELD_CM_JOB_POST_NO_F] = rder[GlobalConst.FIELD_CM_JOB_POST_NO_F];
                        row[GlobalConst.FIELD_CM_JOB_POST_NO_L] = rder[GlobalConst.FIELD_CM_JOB_POST_NO_L];
                        row[GlobalConst.FIELD_CM_JOB_ADDRESS] = rder[GlobalConst.FIELD_CM_JOB_ADDRESS];
                        row[GlobalConst.FIELD_CM_JOB_STREET] = rder[GlobalConst.FIELD_CM_JOB_STREET];
                        row[GlobalConst.FIELD_CM_TYPE] = rder[GlobalConst.FIELD_CM_TYPE];
                        row[GlobalConst.FIELD_CM_TYPE_SUB] = rder[GlobalConst.FIELD_CM_TYPE_SUB];
                        row[GlobalConst.FIELD_CM_STATUS] = rder[GlobalConst.FIELD_CM_STATUS];
                        row[GlobalConst.FIELD_CM_GIFT] = rder[GlobalConst.FIELD_CM_GIFT];
                        row[GlobalConst.FIELD_CM_MANAGE_PASTOR] = rder[GlobalConst.FIELD_CM_MANAGE_PASTOR];
                        row[GlobalConst.FIELD_CM_MANAGE_PASTOR_ID] = rder[GlobalConst.FIELD_CM_MANAGE_PASTOR_ID];
                        row[GlobalConst.FIELD_CM_AGREE_EMAIL] = rder[GlobalConst.FIELD_CM_AGREE_EMAIL];
                        row[GlobalConst.FIELD_CM_AGREE_SMS] = rder[GlobalConst.FIELD_CM_AGREE_SMS];
                        row[GlobalConst.FIELD_CM_IS_MANAGER] = rder[GlobalConst.FIELD_CM_IS_MANAGER];
                        row[GlobalConst.FIELD_CM_IS_DELETED] = rder[GlobalConst.FIELD_CM_IS_DELETED];
                        row[GlobalConst.FIELD_CM_DUTY] = rder[GlobalConst.FIELD_CM_DUTY];
                        row[GlobalConst.FIELD_CM_POSITION] = rder[GlobalConst.FIELD_CM_POSITION];
                        row[GlobalConst.FIELD_CM_DUTY_DATE] = rder[GlobalConst.FIELD_CM_DUTY_DATE];
                        row[GlobalConst.FIELD_CM_DUTY_CHRIST_ID] = rder[GlobalConst.FIELD_CM_DUTY_CHRIST_ID];
                        row[GlobalConst.FIELD_CM_DUTY_CHRIST] = rder[GlobalConst.FIELD_CM_DUTY_CHRIST];
                        row[GlobalConst.FIELD_CM_DUTY_CHURCH_ID] = rder[GlobalConst.FIELD_CM_DUTY_CHURCH_ID];
                        row[GlobalConst.FIELD_CM_DUTY_CHURCH] = rder[GlobalConst.FIELD_CM_DUTY_CHURCH];
                        row[GlobalConst.FIELD_CM_GRADE] = rder[GlobalConst.FIELD_CM_GRADE];
                        row[GlobalConst.FIELD_CM_GRADE_DATE] = rder[GlobalConst.FIELD_CM_GRADE_DATE];
                        row[GlobalConst.FIELD_CM_GRADE_CHRIST_ID] = rder[GlobalConst.FIELD_CM_GRADE_CHRIST_ID];
                        row[GlobalConst.FIELD_CM_GRADE_CHRIST] = rder[GlobalConst.FIELD_CM_GRADE_CHRIST];
                        row[GlobalConst.FIELD_CM_GRADE_CHURCH_ID] = rder[GlobalConst.FIELD_CM_GRADE_CHURCH_ID];
                        row[GlobalConst.FIELD_CM_GRADE_CHURCH] = rder[GlobalConst.FIELD_CM_GRADE_CHURCH];
                        row[GlobalConst.FIELD_CM_CHRIST_HOLD_NAME] = rder[GlobalConst.FIELD_CM_CHRIST_HOLD_NAME];
                        row[GlobalConst.FIELD_CM_CHRIST_HOLD_CODE] = rder[GlobalConst.FIELD_CM_CHRIST_HOLD_CODE];
                        row[GlobalConst.FIELD_CM_CHRIST_FAMILY_RELATION] = rder[GlobalConst.FIELD_CM_CHRIST_FAMILY_RELATION];
                        row[GlobalConst.FIELD_CM_BANABA_NAME] = rder[GlobalConst.FIELD_CM_BANABA_NAME];
                        row[GlobalConst.FIELD_CM_BANABA_CM_ID] = rder[GlobalConst.FIELD_CM_BANABA_CM_ID];
                        row[GlobalConst.FIELD_CM_FAMILY_MASTER_CM_SEQ] = rder[GlobalConst.FIELD_CM_FAMILY_MASTER_CM_SEQ];
                        row[GlobalConst.FIELD_CM_FAMILY_PARTHER_CM_SEQ] = rder[GlobalConst.FIELD_CM_FAMILY_PARTHER_CM_SEQ];
                        row[GlobalConst.FIELD_CM_FAMILY_PARTHER_CM_NAME] = rder[GlobalConst.FIELD_CM_FAMILY_PARTHER_CM_NAME];
                        row[GlobalConst.FIELD_CM_ADD_VAR1] = rder[GlobalConst.FIELD_CM_ADD_VAR1]; //교적원 부서
                        // The binary column is copied as a byte array only when a value exists.
                        // Otherwise DBNull is stored in the row.
                        if (rder[GlobalConst.FIELD_CM_ADD_BINARY] == DBNull.Value || rder[GlobalConst.FIELD_CM_ADD_BINARY] == null)
                        {
                            row[GlobalConst.FIELD_CM_ADD_BINARY] = DBNull.Value;
                        }
                        else
                        {
                            row[GlobalConst.FIELD_CM_ADD_BINARY] = (byte[])rder[GlobalConst.FIELD_CM_ADD_BINARY];
                        }
                        row[GlobalConst.FIELD_CM_EDU_TXT] = rder[GlobalConst.FIELD_CM_EDU_TXT];
                        row[GlobalConst.FIELD_CM_GRADE_TXT] = rder[GlobalConst.FIELD_CM_GRADE_TXT];
                        row[GlobalConst.FIELD_CM_DUTY_TXT] = rder[GlobalConst.FIELD_CM_DUTY_TXT];
                        row[GlobalConst.FIELD_CM_POSITION_TXT] = rder[GlobalConst.FIELD_CM_POSITION_TXT];
                        row[GlobalConst.FIELD_CM_JOB_TYPE_TXT] = rder[GlobalConst.FIELD_CM_JOB_TYPE_TXT];
                        row[GlobalConst.FIELD_CM_JOB_DUTY_TXT] = rder[GlobalConst.FIELD_CM_JOB_DUTY_TXT];
                        row[GlobalConst.FIELD_CM_TYPE_TXT] = rder[GlobalConst.FIELD_CM_TYPE_TXT];
                        row[GlobalConst.FIELD_CM_TYPE_SUB_TXT] = rder[GlobalConst.FIELD_CM_TYPE_SUB_TXT];
                        row[GlobalConst.FIELD_CM_STATUS_TXT] = rder[GlobalConst.FIELD_CM_STATUS_TXT];
                        row[GlobalConst.FIELD_CM_GIFT_TXT] = rder[GlobalConst.FIELD_CM_GIFT_TXT];
                        row[GlobalConst.FIELD_CM_CHRIST_FAMILY_RELATION_TXT] = rder[GlobalConst.FIELD_CM_CHRIST_FAMILY_RELATION_TXT];
                        row[GlobalConst.FIELD_CM_BIRTHDAYN] = rder[GlobalConst.FIELD_CM_BIRTHDAYN];

                        // 계산속성
                        row[GlobalConst.FIELD_CM_BIRTHDAY] = rder[GlobalConst.FIELD_CM_BIRTHDAY];
                        // The age worked out in SQL is copied as it is. It is null when there is
                        // no birthday or the birthday code is not BT10010 or BT10020.
                        row["EXT_CM_AGE"] = rder["EXT_CM_AGE"];


                        // The photo location is built only when both name and path are non-blank:
                        // App.StrChristianUrl, then the trimmed path, a backslash, and the trimmed
                        // name. Otherwise the column keeps whatever the row already held.
                        if (!String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_PHOTO_ID_NAME].ToString())
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_PHOTO_ID_PATH].ToString()))
                        {
                            row["EXT_CM_PIC_FULL"] = App.StrChristianUrl
                                + rder[GlobalConst.FIELD_CM_PHOTO_ID_PATH].ToString().Trim() + "\\"
                                + rder[GlobalConst.FIELD_CM_PHOTO_ID_NAME].ToString().Trim();
                        }
                        // The second photo uses the same rule with its own name and path columns.
                        if (!String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_PHOTO_SUB_NAME].ToString())
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_PHOTO_SUB_PATH].ToString()))
                        {
                            row["EXT_CM_PIC_SUB_FULL"] = App.StrChristianUrl
                                + rder[GlobalConst.FIELD_CM_PHOTO_SUB_PATH].ToString().Trim() + "\\"
                                + rder[GlobalConst.FIELD_CM_PHOTO_SUB_NAME].ToString().Trim();
                        }

                        // Builds the postcode text for display. Zone "12345" with parts "123" and
                        // "456" gives "12345 (123-456)". Only part "123" gives "12345 (123)". With
                        // no zone code, the text starts with a space.
                        String strPostCode = "";
                        String strPost = "";
                        if (rder[GlobalConst.FIELD_CM_POST_ZONECODE] != null && rder[GlobalConst.FIELD_CM_POST_ZONECODE] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_POST_ZONECODE].ToString()))
                        {
                            strPostCode = rder[GlobalConst.FIELD_CM_POST_ZONECODE].ToString();
                        }
                        
                        // The second postcode part is added with a dash only after the first is
                        // taken. If only the second part exists, it shows as "-456".
                        if (rder[GlobalConst.FIELD_CM_POST_NO_F] != null && rder[GlobalConst.FIELD_CM_POST_NO_F] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_POST_NO_F].ToString()))
                        {
                            strPost = rder[GlobalConst.FIELD_CM_POST_NO_F].ToString();
                        }

                        if (rder[GlobalConst.FIELD_CM_POST_NO_L] != null && rder[GlobalConst.FIELD_CM_POST_NO_L] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_POST_NO_L].ToString()))
                        {
                            strPost = strPost + "-" + rder[GlobalConst.FIELD_CM_POST_NO_L].ToString();
                        }
                        if (!String.IsNullOrWhiteSpace(strPost))
                        {
                            strPostCode = String.Format("{0} ({1})", strPostCode, strPost);
                        }

                        String strAddr = "";
                        // CM_ADDRESS is preferred, and CM_ADDRESS_BUNJI is used only when
                        // CM_ADDRESS is blank. A non-blank street is then added after a space. For
                        // example, address "Main Rd" and street "5" give "Main Rd 5".
                        if (rder[GlobalConst.FIELD_CM_ADDRESS] != null && rder[GlobalConst.FIELD_CM_ADDRESS] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_ADDRESS].ToString()))
                        {
                            strAddr = rder[GlobalConst.FIELD_CM_ADDRESS].ToString();
                        }
                        else if (rder[GlobalConst.FIELD_CM_ADDRESS_BUNJI] != null && rder[GlobalConst.FIELD_CM_ADDRESS_BUNJI] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_ADDRESS_BUNJI].ToString()))
                        {
                            strAddr = rder[GlobalConst.FIELD_CM_ADDRESS_BUNJI].ToString();
                        }

                        if (rder[GlobalConst.FIELD_CM_STREET] != null && rder[GlobalConst.FIELD_CM_STREET] != DBNull.Value
                            && !String.IsNullOrWhiteSpace(rder[GlobalConst.FIELD_CM_STREET].ToString()))
                        {
                            strAddr = strAddr + " " + rder[GlobalConst.FIELD_CM_STREET].ToString();
                        }

                        // Both display strings are always written, so a reused row never keeps an
                        // old address or postcode.
                        row["EXT_VIEW_CM_POSTCODE"] = strPostCode;
                        row["EXT_VIEW_CM_ADDR"] = strAddr;


                        if (argGetRow != null)
                        {
                            // With a caller's row, the loop ends after the first record, and
                            // nothing is added to the dataset table.
                            break;
                        }
                        else
                        {
                            // Adds the filled row to CHRIST_MEMBER. The minimum CM_SEQ of that
                            // table is what the next paged call starts below.
                            christData.Tables[GlobalConst.TABLE_NAME_CHRIST_MEMBER].Rows.Add(row);
                        }
                    }
                    // Only reads ran in this transaction, so the commit just ends it once every
                    // record has been copied.
                    Tran.Commit();

                    if (!rder.IsClosed)
                    {
                        // The reader is closed and disposed only if it is still open.
                        rder.Close();
                        rder.Dispose();
                        rder = null;
                    }
                }
                catch (Exception err)
                {
                    // On any failure while counting or reading, the transaction is rolled back and
                    // the connection is closed before the error is logged.
                    Tran.Rollback();

                    if (oCon.State != ConnectionState.Closed)
                    {
                        oCon.Close();
                    }
                    
                    // Two log entries are written: the error message with the date, then the full
                    // SELECT text. The count query text is not logged.
                    CommUtility.fAppendErrorLog("\n\n Command Error::" + DateTime.Now.ToShortDateString() + "\n" + err.Message.ToString());
                    CommUtility.fAppendErrorLog("\n\n Command Error::\n" + command.CommandText.ToString());

                    // The original exception is wrapped, keeping its message, and thrown again. It
                    // is then caught by the outer handler.
                    throw new Exception(err.Message, err);
                }
            }
            catch (Exception err)
            {
                // Every failure, including errors from opening the connection and the rethrown
                // query errors, reaches the caller with this database-settings message in front.
                // The earlier exception is kept as InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + err.Message, err);
            }
            finally
            {
                // Runs on success and on failure. It disposes the data command and closes and
                // disposes the connection, so each call opens and releases its own connection.
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }

                if (oCon != null)
                {
                    if (oCon.State != ConnectionState.Closed)
                    {
                        oCon.Close();
                    }
                    oCon.Dispose();
                    oCon = null;
                }
            }
            // Returns the total from the count query, which is not the number of rows just loaded,
            // or 1 for a CM_SEQ lookup. Callers can compare it with the rows held to know whether
            // more pages remain.
            return rowCount;
        }

        /// <summary>
        /// Turns a value into a plain integer literal for the SQL text. The text is trimmed and
        /// parsed as a 64-bit integer with the invariant culture, and written back out, so " 42 "
        /// gives "42" and "-5" stays "-5". Text with letters, decimals or group separators throws
        /// FormatException, and a value outside the long range throws OverflowException.
        /// </summary>
        private static string fToSqlInteger(object value)
        {
            return long.Parse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a value into a join keyword. "or" in any case, with surrounding spaces trimmed,
        /// gives "OR". Anything else gives "AND", including null, since Convert.ToString turns null
        /// into an empty string. Only these two words can reach the SQL text through this helper.
        /// </summary>
        private static string fToSqlAndOr(object value)
        {
            return Convert.ToString(value).Trim().Equals("OR", StringComparison.OrdinalIgnoreCase) ? "OR" : "AND";
        }
    }
}
