/*
 * Wraps one Popbill MessageService for one link user. The constructor builds the service from the
 * user's link ID and secret key, and every later call names the account by the user's CorpNum.
 * Balance, unit costs and sender numbers are not returned; they are written into the shared
 * Message_Popbill_LinkUser, so callers read them from u_info after the call. Every send overload
 * ends in Send, after One builds a single message or Fill stamps a list, and Send refreshes the
 * balance once the gateway returns.
 */
namespace ChurchManager.Message
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Popbill;
    using Popbill.Message;

    /// <summary>
    /// The church's SMS account at the Popbill gateway: sends SMS, LMS and MMS (now or reserved)
    /// for the link user, and reads its balance, unit costs, member state and web pages.
    /// </summary>
    internal class Message_Popbill
    {
        private readonly MessageService messageService;

        /// <summary>
        /// Shared with the caller: the setters below write results into it, and its CorpNum and ID
        /// pick the account on each gateway call.
        /// </summary>
        internal Message_Popbill_LinkUser u_info;

        internal bool is_test_api;

        public Message_Popbill(Message_Popbill_LinkUser linkUser)
        {
            u_info = linkUser;
            messageService = new MessageService(linkUser.LinkID, linkUser.LinkSecretKey);
            messageService.IsTest = is_test_api;
        }

        internal Response CheckIsMember(string corpNum, string linkID) { return messageService.CheckIsMember(corpNum, linkID); }

        internal Response CheckID(string id) { return messageService.CheckID(id); }

        internal Response JoinMember(JoinForm joinInfo) { return messageService.JoinMember(joinInfo); }

        internal CorpInfo GetCorpInfo(string corpNum, string id) { return messageService.GetCorpInfo(corpNum, id); }

        internal Response CancelReserve(string receiptNum) { return messageService.CancelReserve(u_info.CorpNum, receiptNum); }

        /// <summary>
        /// The balance goes into u_info.p_point instead of being returned; Send calls this after
        /// each send that returns, so p_point reflects that send.
        /// </summary>
        internal void Set_User_GetBalance() { u_info.p_point = messageService.GetBalance(u_info.CorpNum); }

        internal void Set_User_GetUnitCost()
        {
            // These are three separate gateway calls, so if a later one throws, the prices fetched
            // before it are already stored.
            u_info.p_sms = messageService.GetUnitCost(u_info.CorpNum, MessageType.SMS);
            u_info.p_lms = messageService.GetUnitCost(u_info.CorpNum, MessageType.LMS);
            u_info.p_mms = messageService.GetUnitCost(u_info.CorpNum, MessageType.MMS);
        }

        /// <summary>The account's registered sender numbers: column "number", then whether it is the default one.</summary>
        internal DataTable GetSenderNumberList_DataTable()
        {
            DataTable numbers = new DataTable("SenderNumber");
            numbers.Columns.Add("number", typeof(string));
            numbers.Columns.Add("default", typeof(bool));
            // A new list replaces the old one before filling, so P_SendNums matches the returned
            // table and keeps nothing from an earlier call. If the gateway call throws, P_SendNums
            // is left empty.
            u_info.P_SendNums = new List<string>();
            foreach (SenderNumber sender in messageService.GetSenderNumberList(u_info.CorpNum))
            {
                u_info.P_SendNums.Add(sender.number);
                numbers.Rows.Add(sender.number, sender.isDefault);
            }
            return numbers;
        }

        /// <summary>
        /// Each URL getter asks the gateway for a signed-in page of the link user's account, and
        /// the code in the third argument picks the page.
        /// </summary>
        internal string GetChargeURL() { return messageService.GetURL(u_info.CorpNum, u_info.ID, "CHRG"); }

        internal string GetAccessURL() { return messageService.GetURL(u_info.CorpNum, u_info.ID, "LOGIN"); }

        internal string GetSentListURL() { return messageService.GetURL(u_info.CorpNum, u_info.ID, "BOX"); }

        internal string GetSenderNumberURL() { return messageService.GetURL(u_info.CorpNum, u_info.ID, "SENDER"); }

        internal string SendSMS(string sendNum, string receiveNum, string receiveName, string content, DateTime? reserveDT, string userID, bool adsYN)
        {
            // An SMS has no subject, so One gets null for it.
            return Send(MessageType.SMS, One(sendNum, receiveNum, receiveName, null, content), reserveDT);
        }

        internal string SendSMS(string sendNum, string content, List<Popbill.Message.Message> messages, DateTime? reserveDT, string userID, bool adsYN)
        {
            // Fill writes into the caller's own message objects, so the list passed in is changed.
            // Fields other than sender, subject and content, such as each receiver, stay as the
            // caller set them.
            return Send(MessageType.SMS, Fill(messages, sendNum, null, content), reserveDT);
        }

        internal string SendSMS(List<Popbill.Message.Message> messages, DateTime? reserveDT, string userID, bool adsYN)
        {
            // The list goes out as it is, with each message's own sender and text.
            return Send(MessageType.SMS, messages, reserveDT);
        }

        internal string SendLMS(string sendNum, string receiveNum, string receiveName, string subject, string content, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.LMS, One(sendNum, receiveNum, receiveName, subject, content), reserveDT);
        }

        internal string SendLMS(string sendNum, string subject, string content, List<Popbill.Message.Message> messages, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.LMS, Fill(messages, sendNum, subject, content), reserveDT);
        }

        internal string SendLMS(List<Popbill.Message.Message> messages, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.LMS, messages, reserveDT);
        }

        internal string SendMMS(string sendNum, string receiveNum, string receiveName, string subject, string content, string filePath, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.MMS, One(sendNum, receiveNum, receiveName, subject, content), reserveDT);
        }

        internal string SendMMS(string sendNum, string subject, string content, List<Popbill.Message.Message> messages, string filePath, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.MMS, Fill(messages, sendNum, subject, content), reserveDT);
        }

        internal string SendMMS(List<Popbill.Message.Message> messages, string filePath, DateTime? reserveDT, string userID, bool adsYN)
        {
            return Send(MessageType.MMS, messages, reserveDT);
        }

        /// <summary>
        /// reserveDT is passed straight to the gateway. The balance is refreshed only after Send
        /// returns, so a send that throws leaves p_point as it was.
        /// </summary>
        private string Send(MessageType type, List<Popbill.Message.Message> messages, DateTime? reserveDT)
        {
            string receiptNum = messageService.Send(u_info.CorpNum, type, messages, reserveDT);
            Set_User_GetBalance();
            return receiptNum;
        }

        private static List<Popbill.Message.Message> One(string sendNum, string receiveNum, string receiveName, string subject, string content)
        {
            // Wrapping one message in a list lets single sends use the same Send path as lists.
            return new List<Popbill.Message.Message> { new Popbill.Message.Message { sendNum = sendNum, receiveNum = receiveNum, receiveName = receiveName, subject = subject, content = content } };
        }

        /// <summary>The same sender and text for every receiver of the list.</summary>
        private static List<Popbill.Message.Message> Fill(List<Popbill.Message.Message> messages, string sendNum, string subject, string content)
        {
            // Every message gets the same three values. An empty list comes back empty and is
            // still passed to Send.
            foreach (Popbill.Message.Message message in messages)
            {
                message.sendNum = sendNum;
                message.subject = subject;
                message.content = content;
            }
            return messages;
        }
    }
}
