/*
 * Checks the PDU codec of SmsMessage in both directions: EncodeSubmit turns a number and a text
 * into an SMS-SUBMIT hex string, and the SmsMessage constructor parses submits and delivers back
 * into address, time stamp and text. DeliverPdu reuses the encoder to build received messages, so
 * the other test classes can feed the parser and the windows with texts of their own.
 */
using System;
using GH1x00Configurator.GSM;
using Xunit;

namespace GH1x00Configurator.Tests.Gsm
{
    public class SmsPduTests
    {
        /// <summary>
        /// An SMS-DELIVER (no service centre part) carrying the user data of the SMS-SUBMIT that
        /// SmsMessage builds for the same number and text.
        /// </summary>
        public static string DeliverPdu(string sender, string text, string timeStamp = "21105001000080")
        {
            string submit = SmsMessage.EncodeSubmit(sender, text);
            // Counts the hex characters from the recipient's length field through its last digit:
            // two for the length, two for the address type and one per digit, rounded up to whole
            // octets. For +37061234567 the field holds 11 digits, so (11 + 1) / 2 * 2 + 4 = 16.
            int addressLength = 4 + (Convert.ToInt32(submit.Substring(6, 2), 16) + 1) / 2 * 2;
            // The deliver copies the address and writes its own "0000" and time stamp. It then
            // skips the six hex characters that follow the address in the submit and keeps the
            // rest, the user data length and user data, unchanged.
            return "0004" + submit.Substring(6, addressLength) + "0000" + timeStamp + submit.Substring(6 + addressLength + 6);
        }

        [Fact]
        public void SubmitPacksSevenBitTextBehindTheRecipient()
        {
            string pdu = SmsMessage.EncodeSubmit("+37061234567", "hellohello");

            Assert.Equal("0011000b917360214365f70000aa0ae8329bfd4697d9ec37", pdu);
            // The PDU is 24 octets; the TPDU leaves out the leading service-centre length octet.
            // The ten characters of text pack into its last nine octets.
            Assert.Equal(23, SmsMessage.TpduLength(pdu));
            SmsMessage message = new SmsMessage(pdu);
            Assert.True(message.IsSubmit);
            Assert.Equal("+37061234567", message.Address);
            // A submit carries no time stamp, so none is reported.
            Assert.Equal(DateTime.MinValue, message.TimeStamp);
        }

        [Fact]
        public void DeliverGivesSenderServiceCentreZonedTimeAndText()
        {
            SmsMessage message = new SmsMessage("07917360899999F9040B917360214365F700002110500100008019C62436044A927547644C068B8184617A846967EB7030");

            Assert.False(message.IsSubmit);
            Assert.Equal("+37061234567", message.Address);
            Assert.Equal("+37069899999", message.ServiceCenterAddress);
            // The stamp's zone turns the sender's 10:00 into 08:00 UTC, which is compared in this
            // machine's local time, so the test holds in any time zone.
            Assert.Equal(new DateTime(2012, 1, 5, 8, 0, 0, DateTimeKind.Utc).ToLocalTime(), message.TimeStamp);
            Assert.Equal("FIX! Id:GH1201 Bat_Lvl:80", message.MessageText);
            Assert.Equal(MessageStatus.Unknown, message.Status);
            Assert.Equal(MemoryStorageName.Unknown, message.MemoryStorage);
        }

        [Fact]
        public void OddNationalNumberAndExtensionCharactersComeBack()
        {
            string text = "PSW:1;{a}[b]~|\\^€ @$_";
            SmsMessage message = new SmsMessage(SmsMessage.EncodeSubmit("0612345", text));

            // The length field counts the seven digits themselves, not the padded semi-octets.
            Assert.StartsWith("0011000781", message.PduString);
            Assert.Equal("0612345", message.Address);
            Assert.Equal(text, message.MessageText);
        }

        [Fact]
        public void AlphanumericSenderIsDecoded()
        {
            // The user data is the same as the tail of the submit in the first test, so it carries
            // hellohello.
            SmsMessage message = new SmsMessage("00040ED04F78591EA6BFE5000021105001000080" + "0AE8329BFD4697D9EC37");

            Assert.Equal("Operator", message.Address);
            Assert.Equal("hellohello", message.MessageText);
        }

        [Fact]
        public void BadNumbersTextsAndPdusAreGsmErrors()
        {
            Assert.Throws<GsmException>(() => SmsMessage.EncodeSubmit(" ", "ALARM:OFF"));
            Assert.Throws<GsmException>(() => SmsMessage.EncodeSubmit("+3706A", "ALARM:OFF"));
            // 161 characters are one more than a single 7-bit message holds.
            Assert.Throws<GsmException>(() => SmsMessage.EncodeSubmit("+37061234567", new string('x', 161)));
            Assert.Throws<GsmException>(() => new SmsMessage("0004"));
            Assert.Throws<GsmException>(() => new SmsMessage("zz"));
        }
    }
}
