/*
 * Holds the account and company profile of a linked messaging user, along with its point balance,
 * per-message-type amounts and sender numbers. The constructor requires the link credentials,
 * starts every other text field as empty, sets the numbers to zero and leaves the image null.
 */
namespace ChurchManager.Message
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class Message_Popbill_LinkUser
    {
        internal string LinkID;
        internal string LinkSecretKey;
        internal string CorpNum;
        internal string ID;
        internal string CEOName;
        internal string CorpName;
        internal string Addr;
        internal string BizType;
        internal string BizClass;
        internal string ContactName;
        internal string ContactEmail;
        internal string ContactTEL;
        internal string ContactHP;
        internal string ContactFAX;
        internal double p_point;
        internal float p_sms;
        internal float p_lms;
        internal float p_mms;
        internal float p_xms;
        internal bool Is_Registed;
        internal string c_tel;
        internal byte[] c_img;
        internal List<string> P_SendNums;

        public Message_Popbill_LinkUser(string uLinkID, string uLinkKey, string uID, string uCropNum, bool uRegisted)
        {
            // Only the link ID and key are validated; uID and uCropNum may be null or blank, and a
            // missing ID or key throws before any field is set.
            if ((string.IsNullOrWhiteSpace(uLinkID) || string.IsNullOrWhiteSpace(uLinkKey)))
            {
                throw new Exception("올바른 아이디와 키가 필요합니다.");
            }
            this.LinkID = uLinkID;
            this.LinkSecretKey = uLinkKey;
            this.ID = uID;
            this.CEOName = "";
            this.CorpNum = uCropNum;
            this.CorpName = "";
            this.Addr = "";
            this.BizType = "";
            this.BizClass = "";
            this.ContactName = "";
            this.ContactEmail = "";
            this.ContactTEL = "";
            this.ContactHP = "";
            this.ContactFAX = "";
            this.p_point = 0.0;
            this.p_sms = 0.0f;
            this.p_lms = 0.0f;
            this.p_mms = 0.0f;
            this.p_xms = 0.0f;
            this.c_tel = "";
            this.c_img = null;
            this.Is_Registed = uRegisted;
            // Starts as an empty list so callers can add sender numbers without a null check.
            this.P_SendNums = new List<string>();
        }
    }
}
