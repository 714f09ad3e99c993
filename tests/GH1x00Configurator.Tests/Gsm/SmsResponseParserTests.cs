/*
 * Runs tracker reply texts along the path received messages take: each text is wrapped in a
 * deliver PDU, parsed back by SmsMessage and handed to SmsResponseParser. The theories check which
 * response kind and which data flags come out. Further tests read the parsed values and check how
 * SmsResponsePanel draws them.
 */
using System.Windows.Forms;
using GH1x00Configurator.GSM;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Tests.Maps;
using Xunit;

namespace GH1x00Configurator.Tests.Gsm
{
    /// <summary>
    /// The tracker's SMS responses (texts as in the gap map of the SMS area) as received PDUs.
    /// </summary>
    public class SmsResponseParserTests
    {
        /// <summary>
        /// Shared pieces of the reply texts; each ends with a space where another piece follows, so
        /// they join into one line.
        /// </summary>
        private const string Head = "Id:GH1201 Imei:356895031234567 Time:2012/01/05 10:00:00 ";
        private const string Position = "Fix:54.687157,25.279652 Sat:7 ";
        private const string Network = "Op:24601 Cell:1A2B Sig_Lvl:25 Bat_Lvl:80";
        /// <summary>
        /// The data flags of a reply that carries a position and the whole Network part.
        /// </summary>
        private const SmsResponseDataType Full = SmsResponseDataType.Location | SmsResponseDataType.Operator |
            SmsResponseDataType.Cell | SmsResponseDataType.SignalLevel | SmsResponseDataType.BatteryLevel;

        private static ISmsResponse parse(string text)
        {
            // The sender is always the same number, so Message.Address can be checked against it.
            return SmsResponseParser.ParseResponse(new SmsMessage(SmsPduTests.DeliverPdu("+37061234567", text)));
        }

        /// <summary>
        /// A reply with only Id and Imei sets no data flag. An empty Fix value clears Location
        /// while the other flags stay.
        /// </summary>
        [Theory]
        [InlineData("FIX! " + Head + Position + Network, SmsResponseType.Fixture, Full)]
        [InlineData("INF! " + Head + Position + "Version:01.02.03 CF:2 Live:1 " + Network, SmsResponseType.Information,
            Full | SmsResponseDataType.Version | SmsResponseDataType.Profile | SmsResponseDataType.Live)]
        [InlineData("ALARM! " + Head + Position + Network, SmsResponseType.Alarm, Full)]
        [InlineData("ALARM OFF! Id:GH1201 Imei:356895031234567 Time:2012/01/05 10:05:00 Bat_Lvl:79", SmsResponseType.Alarm,
            SmsResponseDataType.BatteryLevel)]
        [InlineData("GEO! " + Head + Position + "Geo:Zone1 Bat_Lvl:80 Op:24601", SmsResponseType.Geofence,
            SmsResponseDataType.Location | SmsResponseDataType.BatteryLevel | SmsResponseDataType.Geofence)]
        [InlineData("CROSS! " + Head + "Fix:-33.5,-70.25 Sat:4", SmsResponseType.Cross, SmsResponseDataType.Location)]
        [InlineData("FIX! Id:A Imei:1", SmsResponseType.Fixture, SmsResponseDataType.None)]
        [InlineData("FIX! " + Head + "Fix:, Sat:0 " + Network, SmsResponseType.Fixture, Full & ~SmsResponseDataType.Location)]
        public void EachResponseKindGivesItsTypeAndData(string text, SmsResponseType type, SmsResponseDataType data)
        {
            ISmsResponse response = parse(text);

            Assert.Equal(type, response.SmsResponseType);
            Assert.Equal(data, response.SmsResponseDataType);
        }

        [Fact]
        public void FixCarriesPositionAndTracker()
        {
            ISmsResponse response = parse("FIX! " + Head + Position + Network);

            Assert.Equal("356895031234567", response.Imei);
            // Compared to six decimal places, the precision the reply text gives.
            Assert.Equal(54.687157, response.Latitude, 6);
            Assert.Equal(25.279652, response.Longitude, 6);
            Assert.Equal(7, response.Satellites);
            Assert.Equal(80, response.BatLevel);
            Assert.Equal("+37061234567", response.Message.Address);
        }

        [Fact]
        public void AnUndetectableSignalShowsAnEmptyBarAndTheRowsAfterIt()
        {
            using (SmsResponsePanel panel = new SmsResponsePanel())
            {
                panel.SmsResponse = parse("FIX! " + Head + Position + "Op:24601 Cell:1A2B Sig_Lvl:99 Bat_Lvl:80");
                // A Sig_Lvl of 99 gives an empty signal bar. The battery bar after it still gets
                // its value of 80.
                Assert.Equal(0, ((ProgressBar)MainFormFixture.Get(panel, "signalProgressBar")).Value);
                Assert.Equal(80, ((ProgressBar)MainFormFixture.Get(panel, "batteryProgressBar")).Value);
            }
        }

        [Theory]
        [InlineData("Hello")]
        [InlineData("fix! " + Head)]
        [InlineData("Live! " + Head)]
        public void OtherTextsAreNoResponse(string text)
        {
            // Recognition is case sensitive and covers only the known kinds, so a lowercase or
            // unknown keyword gives null.
            Assert.Null(parse(text));
        }
    }
}
