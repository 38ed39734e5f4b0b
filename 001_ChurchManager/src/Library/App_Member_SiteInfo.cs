using System;

namespace ChurchManager.Library
{
    /// <summary>
    /// Serializable so it can be saved or passed as a whole; fields start empty rather than null.
    /// </summary>
    [Serializable]
    class App_Member_SiteInfo
    {
        public App_Member_SiteInfo()
        {
            m_init_class();
        }
        /// <summary>
        /// 사이트 계정 정보
        /// </summary>
        public string c_site_id;
        /// <summary>
        /// 사이트 비밀번호
        /// </summary>
        public string c_site_pass;

        /// <summary>
        /// 값 초기화
        /// </summary>
        public void m_init_class()
        {
            // Empty strings let callers read and concatenate the fields without null checks.
            c_site_id = ""; //사이트 계정 정보
            c_site_pass = ""; //사이트 비밀번호
        }

    }
}
