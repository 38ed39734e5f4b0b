using System;

namespace ChurchManager
{
    /// <summary>
    /// The licence record the licence server answers with (edition, denied flag, period, days
    /// left, bound PC). Cached encrypted in CODE_DEFINE 'LITEM8AUTH' through XmlSerializer.
    /// </summary>
    [Serializable]
    public class Auth_LiteM8_Certification
    {
        public string u_id;
        public string u_uid;
        public string u_pc;
        public string u_sn;
        public string p_code;
        public string p_num;
        public bool? p_denied;
        public DateTime? p_ex_date_s;
        public DateTime? p_ex_date_e;
        public int p_remaining_day;
        public DateTime s_res_date;
        public DateTime? u_version_up_date;

        /// <summary>Clears the record before it is filled anew.</summary>
        public void _mInit_Data()
        {
            u_id = u_uid = u_pc = u_sn = p_code = p_num = null;
            p_denied = null;
            p_ex_date_s = p_ex_date_e = u_version_up_date = null;
            p_remaining_day = 0;
            s_res_date = DateTime.MinValue;
        }
    }
}
