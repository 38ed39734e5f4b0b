/*
 * Loads rows of the FINANCE_IMPORT table from a Firebird database into the caller's DataSet,
 * filtered by any mix of optional criteria, and returns how many rows those criteria match.
 * mFinance_Import_Select builds two SQL texts side by side: a row query and a COUNT query. It
 * appends the same WHERE clauses to both, so the count and the rows describe one filter. Each
 * filter value goes through fAddFinanceImportParameter, which names it @P0, @P1 and so on and
 * records it in one shared list; both commands later receive that whole list, so the placeholders
 * in either text resolve to the same values. Both commands then run in one transaction, and each
 * fetched row is merged into the DataSet's FINANCE_IMPORT table by FI_SEQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Collections;
using System.Windows;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// An argument adds no condition when it is null, or when it is an array with no entries.
        /// Filters from different arguments are joined by AND; values inside one array are joined
        /// by OR. artFillDataSet must hold a table named FINANCE_IMPORT with every column set in
        /// the reader loop, including FI_GRID_CHECKED and EXT_FI_ACCOUNT_FULL_TEXT. The return
        /// value comes from the COUNT query, not from the number of rows merged into the table.
        /// </summary>
        protected internal long mFinance_Import_Select
            (System.Data.DataSet artFillDataSet, System.Nullable<bool> argIsDeleted, ArrayList argArrayIn_Date,
            string argStartDate, string argEndDate, int? argImport_Type, ArrayList argArrayPay_Type,
            ArrayList argArrayPay_Type_Comment, ArrayList argArrayWORSHIP_SEQ, ArrayList argArrayWORSHIP_NAME,
            ArrayList argArrayFI_VERIFICATION_CM_SEQ, ArrayList argArrayFI_VERIFICATION_CM_NAME,
            ArrayList argArrayFI_DEBTOR_CM_SEQ, ArrayList argArrayFI_DEBTOR_CM_NAME, ArrayList argArrayFI_ACCOUNT
            , bool? argIsNotNameImport, bool? argIsNotNotVerificationName, bool? argDateAsc, EmSearchOfferingChristMode? argChristSearchMode
            )
        {
            // Stays 0 when the count query returns null; any failure throws instead of returning.
            long vRecordCount = 0;

            // Checked before any SQL is built or a connection is taken, so a null DataSet fails
            // without touching the database.
            if (artFillDataSet == null)
            {
                throw (new System.Exception("입력할 데이터 테이블이 없습니다."));
            }

            // Text of the row query: select list, joins, filters, then ORDER BY.
            StringBuilder artStr_CommandText = new System.Text.StringBuilder();
            // Text of the count query: it receives every filter the row query receives, but no
            // ORDER BY.
            StringBuilder artStr_CommandText_Count = new System.Text.StringBuilder();
            // Ordered name/value pairs shared by all filter blocks; the list's length at each add
            // decides the next placeholder name, so entries are only ever appended.
            List<KeyValuePair<string, object>> vParameters = new List<KeyValuePair<string, object>>();

            artStr_CommandText.Append("SELECT FI.FI_SEQ, FI.FI_IN_COUNT, FI.FI_IN_DATE, FI.FI_REG_TIMESTAMP, FI.FI_MOD_TIMESTAMP, FI.FI_COMMENT ");
            artStr_CommandText.Append(" , FI.FI_REG_CM_SEQ, CM_A.CM_NAME AS TJN_REG_CM,FI.FI_REG_ADM_SEQ, FI.FI_MOD_CM_SEQ, CM_B.CM_NAME AS TJN_MOD_CM_NAME ");
            artStr_CommandText.Append(" , FI.FI_MOD_ADM_SEQ, FI.FI_IMPORT_TYPE, FI.FI_PAY_TYPE, FI.FI_PAY_TYPE_COMMENT, FI.FI_AMOUNT ");
            // COALESCE takes the linked member's name when FI_VERIFICATION_CM_SEQ matches a
            // CHRIST_MEMBER row, and the name text stored on the import row otherwise; the debtor
            // name on the next line works the same way.
            artStr_CommandText.Append(" , FI.FI_VERIFICATION_CM_SEQ, COALESCE(CM_C.CM_NAME, FI.FI_VERIFICATION_CM_NAME) AS FI_VERIFICATION_CM_NAME  ");
            artStr_CommandText.Append(" , FI.FI_ORG_YEAR, FI.FI_ORG_SEQ, FI.FI_DEBTOR_CM_SEQ, COALESCE(CM_D.CM_NAME, FI.FI_DEBTOR_CM_NAME) AS FI_DEBTOR_CM_NAME, FI.FI_COMM_GIFTER ");
            // Builds a path from up to three code texts; '>'||NULL is NULL, so a missing level
            // adds nothing. Example: cca "A", ccb "B", no ccc gives "A>B".
            artStr_CommandText.Append(" , FI.FI_ACCOUNT, COALESCE(cca.cd_text,'') || COALESCE('>'||ccb.cd_text,'') || COALESCE('>'||ccc.cd_text,'') as EXT_FI_ACCOUNT_FULL_TEXT ");
            artStr_CommandText.Append(" , FI.FI_WORSHIP_SEQ, FI.FI_WORSHIP_NAME ");
            artStr_CommandText.Append(" , FI.FI_USED,FI.FI_DEELTED, FI.FI_ADD_VAR1 ");
            artStr_CommandText.Append("FROM FINANCE_IMPORT FI  ");
            // LEFT OUTER joins keep import rows whose member or code references are null or match
            // nothing; such rows get nulls from the joined table instead of being dropped.
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_MEMBER AS CM_A ON ( FI.FI_REG_CM_SEQ = CM_A.CM_SEQ )  ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_MEMBER AS CM_B ON ( FI.FI_MOD_CM_SEQ = CM_B.CM_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_MEMBER AS CM_C ON ( FI.FI_VERIFICATION_CM_SEQ = CM_C.CM_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_MEMBER AS CM_D ON ( FI.FI_DEBTOR_CM_SEQ = CM_D.CM_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_CODE AS CO_A ON ( FI.FI_ACCOUNT = CO_A.CD_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_CODE AS CO_B ON ( FI.FI_ACCOUNT_SUB = CO_B.CD_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_CODE AS CO_C ON ( FI.FI_ACCOUNT_DSUB = CO_C.CD_SEQ ) ");
            artStr_CommandText.Append("LEFT OUTER JOIN CHRIST_CODE AS CD_D ON ( FI.FI_WORSHIP_SEQ = CD_D.CD_SEQ ) ");
            // ccm is the account's own code row; its cd_d1, cd_d2 and cd_d3 values lead to the
            // three code rows whose texts form EXT_FI_ACCOUNT_FULL_TEXT.
            artStr_CommandText.Append(" left outer join christ_code ccm on (fi.fi_account  = ccm.cd_seq) ");
            artStr_CommandText.Append(" left outer join christ_code cca on (ccm.cd_d1  = cca.cd_seq) ");
            artStr_CommandText.Append(" left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq) ");
            artStr_CommandText.Append(" left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq) ");

            // Counts FI_SEQ over FINANCE_IMPORT with the member and code joins that the filters
            // refer to (CM_C, CM_D, CD_D); the ccm/cca/ccb/ccc joins feed only the display column
            // and are not part of this text.
            artStr_CommandText_Count.Append(" SELECT COUNT(FI.FI_SEQ) AS MAXROWS FROM FINANCE_IMPORT AS FI ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_MEMBER AS CM_A ON ( FI.FI_REG_CM_SEQ = CM_A.CM_SEQ )  ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_MEMBER AS CM_B ON ( FI.FI_MOD_CM_SEQ = CM_B.CM_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_MEMBER AS CM_C ON ( FI.FI_VERIFICATION_CM_SEQ = CM_C.CM_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_MEMBER AS CM_D ON ( FI.FI_DEBTOR_CM_SEQ = CM_D.CM_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_CODE AS CO_A ON ( FI.FI_ACCOUNT = CO_A.CD_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_CODE AS CO_B ON ( FI.FI_ACCOUNT_SUB = CO_B.CD_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_CODE AS CO_C ON ( FI.FI_ACCOUNT_DSUB = CO_C.CD_SEQ ) ");
            artStr_CommandText_Count.Append(" LEFT OUTER JOIN CHRIST_CODE AS CD_D ON ( FI.FI_WORSHIP_SEQ = CD_D.CD_SEQ ) ");

            // Base condition for both texts. Every later filter starts with AND, so each one can
            // be appended without checking whether a WHERE already exists.
            artStr_CommandText.Append(" WHERE ( FI.FI_USED = 1 ) ");
            artStr_CommandText_Count.Append(" WHERE ( FI.FI_USED = 1 ) ");

            // Three states: null leaves FI_DEELTED unfiltered, true keeps rows with 1, false keeps
            // rows with 0.
            if (argIsDeleted != null)
            {
                if (argIsDeleted == true)
                {
                    artStr_CommandText.Append(" AND ( FI.FI_DEELTED = 1 )");
                    artStr_CommandText_Count.Append(" AND ( FI.FI_DEELTED = 1 )");
                }
                else if (argIsDeleted == false)
                {
                    artStr_CommandText.Append(" AND ( FI.FI_DEELTED = 0 ) ");
                    artStr_CommandText_Count.Append(" AND ( FI.FI_DEELTED = 0 ) ");
                }
            }

            // Keeps rows whose date equals any listed value. Example: two dates and an empty
            // parameter list give AND ( FI.FI_IN_DATE = @P0 OR FI.FI_IN_DATE = @P1 ).
            if (argArrayIn_Date != null && argArrayIn_Date.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                // Empty before the first term and " OR " after it, so a group never opens with a
                // bare OR; every list block below uses the same pattern.
                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayIn_Date.Count; vInt_Loop++)
                {
                    // Each element is bound as its ToString text, not as its original object.
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayIn_Date[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_IN_DATE = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_IN_DATE = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Empty or whitespace-only strings skip the bound. Both bounds are inclusive and are
            // joined to the date list by AND, so a listed date outside the range matches nothing.
            if (String.IsNullOrWhiteSpace(argStartDate) == false)
            {
                string vStartDateParam = fAddFinanceImportParameter(vParameters, argStartDate);
                artStr_CommandText.Append(" AND ( FI.FI_IN_DATE >= " + vStartDateParam + " ) ");
                artStr_CommandText_Count.Append(" AND (  FI.FI_IN_DATE >= " + vStartDateParam + " ) ");
            }

            if (String.IsNullOrWhiteSpace(argEndDate) == false)
            {
                string vEndDateParam = fAddFinanceImportParameter(vParameters, argEndDate);
                artStr_CommandText.Append(" AND (  FI.FI_IN_DATE <= " + vEndDateParam + " ) ");
                artStr_CommandText_Count.Append(" AND (  FI.FI_IN_DATE <= " + vEndDateParam + " ) ");
            }

            // The number is written into the SQL text itself, not bound as a parameter: 2 gives
            // "FI.FI_IMPORT_TYPE = 2", and vParameters gains no entry.
            if (argImport_Type.HasValue == true)
            {
                artStr_CommandText.Append(" AND ( FI.FI_IMPORT_TYPE = " + argImport_Type.ToString() + " )");
                artStr_CommandText_Count.Append(" AND ( FI.FI_IMPORT_TYPE = " + argImport_Type.ToString() + " ) ");
            }


            // Exact matches on the pay type, joined by OR.
            if (argArrayPay_Type != null && argArrayPay_Type.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayPay_Type.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayPay_Type[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_PAY_TYPE = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_PAY_TYPE = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }


            // CONTAINING is Firebird's case-insensitive substring test, so "card" also matches a
            // comment reading "Credit Card".
            if (argArrayPay_Type_Comment != null && argArrayPay_Type_Comment.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayPay_Type_Comment.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayPay_Type_Comment[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_PAY_TYPE_COMMENT CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_PAY_TYPE_COMMENT CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Exact matches on the worship code key, joined by OR.
            if (argArrayWORSHIP_SEQ != null && argArrayWORSHIP_SEQ.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";
                for (int vInt_Loop = 0; vInt_Loop < argArrayWORSHIP_SEQ.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayWORSHIP_SEQ[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_WORSHIP_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_WORSHIP_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Each name is tested against the linked worship code's text (CD_D) and against the
            // name stored on the import row, all in one OR group. Example with three parameters
            // already in the list and names "A", "B": CD_D.CD_TEXT CONTAINING @P3 OR … @P4 OR
            // FI.FI_WORSHIP_NAME CONTAINING @P5 OR … @P6.
            if (argArrayWORSHIP_NAME != null && argArrayWORSHIP_NAME.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";
                for (int vInt_Loop = 0; vInt_Loop < argArrayWORSHIP_NAME.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayWORSHIP_NAME[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} CD_D.CD_TEXT CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} CD_D.CD_TEXT CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                // artStr_Connect is still " OR " from the first loop, so this loop's first term
                // joins the same group; each name is bound a second time under a new placeholder.
                for (int vInt_Loop = 0; vInt_Loop < argArrayWORSHIP_NAME.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayWORSHIP_NAME[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_WORSHIP_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_WORSHIP_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Exact matches on the verifier key. When argIsNotNotVerificationName is true, the
            // group also admits rows with no verifier: AND ( FI.FI_VERIFICATION_CM_SEQ = @P0 OR (
            // FI.FI_VERIFICATION_CM_SEQ IS NULL ) ).
            if (argArrayFI_VERIFICATION_CM_SEQ != null && argArrayFI_VERIFICATION_CM_SEQ.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayFI_VERIFICATION_CM_SEQ.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_VERIFICATION_CM_SEQ[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_VERIFICATION_CM_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_VERIFICATION_CM_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                // This branch runs only when the list had entries, so at least one term already
                // precedes this OR. The text before it ends in a space, so no leading space is
                // needed.
                if (argIsNotNotVerificationName == true)
                {
                    artStr_CommandText.Append("OR ( FI.FI_VERIFICATION_CM_SEQ IS NULL )");
                    artStr_CommandText_Count.Append("OR ( FI.FI_VERIFICATION_CM_SEQ IS NULL )");
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }
            else
            {
                // With no verifier list, the same flag narrows the result to rows with no verifier
                // at all, rather than widening it.
                if (argIsNotNotVerificationName == true)
                {
                    artStr_CommandText.Append("AND ( FI.FI_VERIFICATION_CM_SEQ IS NULL )");
                    artStr_CommandText_Count.Append("AND ( FI.FI_VERIFICATION_CM_SEQ IS NULL )");
                }
            }


            // Name search runs over the linked member's name (CM_C) and the stored verifier name,
            // using two loops in one OR group as the worship name block does.
            if (argArrayFI_VERIFICATION_CM_NAME != null && argArrayFI_VERIFICATION_CM_NAME.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayFI_VERIFICATION_CM_NAME.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_VERIFICATION_CM_NAME[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} CM_C.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} CM_C.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                for (int vInt_Loop = 0; vInt_Loop < argArrayFI_VERIFICATION_CM_NAME.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_VERIFICATION_CM_NAME[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_VERIFICATION_CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_VERIFICATION_CM_NAME CONTAINING {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Exact matches on the debtor key. When argIsNotNameImport is true, rows lacking the
            // debtor value chosen by argChristSearchMode are also admitted; a null mode is treated
            // as All and reaches the default branch.
            if (argArrayFI_DEBTOR_CM_SEQ != null && argArrayFI_DEBTOR_CM_SEQ.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_SEQ.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_SEQ[vInt_Loop].ToString());
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_DEBTOR_CM_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_DEBTOR_CM_SEQ = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                if (argIsNotNameImport == true)
                {
                    // Example with mode Debtor_NotChrist and one key: AND ( FI.FI_DEBTOR_CM_SEQ =
                    // @P0 OR ( FI.FI_ADD_VAR1 IS NULL ) ).
                    switch (argChristSearchMode ?? EmSearchOfferingChristMode.All)
                    {
                        case EmSearchOfferingChristMode.Debtor_Christ :
                            artStr_CommandText.Append("OR ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText_Count.Append("OR ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            break;
                        case EmSearchOfferingChristMode.Debtor_NotChrist :
                            artStr_CommandText.Append("OR ( FI.FI_ADD_VAR1 IS NULL )");
                            artStr_CommandText_Count.Append("OR ( FI.FI_ADD_VAR1 IS NULL )");
                            break;
                        default :
                            // The default branch admits a row only when both columns are null. The
                            // extra parentheses keep this AND inside the single OR alternative, so
                            // the group's other terms are not joined by AND.
                            artStr_CommandText.Append("OR ( ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText.Append("AND ( FI.FI_ADD_VAR1 IS NULL ) )");
                            artStr_CommandText_Count.Append("OR ( ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText_Count.Append("AND ( FI.FI_ADD_VAR1 IS NULL ) )");
                            break;
                    }
                }
                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }
            else
            {
                // With no debtor list, the same flag and mode become required conditions. The
                // default mode appends two separate AND clauses, keeping only rows where
                // FI_DEBTOR_CM_SEQ and FI_ADD_VAR1 are both null.
                if (argIsNotNameImport == true)
                {
                    switch (argChristSearchMode ?? EmSearchOfferingChristMode.All)
                    {
                        case EmSearchOfferingChristMode.Debtor_Christ :
                            artStr_CommandText.Append("AND ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText_Count.Append("AND ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            break;
                        case EmSearchOfferingChristMode.Debtor_NotChrist :
                            artStr_CommandText.Append("AND ( FI.FI_ADD_VAR1 IS NULL )");
                            artStr_CommandText_Count.Append("AND ( FI.FI_ADD_VAR1 IS NULL )");
                            break;
                        default :
                            artStr_CommandText.Append("AND ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText_Count.Append("AND ( FI.FI_DEBTOR_CM_SEQ IS NULL )");
                            artStr_CommandText.Append("AND ( FI.FI_ADD_VAR1 IS NULL )");
                            artStr_CommandText_Count.Append("AND ( FI.FI_ADD_VAR1 IS NULL )");
                            break;
                    }
                }
            }

            // The mode picks the columns searched for each debtor name. Debtor_Christ tests the
            // linked member name and the stored debtor name; Debtor_NotChrist tests only
            // FI_ADD_VAR1; any other mode, null included, tests all three. Each column binds each
            // name under its own placeholder, so two names in the default mode add six parameters.
            if (argArrayFI_DEBTOR_CM_NAME != null && argArrayFI_DEBTOR_CM_NAME.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                switch (argChristSearchMode ?? EmSearchOfferingChristMode.All)
                {
                    case EmSearchOfferingChristMode.Debtor_Christ :
                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} CM_D.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} CM_D.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }

                        // Continues the OR group started by the previous loop; the connector is
                        // already " OR ".
                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} FI.FI_DEBTOR_CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_DEBTOR_CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }
                        break;
                    case EmSearchOfferingChristMode.Debtor_NotChrist :
                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} FI.FI_ADD_VAR1 CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_ADD_VAR1 CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }
                        break;
                    default :
                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} CM_D.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} CM_D.CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }

                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} FI.FI_DEBTOR_CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_DEBTOR_CM_NAME CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }
                        // Third pass over the same names, now against FI_ADD_VAR1, still inside
                        // the one OR group.
                        for (int vInt_Loop = 0; vInt_Loop < argArrayFI_DEBTOR_CM_NAME.Count; vInt_Loop++)
                        {
                            string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_DEBTOR_CM_NAME[vInt_Loop].ToString());
                            artStr_CommandText.Append(String.Format(" {0} FI.FI_ADD_VAR1 CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_ADD_VAR1 CONTAINING  {1} ", artStr_Connect, vParamName));
                            artStr_Connect = " OR ";
                        }
                        break;
                }
                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }

            // Exact matches on the account key. Each value is trimmed and has single quotes
            // removed before binding, so " '12' " is bound as "12".
            if (argArrayFI_ACCOUNT != null && argArrayFI_ACCOUNT.Count > 0)
            {
                artStr_CommandText.Append(" AND ( ");
                artStr_CommandText_Count.Append(" AND ( ");

                string artStr_Connect = "";

                for (int vInt_Loop = 0; vInt_Loop < argArrayFI_ACCOUNT.Count; vInt_Loop++)
                {
                    string vParamName = fAddFinanceImportParameter(vParameters, argArrayFI_ACCOUNT[vInt_Loop].ToString().Trim().Replace("'", ""));
                    artStr_CommandText.Append(String.Format(" {0} FI.FI_ACCOUNT = {1} ", artStr_Connect, vParamName));
                    artStr_CommandText_Count.Append(String.Format(" {0} FI.FI_ACCOUNT = {1} ", artStr_Connect, vParamName));
                    artStr_Connect = " OR ";
                }

                artStr_CommandText.Append(" ) ");
                artStr_CommandText_Count.Append(" ) ");
            }


            //[0005466](2017-10-10) 오름차순 또는 내림차순 정렬   

            if (argDateAsc != null && argDateAsc == false)
                artStr_CommandText.Append(" ORDER BY FI.FI_IN_DATE DESC, FI.FI_REG_TIMESTAMP DESC, FI.FI_SEQ DESC");
            else
                artStr_CommandText.Append(" ORDER BY FI.FI_IN_DATE ASC, FI.FI_REG_TIMESTAMP, FI.FI_SEQ ASC");


            // The connection comes from dbConDataHelper, and the finally block closes and disposes
            // it, so it lasts only for this call.
            FirebirdSql.Data.FirebirdClient.FbConnection artFbConnect = this.dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            // Both commands come from the same connection so that they can share the transaction
            // started below.
            FirebirdSql.Data.FirebirdClient.FbCommand vSqlDataAdapterSelect = artFbConnect.CreateCommand();
            FirebirdSql.Data.FirebirdClient.FbCommand vSqlDataAdapterSelectCount = artFbConnect.CreateCommand();
            vSqlDataAdapterSelect.CommandType = CommandType.Text;
            vSqlDataAdapterSelectCount.CommandType = CommandType.Text;
            vSqlDataAdapterSelect.CommandText = artStr_CommandText.ToString();
            vSqlDataAdapterSelectCount.CommandText = artStr_CommandText_Count.ToString();
            // Every filter wrote the same placeholders into both texts, so the whole list fits
            // both commands.
            foreach (KeyValuePair<string, object> vParameter in vParameters)
            {
                vSqlDataAdapterSelect.Parameters.AddWithValue(vParameter.Key, vParameter.Value);
                vSqlDataAdapterSelectCount.Parameters.AddWithValue(vParameter.Key, vParameter.Value);
            }
            try
            {
                // The connection is opened before BeginTransaction, since the transaction can only
                // start on an open connection.
                CommUtility.fOpen_mSystem_DbConnect(artFbConnect, dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction transAction = artFbConnect.BeginTransaction();
                vSqlDataAdapterSelect.Transaction = transAction;


                try
                {
                    // The count runs first, inside the same transaction as the row read.
                    vSqlDataAdapterSelectCount.Transaction = transAction;
                    object vObj_Count = vSqlDataAdapterSelectCount.ExecuteScalar();
                    if (vObj_Count != null)
                    {
                        // The scalar is parsed from its text as an int, then widened into the long
                        // result.
                        vRecordCount = int.Parse(vObj_Count.ToString());
                    }

                    FirebirdSql.Data.FirebirdClient.FbDataReader artFbDataReader = vSqlDataAdapterSelect.ExecuteReader();

                    while (artFbDataReader.Read())
                    {
                        // Looks for a row already in the table with this FI_SEQ, using a
                        // DataTable.Select filter built from the key's text. Repeated calls
                        // therefore refresh existing rows in place instead of duplicating them;
                        // rows already in the table that this query does not return are left
                        // untouched.
                        System.Data.DataRow[] artDataRows = artFillDataSet.Tables["FINANCE_IMPORT"].Select("FI_SEQ = " + artFbDataReader["FI_SEQ"].ToString());
                        System.Data.DataRow vNewRow;
                        if (artDataRows != null && artDataRows.Length > 0)
                        {
                            vNewRow = artDataRows[0];
                        }
                        else
                        {
                            vNewRow = artFillDataSet.Tables["FINANCE_IMPORT"].NewRow();
                        }

                        // Every merged row, new or refreshed, has its grid check cleared.
                        vNewRow["FI_GRID_CHECKED"] = false;
                        vNewRow["FI_SEQ"] = artFbDataReader["FI_SEQ"];
                        vNewRow["FI_IN_COUNT"] = artFbDataReader["FI_IN_COUNT"];
                        vNewRow["FI_IN_DATE"] = artFbDataReader["FI_IN_DATE"];
                        vNewRow["FI_REG_TIMESTAMP"] = artFbDataReader["FI_REG_TIMESTAMP"];
                        vNewRow["FI_MOD_TIMESTAMP"] = artFbDataReader["FI_MOD_TIMESTAMP"];
                        vNewRow["FI_REG_CM_SEQ"] = artFbDataReader["FI_REG_CM_SEQ"];
                        vNewRow["FI_REG_ADM_SEQ"] = artFbDataReader["FI_REG_ADM_SEQ"];
                        vNewRow["FI_MOD_CM_SEQ"] = artFbDataReader["FI_MOD_CM_SEQ"];
                        vNewRow["FI_MOD_ADM_SEQ"] = artFbDataReader["FI_MOD_ADM_SEQ"];
                        vNewRow["FI_IMPORT_TYPE"] = artFbDataReader["FI_IMPORT_TYPE"];
                        vNewRow["FI_PAY_TYPE"] = artFbDataReader["FI_PAY_TYPE"];
                        vNewRow["FI_PAY_TYPE_COMMENT"] = artFbDataReader["FI_PAY_TYPE_COMMENT"];
                        vNewRow["FI_AMOUNT"] = artFbDataReader["FI_AMOUNT"];
                        vNewRow["FI_VERIFICATION_CM_SEQ"] = artFbDataReader["FI_VERIFICATION_CM_SEQ"];
                        vNewRow["FI_VERIFICATION_CM_NAME"] = artFbDataReader["FI_VERIFICATION_CM_NAME"];
                        vNewRow["FI_ORG_YEAR"] = artFbDataReader["FI_ORG_YEAR"];
                        vNewRow["FI_ORG_SEQ"] = artFbDataReader["FI_ORG_SEQ"];
                        vNewRow["FI_DEBTOR_CM_SEQ"] = artFbDataReader["FI_DEBTOR_CM_SEQ"];
                        vNewRow["FI_DEBTOR_CM_NAME"] = artFbDataReader["FI_DEBTOR_CM_NAME"];
                        vNewRow["FI_COMM_GIFTER"] = artFbDataReader["FI_COMM_GIFTER"];
                        vNewRow["FI_ACCOUNT"] = artFbDataReader["FI_ACCOUNT"];
                        vNewRow["EXT_FI_ACCOUNT_FULL_TEXT"] = artFbDataReader["EXT_FI_ACCOUNT_FULL_TEXT"];
                        vNewRow["FI_COMMENT"] = artFbDataReader["FI_COMMENT"];
                        vNewRow["FI_WORSHIP_SEQ"] = artFbDataReader["FI_WORSHIP_SEQ"];
                        vNewRow["FI_WORSHIP_NAME"] = artFbDataReader["FI_WORSHIP_NAME"];
                        vNewRow["FI_USED"] = artFbDataReader["FI_USED"];
                        vNewRow["FI_DEELTED"] = artFbDataReader["FI_DEELTED"];
                        vNewRow["FI_ADD_VAR1"] = artFbDataReader["FI_ADD_VAR1"];

                        // A row from NewRow stays Detached until added, while a row found by
                        // Select is already in the table, so only new rows are added here.
                        if (vNewRow.RowState == DataRowState.Detached)
                        {
                            artFillDataSet.Tables["FINANCE_IMPORT"].Rows.Add(vNewRow);
                        }

                    }



                    // Commits once every row has been read and merged; the reader is closed after
                    // the commit, if it is still open.
                    transAction.Commit();

                    if (artFbDataReader.IsClosed == false)
                    {
                        artFbDataReader.Close();
                        artFbDataReader.Dispose();
                        artFbDataReader = null;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the count, the read or the merge rolls the transaction back,
                    // then is rethrown with the same message and the original as inner exception;
                    // the outer catch wraps it once more.
                    transAction.Rollback();
                    throw (new Exception(ex.Message, ex));
                }
            }
            catch (Exception ex)
            {
                // Every failure ends up here, including those from opening the connection and
                // those already wrapped by the inner catch, and surfaces with this fixed prefix
                // followed by the inner message.
                throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex));
            }
            finally
            {
                // Runs on success and on failure: it disposes both commands, then closes and
                // disposes the connection.
                if (vSqlDataAdapterSelect != null)
                {
                    vSqlDataAdapterSelect.Dispose();
                    vSqlDataAdapterSelect = null;
                }

                if (vSqlDataAdapterSelectCount != null)
                {
                    vSqlDataAdapterSelectCount.Dispose();
                    vSqlDataAdapterSelectCount = null;
                }

                if (artFbConnect != null)
                {
                    if (artFbConnect.State != ConnectionState.Closed)
                    {
                        artFbConnect.Close();
                    }
                    artFbConnect.Dispose();
                    artFbConnect = null;
                }
            }





            // The count of matching rows, which can differ from the number of rows in the DataSet
            // when the table already held rows or when a merge failed.
            return vRecordCount;
        }

        private static string fAddFinanceImportParameter(List<KeyValuePair<string, object>> argParameters, object argValue)
        {
            string vParameterName = "@P" + argParameters.Count.ToString();
            argParameters.Add(new KeyValuePair<string, object>(vParameterName, argValue));
            return vParameterName;
        }
    }
}
