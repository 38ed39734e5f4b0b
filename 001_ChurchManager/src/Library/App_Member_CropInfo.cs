using System;

namespace ChurchManager.Library
{
    /// <summary>
    /// Serializable holder for company details; all text fields start empty and the image starts
    /// null.
    /// </summary>
    [Serializable]
    class App_Member_CropInfo
    {
        public App_Member_CropInfo()
        {
            m_init_class();
        }
        /// <summary>
        /// 회사명
        /// </summary>
        public string c_name;
        /// <summary>
        /// 회사 사업자 등록번호
        /// </summary>
        public string c_number;
        /// <summary>
        /// 회사 대표자
        /// </summary>
        public string Ceo;
        /// <summary>
        /// 업태
        /// </summary>
        public string c_bizType;
        /// <summary>
        /// 종목
        /// </summary>
        public string c_bizClass;
        /// <summary>
        /// 회사 주소
        /// </summary>
        public string c_address;
        /// <summary>
        /// 회사 연락처
        /// </summary>
        public string Tel;
        /// <summary>
        /// 회사 이메일
        /// </summary>
        public string c_email;
        /// <summary>
        /// 회사 이미지
        /// </summary>
        public byte[] c_image_bm;
        /// <summary>
        /// 회사 이미지 수정 Block
        /// </summary>
        public bool c_image_bm_update;

        /// <summary>
        /// 값 초기화
        /// </summary>
        public void m_init_class()
        {
            c_name = ""; //회사명
            c_number = ""; //회사 사업자 등록번호
            Ceo = ""; //회사 대표자
            c_bizType = ""; //업태
            c_bizClass = ""; //종목
            c_address = ""; //회사 주소
            Tel = ""; //회사 연락처
            c_email = ""; //회사 이메일
            // Null means no image is loaded; callers must check before using the byte array.
            c_image_bm = null; //회사 이미지
            // Starts false, so a fresh object is not marked as having an image change.
            c_image_bm_update = false; //회사 이미지 수정 Block
        }
    }
}
