/*
 * Drives the SMS send path of Message_Popbill against an in-process MessageService that the test
 * seeds through its test hooks. A fresh account has no balance and no sender numbers, so a send
 * must throw. After seeding, the client's u_info is refreshed and a second send must be accepted.
 * The balance check then depends on the send itself updating u_info.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ChurchManager.Message;
using Popbill;
using Popbill.Message;
using Xunit;

namespace ChurchManager.Tests
{
    public class MessageSendTests
    {
        /// <summary>
        /// Recipients carry only a number and a name, so any content on the accepted messages has
        /// to come from the text passed to SendSMS.
        /// </summary>
        private static List<Popbill.Message.Message> TwoMembers()
        {
            return new List<Popbill.Message.Message>
            {
                new Popbill.Message.Message { receiveNum = "01011112222", receiveName = "홍길동" },
                new Popbill.Message.Message { receiveNum = "01033334444", receiveName = "김영희" },
            };
        }

        // The send page reads the balance and unit cost, takes the default sender number from the
        // table's second column, then sends one SMS text to the chosen members.
        [Fact]
        public void Sms_is_refused_unpaid_and_accepted_with_a_balance_and_sender_number()
        {
            string corpNum = "1234567890";
            // The same corpNum string ties this client to the account that the seeding calls below
            // write to.
            Message_Popbill popbill = new Message_Popbill(new Message_Popbill_LinkUser("LINK", "KEY", "church1", corpNum, true));

            // With nothing seeded, the refreshed balance reads zero and the sender list is empty,
            // so the send is expected to fail with PopbillException.
            popbill.Set_User_GetBalance();
            Assert.Equal(0, popbill.u_info.p_point);
            Assert.Equal(0, popbill.GetSenderNumberList_DataTable().Rows.Count);
            Assert.Throws<PopbillException>(() => popbill.SendSMS("0212345678", "예배 안내", TwoMembers(), null, "", false));

            // Seeds 100 points and two sender numbers, and only the one registered second is
            // flagged as the default.
            MessageService.SetBalanceForTest(corpNum, 100);
            MessageService.RegisterSenderNumberForTest(corpNum, "0299998888", false);
            MessageService.RegisterSenderNumberForTest(corpNum, "0212345678", true);
            DataTable numbers = popbill.GetSenderNumberList_DataTable();
            Assert.Equal(2, numbers.Rows.Count);
            // Row 1 of the default view is the number registered second, and column 1 holds its
            // default flag, read as a nullable bool.
            Assert.Equal("0212345678", numbers.DefaultView[1]["number"]);
            Assert.True((bool?)numbers.DefaultView[1][1]);
            Assert.False((bool?)numbers.DefaultView[0][1]);

            // Both refreshes must run after seeding so that u_info holds the seeded 100 points and
            // the per-SMS cost used in the final check.
            popbill.Set_User_GetBalance();
            popbill.Set_User_GetUnitCost();
            string receipt = popbill.SendSMS("0212345678", "예배 안내", TwoMembers(), null, "", false);
            Assert.Equal(2, MessageService.Accepted[receipt].Messages.Count);
            Assert.Equal("예배 안내", MessageService.Accepted[receipt].Messages[1].content);
            // No refresh follows the send, so the send must lower p_point itself: two recipients
            // at a cost of, say, 20 leave 100 - 40 = 60.
            Assert.Equal(100 - 2 * popbill.u_info.p_sms, popbill.u_info.p_point);
        }
    }
}
