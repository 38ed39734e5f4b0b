// Stand-in for the Popbill messaging SDK (a paid SMS gateway that cannot be reached here).
// The account is unpaid: the balance is zero and no sender number is registered unless a test's own
// call sets them, a send that the balance does not cover is refused, an accepted message is kept,
// and nothing is delivered.
using System;
using System.Collections.Generic;

namespace Popbill
{
    /// <summary>
    /// Members, balances, sender numbers and accepted sends are static, so every MessageService and
    /// every test in the process shares them. Send charges unit cost times message count and files
    /// the batch under an 18-digit counter, and only reserved sends can be cancelled.
    /// </summary>
    public class Response
    {
        public long code;
        public string message;
    }

    public class JoinForm
    {
        public string ID, PWD, LinkID, CorpNum, CEOName, CorpName, Addr, BizType, BizClass;
        public string ContactName, ContactEmail, ContactTEL, ContactHP, ContactFAX;
    }

    public class CorpInfo
    {
        public string corpName;
    }

    public class PopbillException : Exception
    {
        public PopbillException(long code, string message) : base(message) { this.code = code; }

        public long code { get; private set; }
    }
}

namespace Popbill.Message
{
    public enum MessageType { SMS, LMS, MMS }

    public class Message
    {
        public string sendNum, senderName, receiveNum, receiveName, subject, content;
    }

    /// <summary>A sender number registered for an account, and whether it is the default one.</summary>
    public class SenderNumber
    {
        public string number;
        public bool isDefault;
    }

    /// <summary>Accepted sends, kept by receipt number.</summary>
    public class SentMessage
    {
        public MessageType Type;
        public List<Message> Messages;
        public DateTime? ReserveDT;
    }

    public class MessageService
    {
        private static readonly Dictionary<string, JoinForm> members = new Dictionary<string, JoinForm>();
        private static readonly Dictionary<string, double> balances = new Dictionary<string, double>();
        private static readonly Dictionary<string, SentMessage> accepted = new Dictionary<string, SentMessage>();
        private static readonly Dictionary<string, List<SenderNumber>> senderNumbers = new Dictionary<string, List<SenderNumber>>();
        private static int receiptCounter;

        /// <summary>
        /// Link ID and secret key are ignored here, whereas the real SDK authenticates each call
        /// with them.
        /// </summary>
        public MessageService(string linkID, string secretKey) { }

        public bool IsTest { get; set; }

        /// <summary>Only a test's own call gives an account a balance.</summary>
        public static void SetBalanceForTest(string corpNum, double balance) { balances[corpNum] = balance; }

        public static IDictionary<string, SentMessage> Accepted { get { return accepted; } }

        /// <summary>Only a test's own call registers a sender number for an account.</summary>
        public static void RegisterSenderNumberForTest(string corpNum, string number, bool isDefault)
        {
            if (!senderNumbers.ContainsKey(corpNum)) senderNumbers[corpNum] = new List<SenderNumber>();
            senderNumbers[corpNum].Add(new SenderNumber { number = number, isDefault = isDefault });
        }

        public List<SenderNumber> GetSenderNumberList(string corpNum)
        {
            List<SenderNumber> numbers;
            return senderNumbers.TryGetValue(corpNum, out numbers) ? new List<SenderNumber>(numbers) : new List<SenderNumber>();
        }

        public Response CheckIsMember(string corpNum, string linkID)
        {
            return new Response { code = members.ContainsKey(corpNum) ? 1 : 0, message = members.ContainsKey(corpNum) ? "가입" : "미가입" };
        }

        public Response CheckID(string id)
        {
            foreach (JoinForm member in members.Values)
            {
                if (member.ID == id) return new Response { code = 1, message = "사용중" };
            }
            return new Response { code = 0, message = "미사용" };
        }

        public Response JoinMember(JoinForm joinInfo)
        {
            if (string.IsNullOrEmpty(joinInfo.CorpNum) || members.ContainsKey(joinInfo.CorpNum)) throw new PopbillException(-10001, "가입할 수 없습니다.");
            members[joinInfo.CorpNum] = joinInfo;
            return new Response { code = 1, message = "OK" };
        }

        public CorpInfo GetCorpInfo(string corpNum, string userID)
        {
            JoinForm member;
            if (!members.TryGetValue(corpNum, out member)) throw new PopbillException(-10002, "가입되지 않은 회원입니다.");
            return new CorpInfo { corpName = member.CorpName };
        }

        public double GetBalance(string corpNum)
        {
            double balance;
            return balances.TryGetValue(corpNum, out balance) ? balance : 0;
        }

        public float GetUnitCost(string corpNum, MessageType msgType)
        {
            // Fixed prices stand in for the per-account unit cost the real service returns.
            return msgType == MessageType.SMS ? 1f : msgType == MessageType.LMS ? 3f : 6f;
        }

        /// <summary>
        /// The real call returns a Popbill page address; this gives a blank page.
        /// </summary>
        public string GetURL(string corpNum, string userID, string togo) { return "about:blank"; }

        public string Send(string corpNum, MessageType msgType, List<Message> messages, DateTime? reserveDT)
        {
            double cost = GetUnitCost(corpNum, msgType) * messages.Count;
            if (GetBalance(corpNum) < cost) throw new PopbillException(-10003, "잔액이 부족합니다.");
            balances[corpNum] = GetBalance(corpNum) - cost;
            string receiptNum = (++receiptCounter).ToString("D18");
            accepted[receiptNum] = new SentMessage { Type = msgType, Messages = messages, ReserveDT = reserveDT };
            return receiptNum;
        }

        public Response CancelReserve(string corpNum, string receiptNum)
        {
            SentMessage sent;
            if (!accepted.TryGetValue(receiptNum, out sent) || !sent.ReserveDT.HasValue) throw new PopbillException(-10004, "취소할 수 없습니다.");
            accepted.Remove(receiptNum);
            return new Response { code = 1, message = "OK" };
        }
    }
}
