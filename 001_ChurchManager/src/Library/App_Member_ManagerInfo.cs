using System;

namespace ChurchManager.Library
{
    /// <summary>
    /// Serializable contact-person record; every field starts as an empty string.
    /// </summary>
    [Serializable]
    class App_Member_ManagerInfo
    {
        public App_Member_ManagerInfo()
        {
            m_init_class();
        }
        /// <summary>
        /// 담당자명
        /// </summary>
        public string m_name;
        /// <summary>
        /// 담당자 직위
        /// </summary>
        public string m_duty;
        /// <summary>
        /// 담당자 연락처 
        /// </summary>
        public string Tel;
        /// <summary>
        /// 담당자 이메일
        /// </summary>
        public string m_email;

        /// <summary>
        /// 값 초기화
        /// </summary>
        public void m_init_class()
        {
            // Reset values are empty strings, so a reinitialised object never holds null text.
            m_name = ""; //담당자명
            m_duty = ""; //담당자 직위
            Tel = ""; //담당자 연락처
            m_email = ""; //담당자 이메일
        }

    }
}
