/*
 * Holds the conditions of the detailed member search as public fields that a search screen fills
 * and a query builder reads. The class does no checking, parsing or query building itself. Lists
 * hold the multi-value conditions, nullable bools hold three-state switches, the is_ flags turn
 * the birthday ranges on, and strings hold the remaining single values as unparsed text.
 * Data_Clear_ALL puts an instance back into the state it had when constructed, so one object can
 * be reused from one search to the next.
 */
using System.Collections;

namespace ChurchManager
{
    /// <summary>
    /// The detailed member search: each list holds the values one column may take, each string
    /// one condition; a null or empty entry sets no condition. fChristMemberSelect turns it into SQL.
    /// </summary>
    public class ChristListSearchKey
    {
        /// <summary>
        /// Each list is created with the object and is never reassigned, not even by
        /// Data_Clear_ALL, so a caller that keeps a reference to a list keeps seeing the current
        /// conditions. ArrayList stores plain objects, so nothing here checks the type of an entry;
        /// the code that reads these lists decides how each entry becomes a value.
        /// </summary>
        public ArrayList ar_CM_ADDRESS = new ArrayList();
        public ArrayList ar_CM_DUTY = new ArrayList();
        public ArrayList ar_CM_FAMILY = new ArrayList();
        public ArrayList ar_CM_GENDER = new ArrayList();
        public ArrayList ar_CM_GRADE = new ArrayList();
        public ArrayList ar_CM_HAVE_CAR_NUMBER = new ArrayList();
        public ArrayList ar_CM_NAME = new ArrayList();
        public ArrayList ar_CM_ORG_DEPART = new ArrayList();
        public ArrayList ar_CM_ORG_NO_DEPART = new ArrayList();
        public ArrayList ar_CM_ORG_NO_DEPART_YEAR = new ArrayList();
        public ArrayList ar_CM_POSITION = new ArrayList();
        public ArrayList ar_CM_REGSTER_GUIDE_NAME = new ArrayList();
        public ArrayList ar_CM_SEQ = new ArrayList();
        public ArrayList ar_CM_STATUS = new ArrayList();
        public ArrayList ar_CM_TEL_NO = new ArrayList();
        public ArrayList ar_CM_TYPE = new ArrayList();
        public ArrayList ar_CM_TYPE_SUB = new ArrayList();

        /// <summary>
        /// These nullable bools have three states, and null is the one a new or cleared instance
        /// starts in. A reader must test HasValue before it uses .Value, or
        /// InvalidOperationException is thrown.
        /// </summary>
        public bool? bol_DUTY_NotIn;
        public bool? bol_GRADE_NotIn;
        public bool? bol_POSITION_NotIn;
        public bool? bol_msg_AgreeReceive;
        public bool? bol_msg_HpNumEmpty;
        /// <summary>
        /// Plain bools default to false, so on a new or cleared key these four switches are off,
        /// whatever the date and type strings next to them hold.
        /// </summary>
        public bool is_A_Birthday_Search;
        public bool is_B_Birthday_Search;
        public bool is_Bday_A_Search;
        public bool is_Bday_B_Search;
        /// <summary>
        /// Despite its prefix this is a single string, not a list, which is why Data_Clear_ALL sets
        /// it to null instead of calling Clear.
        /// </summary>
        public string ar_VarietySearch;
        /// <summary>
        /// These strings and the st_ fields below are stored as unparsed text. Any string is
        /// accepted here, so format checks are left to whoever fills or reads them.
        /// </summary>
        public string date_A_Birthday_Start;
        public string date_A_Birthday_End;
        public string date_B_Birthday_Start;
        public string date_B_Birthday_End;
        public string date_A_Birthday_AndOr;
        public string date_B_Birthday_AndOr;
        public string st_A_Birthday_Type;
        public string st_B_Birthday_Type;
        public string st_Bday_A_AndOr;
        public string st_Bday_A_End;
        public string st_Bday_A_Start;
        public string st_Bday_A_Type;
        public string st_Bday_B_AndOr;
        public string st_Bday_B_End;
        public string st_Bday_B_Start;
        public string st_Bday_B_Type;
        public string st_CM_DUTY_OVER_MONTH;
        public string st_CM_HP_NO_F;
        public string st_CM_HP_NO_L;
        public string st_CM_HP_NO_M;
        public string st_CM_REGISTER_DATETIME_END;
        public string st_CM_REGISTER_DATETIME_START;
        public string st_CM_REGISTER_DATE_YEAR;
        public string st_CM_REGISTER_DATE_YEAR_OVER;
        public string st_DUTY_In_Date_End;
        public string st_DUTY_In_Date_Start;
        public string st_GRADE_In_Date_End;
        public string st_GRADE_In_Date_Start;
        public string st_GRADE_OVER_Month;
        public string str_Depart_var1;

        /// <summary>Clears every condition.</summary>
        public void Data_Clear_ALL()
        {
            // ArrayList.Clear empties the list in place and leaves its capacity unchanged, so the
            // same list objects stay valid for anyone who holds them.
            ar_CM_ADDRESS.Clear();
            ar_CM_DUTY.Clear();
            ar_CM_FAMILY.Clear();
            ar_CM_GENDER.Clear();
            ar_CM_GRADE.Clear();
            ar_CM_HAVE_CAR_NUMBER.Clear();
            ar_CM_NAME.Clear();
            ar_CM_ORG_DEPART.Clear();
            ar_CM_ORG_NO_DEPART.Clear();
            ar_CM_ORG_NO_DEPART_YEAR.Clear();
            ar_CM_POSITION.Clear();
            ar_CM_REGSTER_GUIDE_NAME.Clear();
            ar_CM_SEQ.Clear();
            ar_CM_STATUS.Clear();
            ar_CM_TEL_NO.Clear();
            ar_CM_TYPE.Clear();
            ar_CM_TYPE_SUB.Clear();
            bol_DUTY_NotIn = null;
            bol_GRADE_NotIn = null;
            bol_POSITION_NotIn = null;
            bol_msg_AgreeReceive = null;
            bol_msg_HpNumEmpty = null;
            date_A_Birthday_Start = null;
            date_A_Birthday_End = null;
            date_B_Birthday_Start = null;
            date_B_Birthday_End = null;
            ar_VarietySearch = null;
            date_A_Birthday_AndOr = null;
            date_B_Birthday_AndOr = null;
            st_A_Birthday_Type = null;
            st_B_Birthday_Type = null;
            st_Bday_A_AndOr = null;
            st_Bday_A_End = null;
            st_Bday_A_Start = null;
            st_Bday_A_Type = null;
            st_Bday_B_AndOr = null;
            st_Bday_B_End = null;
            st_Bday_B_Start = null;
            st_Bday_B_Type = null;
            st_CM_DUTY_OVER_MONTH = null;
            st_CM_HP_NO_F = null;
            st_CM_HP_NO_L = null;
            st_CM_HP_NO_M = null;
            st_CM_REGISTER_DATETIME_END = null;
            st_CM_REGISTER_DATETIME_START = null;
            st_CM_REGISTER_DATE_YEAR = null;
            st_CM_REGISTER_DATE_YEAR_OVER = null;
            st_DUTY_In_Date_End = null;
            st_DUTY_In_Date_Start = null;
            st_GRADE_In_Date_End = null;
            st_GRADE_In_Date_Start = null;
            st_GRADE_OVER_Month = null;
            str_Depart_var1 = null;
            // Every field declared above is reset in this method, so after the call the object
            // matches a freshly constructed one. A field added to the class has to be reset here
            // as well, or its value carries over into the next search.
            is_A_Birthday_Search = false;
            is_B_Birthday_Search = false;
            is_Bday_A_Search = false;
            is_Bday_B_Search = false;
        }
    }
}
