/*
 * Checks the library's stand-alone helpers with no server involved: SHA digests, Unix time
 * conversion, random codes and the stopwatch, XML to object mapping, and JS-SDK signature
 * packages. The signature tests recompute the expected SHA-1 with the framework's own hashing, so
 * they do not depend on SHAProvider.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Jalrano.WXWork;
using Jalrano.WXWork.Models;
using Jalrano.WXWork.Utility;
using Jalrano.WXWork.Utility.SHA;
using Jalrano.WXWork.Utility.Time;
using Jalrano.WXWork.Utility.Xml;
using Xunit;

namespace WXWork.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void ShaDigestsAreUppercaseHex()
        {
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", SHAProvider.Sha1("abc"));
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", SHAProvider.Sha256("abc"));
            Assert.Equal("CB00753F45A35E8BB5A03D699AC65007272C32AB0EDED1631A8B605A43FF5BED8086072BA1E7CC2358BAECA134C825A7", SHAProvider.Sha384("abc"));
            Assert.Equal("DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F", SHAProvider.Sha512("abc"));
            // Empty or null input gives an empty string rather than the digest of empty data.
            Assert.Equal("", SHAProvider.Sha1(""));
            Assert.Equal("", SHAProvider.Sha256(null));
            Assert.Equal("", SHAProvider.Sha384(""));
            Assert.Equal("", SHAProvider.Sha512(""));
        }

        [Fact]
        public void UnixTimeRoundTripsInSecondsAndMilliseconds()
        {
            var instant = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            Assert.Equal("1577934245", UnixTimeUtil.DtToUnix(instant));
            // Passing 2 switches the conversion to milliseconds, adding three digits.
            Assert.Equal("1577934245000", UnixTimeUtil.DtToUnix(instant, 2));
            // The parsed value is converted to UTC before comparing with the UTC instant.
            Assert.Equal(instant, UnixTimeUtil.UnixToDt("1577934245").ToUniversalTime());
            Assert.Equal(instant, UnixTimeUtil.UnixToDt("1577934245000", 2).ToUniversalTime());
            Assert.Throws<FormatException>(() => UnixTimeUtil.UnixToDt("soon"));
        }

        /// <summary>
        /// Character pools in grade order; grade n is expected to draw from the first n pools, and
        /// grade 0 behaves like grade 1.
        /// </summary>
        private static readonly string[] Seeds = { "0123456789", "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "@%#!*" };

        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, 1)]
        [InlineData(2, 2)]
        [InlineData(3, 3)]
        [InlineData(4, 4)]
        public void CreateCodeDrawsFromTheGradesAlphabet(int grade, int seeds)
        {
            var code = RandomCode.CreateCode(400, grade);
            Assert.Equal(400, code.Length);
            Assert.All(code, c => Assert.Contains(c, string.Concat(Seeds.Take(seeds))));
            // With 400 characters, the pool added by that grade must appear at least once, so a
            // lower grade cannot pass.
            Assert.Contains(code, c => Seeds[seeds - 1].Contains(c));
        }

        [Fact]
        public void CreateNoAndTimerGiveDigits()
        {
            var no = RandomCode.CreateNo();
            // The number is 18 digits and begins with today's local date as yyyyMMdd.
            Assert.Matches("^[0-9]{18}$", no);
            Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"), no);
            var watch = RandomCode.TimerStart();
            Thread.Sleep(20);
            // TimerEnd reports elapsed milliseconds as text, which must cover the 20 ms sleep.
            Assert.True(long.Parse(RandomCode.TimerEnd(watch)) >= 20);
        }

        public class Reply
        {
            public string ToUserName { get; set; }
            /// <summary>
            /// The lower-case name checks that element names are matched to properties without
            /// regard to case.
            /// </summary>
            public string content { get; set; }
            /// <summary>
            /// A nested class checks that child elements fill nested objects.
            /// </summary>
            public Pics PicsInfo { get; set; }
        }

        public class Pics
        {
            public string Count { get; set; }
        }

        [Fact]
        public void XmlFillsPropertiesIgnoringCaseAndRejectsRepeatedNames()
        {
            var reply = XmlSerializeHelper.XMLToObject<Reply>(
                "<xml><tousername>corp</tousername><Content><![CDATA[hi <b>]]></Content><PicsInfo><Count>2</Count></PicsInfo></xml>");
            Assert.Equal("corp", reply.ToUserName);
            // CDATA content is taken literally, markup included.
            Assert.Equal("hi <b>", reply.content);
            Assert.Equal("2", reply.PicsInfo.Count);
            // Two elements with the same name raise ArgumentException.
            Assert.Throws<ArgumentException>(() => XmlSerializeHelper.XMLToObject<Reply>("<xml><Content>a</Content><Content>b</Content></xml>"));
        }

        private static string Sha1Hex(string text)
        {
            // Lower-case hex SHA-1, computed independently as the reference signature.
            return Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
        }

        [Fact]
        public void AgentPackageSignsTheGivenValuesInLowerCase()
        {
            var model = new AgentConfigModel { Corpid = "ww1", Agentid = "1000002", NonceStr = "Wm7TSDESe0fffzgH", TimeStamp = "1414587457" };
            var result = JSSDKHelper.GetAgentJsSdkUiPackage("TICKET", model, "http://mp.example/page?x=1");
            // The signed string joins the keys in alphabetical order and keeps the URL with its
            // query unescaped.
            Assert.Equal(Sha1Hex("jsapi_ticket=TICKET&noncestr=Wm7TSDESe0fffzgH&timestamp=1414587457&url=http://mp.example/page?x=1"), result.Signature);
            Assert.Equal(new[] { "ww1", "1000002", "Wm7TSDESe0fffzgH", "1414587457" }, new[] { result.Corpid, result.Agentid, result.NonceStr, result.TimeStamp });
        }

        [Fact]
        public void UiPackageMakesNonceAndTimestampAndSignsThem()
        {
            var result = JSSDKHelper.GetJsSdkUiPackage("TICKET", "ww1", "1000002", "http://mp.example/");
            // The nonce is 16 letters or digits, and the timestamp must lie within the last
            // minute.
            Assert.Matches("^[0-9a-zA-Z]{16}$", result.NonceStr);
            Assert.InRange(DateTime.Now - UnixTimeUtil.UnixToDt(result.TimeStamp), TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Equal(Sha1Hex($"jsapi_ticket=TICKET&noncestr={result.NonceStr}&timestamp={result.TimeStamp}&url=http://mp.example/"), result.Signature);
        }
    }
}
