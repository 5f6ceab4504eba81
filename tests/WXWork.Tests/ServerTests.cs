/*
 * Runs the client library against a local WXWork server and checks each API round trip against
 * that server's sample data. ServerFixture picks a free loopback port, points the static
 * STConfig.BaseUrl at it, starts the server assembly's entry point on a background thread and
 * keeps requesting a token until one comes back. Every test in ServerTests shares that one fixture
 * and its token-bearing client. Several tests create and then delete their own tags, so they
 * depend on the server keeping state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Jalrano.WXWork;
using Jalrano.WXWork.Models;
using Xunit;

namespace WXWork.Tests
{
    /// <summary>
    /// Starts the stand-in server with its sample corp.json on a free port and points the library at it.
    /// </summary>
    public class ServerFixture
    {
        /// <summary>
        /// Credentials the server accepts; the token test passes a different secret to get a
        /// rejection.
        /// </summary>
        public const string CorpId = "ww0sample0corp", CorpSecret = "sample-secret";

        public WXWorkClientApi Api { get; }

        public static string FreeRoot()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/cgi-bin/";
        }

        public ServerFixture()
        {
            // BaseUrl is static and is read by every later library call, so it is set before the
            // server starts and before any client is built.
            STConfig.BaseUrl = FreeRoot();
            // The server gets only the scheme, host and port, so "/cgi-bin/" is stripped from the
            // client root.
            var urls = new[] { "--urls", STConfig.BaseUrl.Replace("/cgi-bin/", "") };
            // The entry point blocks while the server runs, so it runs on its own thread;
            // IsBackground keeps that thread from holding the test process open.
            new Thread(() => Assembly.Load("WXWorkServer").EntryPoint.Invoke(null, new object[] { urls })) { IsBackground = true }.Start();
            // Polls every 100 ms until a token request succeeds. A NullReferenceException while
            // the server is not yet answering is swallowed only while i < 100; after that the
            // filter fails and the exception escapes, so the fixture gives up after roughly ten
            // seconds.
            for (var i = 0; Api == null; i++)
            {
                Thread.Sleep(100);
                try
                {
                    Api = new WXWorkClientApi(Token.RefreshToken(CorpId, CorpSecret).AccessToken);
                }
                catch (NullReferenceException) when (i < 100)
                {
                }
            }
        }
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly WXWorkClientApi api;

        public ServerTests(ServerFixture fixture)
        {
            api = fixture.Api;
        }

        /// <summary>
        /// Shorthand that turns its arguments into a List&lt;T&gt; for the request models' list
        /// properties.
        /// </summary>
        private static List<T> L<T>(params T[] items) => items.ToList();

        [Fact]
        public void TokenIsIssuedForTheCorpAndArgumentsAreChecked()
        {
            var token = Token.RefreshToken(ServerFixture.CorpId, ServerFixture.CorpSecret);
            // The issued token must expire between 7100 and 7200 seconds from now.
            Assert.InRange(token.ExpiresData, DateTime.Now.AddSeconds(7100), DateTime.Now.AddSeconds(7200));
            // A wrong secret and a forged token come back as error codes on the result, not as
            // exceptions.
            Assert.Equal(40001, Token.RefreshToken(ServerFixture.CorpId, "wrong").ErrCode);
            Assert.Equal(40014, new WXWorkClientApi("forged").DepartmentList().ErrCode);
            // Empty or null credentials are rejected by the library with ArgumentException before
            // any request is sent.
            Assert.Throws<ArgumentException>(() => Token.RefreshToken("", ServerFixture.CorpSecret));
            Assert.Throws<ArgumentException>(() => Token.RefreshToken(ServerFixture.CorpId, null));
        }

        [Fact]
        public void TicketsAreIssued()
        {
            var jsapi = api.GetJsapiTicket();
            var agent = api.TicketGet();
            Assert.Equal((0, 7200), (agent.ErrCode, agent.ExpiresIn));
            // The JS-SDK ticket and the agent ticket are separate values.
            Assert.NotEqual(jsapi.Ticket, agent.Ticket);
        }

        [Fact]
        public void DepartmentsListAllOrOneWithThoseBelow()
        {
            Assert.Equal(new[] { 1, 2, 3, 4 }, api.DepartmentList().Department.Select(d => d.Id));
            // Asking for department 2 returns that department followed by its child, department 3.
            var sales = api.DepartmentList(2).Department;
            Assert.Equal(new[] { 2, 3 }, sales.Select(d => d.Id));
            Assert.Equal(("Sales East", 2), (sales[1].Name, sales[1].ParentId));
        }

        [Fact]
        public void MembersOfADepartmentAndWithFetchChildThoseBelow()
        {
            var lisi = api.UserList("2").UserList.Single();
            Assert.Equal(("lisi", "Sales", "lisi@example.com", 2), (lisi.UserId, lisi.Position, lisi.Email, lisi.Department.Single()));
            // Passing fetch-child 1 adds wangwu, who sits in a department under 2.
            Assert.Equal(new[] { "lisi", "wangwu" }, api.UserList("2", 1).UserList.Select(u => u.UserId));
            Assert.Equal("zhangsan", api.UserSimplelist("1").UserList.Single().UserId);
            var all = api.UserSimplelist("1", 1).UserList;
            // Zhao Liu's mobile is expected to be null in the simple list.
            Assert.Equal((4, "Zhao Liu", null), (all.Count, all[3].Name, all[3].Mobile));
        }

        [Fact]
        public void FollowUsersAreTheMembersWithCustomers()
        {
            Assert.Equal(new[] { "lisi", "wangwu" }, api.GetFollowUserList().FollowUser);
        }

        [Fact]
        public void ContactTagRound()
        {
            // Creates a tag, renames it, fills it, removes a member, reads it back and finally
            // deletes it. The run ends by deleting the tag, so repeated runs do not pile up tags.
            var id = api.TagCreate(new TagCreateParams { TagName = "Lunch club" }).TagId;
            api.TagUpdate(new TagCreateParams { TagId = id, TagName = "Dinner club" });
            var added = api.TagAddTagusers(new TagAddtagusersParams { TagId = id, UserList = L("lisi", "wangwu", "ghost"), PartyList = L(4, 99) });
            // "ghost" and party 99 are unknown to the server, so they come back as invalid while
            // lisi, wangwu and party 4 are added.
            Assert.Equal(("ghost", 99), (added.InvalidList, added.InvalidParty.Single()));
            api.TagDelTagusers(new TagAddtagusersParams { TagId = id, UserList = L("wangwu") });
            var tag = api.TagGet(id.ToString());
            Assert.Equal(("Dinner club", "Li Si", 4), (tag.TagName, tag.UserList.Single().Name, tag.PartyList.Single()));
            Assert.Contains(api.GetTagList().TagList, t => t.TagId == id && t.TagName == "Dinner club");
            Assert.Equal(0, api.TagList(new TagAddtagusersParams()).ErrCode);
            Assert.Equal(0, api.TagDelete(id.ToString()).ErrCode);
            // Once the tag is deleted, reading it gives an error code.
            Assert.Equal(40068, api.TagGet(id.ToString()).ErrCode);
        }

        [Fact]
        public void CorpTagRoundMarksACustomer()
        {
            var group = api.AddCorpTag(new TagParamsModel { GroupName = "Source", TagList = L(new TagParamsItem { Name = "Fair" }, new TagParamsItem { Name = "Web" }) }).TagGroup;
            // Passing an existing GroupId appends the new tag to that group instead of creating
            // another group.
            var more = api.AddCorpTag(new TagParamsModel { GroupId = group.GroupId, TagList = L(new TagParamsItem { Name = "Phone" }) }).TagGroup;
            Assert.Equal((group.GroupId, "Phone"), (more.GroupId, more.Tag.Single().Name));
            api.EditCorpTag(new EditCorpTagModel { Id = group.Tag[0].Id, Name = "Trade fair" });
            var listed = api.CorpTagList().TagGroup.Single(g => g.GroupId == group.GroupId);
            // Listing keeps insertion order, so the renamed tag comes first and "Phone" last.
            Assert.Equal(("Source", "Trade fair,Web,Phone"), (listed.GroupName, string.Join(",", listed.Tag.Select(t => t.Name))));

            var mark = new MarkTagModel { UserId = "wangwu", ExternalUserId = "wmzhou", AddTag = L(group.Tag[0].Id, group.Tag[1].Id) };
            api.MarkTag(mark);
            (mark.AddTag, mark.RemoveTag) = (null, L(group.Tag[1].Id));
            api.MarkTag(mark);
            var tag = api.ExternalGet("wmzhou").FollowUser.Single(f => f.UserId == "wangwu").Tags.Single();
            Assert.Equal(("Source", "Trade fair", group.Tag[0].Id), (tag.GroupName, tag.TagName, tag.TagId));

            // Deleting the group also strips its tags from the customer, which the next two
            // asserts check.
            Assert.Equal(0, api.DelCorpTag(new DelCorpTagModel { GroupId = L(group.GroupId) }).ErrCode);
            Assert.DoesNotContain(api.CorpTagList().TagGroup, g => g.GroupId == group.GroupId);
            Assert.Empty(api.ExternalGet("wmzhou").FollowUser.Single(f => f.UserId == "wangwu").Tags);
            // A model with no tag list, or with an empty one, is refused by the library with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => api.AddCorpTag(new TagParamsModel()));
            Assert.Throws<ArgumentException>(() => api.AddCorpTag(new TagParamsModel { TagList = L<TagParamsItem>() }));
        }

        [Fact]
        public void ContactWaysAreAddedUpdatedAndListed()
        {
            // The new contact way must come back with a QR code and then be found by its ConfigId
            // after an update.
            var way = api.AddContactWay(new ContactWayParamsModel { Type = 1, Scene = 2, User = L("lisi") });
            Assert.NotEmpty(way.QrCode);
            Assert.Equal(0, api.UpdateContactWay(new ContactWayParamsModel { ConfigId = way.ConfigId, Remark = "stand" }).ErrCode);
            Assert.Contains(api.ListContactWay().ContactWay, w => w.ConfigId == way.ConfigId);
        }

        [Fact]
        public void ExternalContactsOfAMemberAndTheirDetail()
        {
            // lisi follows two external contacts, listed in this order.
            Assert.Equal(new[] { "wmchen", "wmzhou" }, api.ExternalContactList("lisi").ExternalUserId);
            var chen = api.ExternalGet("wmchen");
            var follow = chen.FollowUser.Single();
            Assert.Equal(("Chen Yi", 1, "Mr Chen", 1733011200L, "VIP"), (chen.ExternalContact.Name, chen.ExternalContact.Gender, follow.Remark, follow.CreateTime, follow.Tags.Single().TagName));
        }

        [Fact]
        public void BehaviourDataIsAddedUpPerDay()
        {
            // Behaviour data for party 3 and user lisi over a single day is summed into one
            // record.
            var day = api.GetUserBehaviorData(new UserBehaviorDataParams { PartyId = L(3), UserId = L("lisi"), StartTime = 1733011200, EndTime = 1733011200 }).BehaviorData.Single();
            Assert.Equal((1733011200L, 6, 40, 75.0, 9), (day.StatTime, day.ChatCnt, day.MessageCnt, day.ReplyPercentage, day.AvgReplyTime));
        }

        [Fact]
        public void GroupChatStatisticPerOwner()
        {
            // With Limit = 1, only the first of two owners is returned and NextOffset 1 points at
            // the second.
            var stat = api.GetGroupchat(new UserStatisticParams { DayBeginTime = 1733097600, DayEndTime = 1733097600, Limit = 1 });
            Assert.Equal((2, 1, "lisi"), (stat.Total, stat.NextOffset, stat.Items.Single().Owner));
            var filter = new OwnerFilter { UseridList = L("wangwu") };
            // Filtering on wangwu returns just his group-chat totals for the same day.
            var data = api.GetGroupchat(new UserStatisticParams { DayBeginTime = 1733097600, DayEndTime = 1733097600, OwnerFilter = filter }).Items.Single().Data;
            Assert.Equal((1, 1, 1, 3), (data.NewChatCnt, data.ChatTotal, data.NewMemberCnt, data.MemberTotal));
        }

        [Fact]
        public void GroupChatsAreListedAndRead()
        {
            Assert.Equal(new[] { "wrvip", "wreast" }, api.GroupChatList().GroupChatList.Select(c => c.ChatId));
            // With Limit = 1 the cursor is "1", and passing that cursor back returns the second
            // chat.
            var page = api.GroupChatList(new GroupChatListParamsModel { Limit = 1 });
            Assert.Equal(("wrvip", "1"), (page.GroupChatList.Single().ChatId, page.NextCursor));
            Assert.Equal("wreast", api.GroupChatList(new GroupChatListParamsModel { Cursor = "1" }).GroupChatList.Single().ChatId);
            // A status filter of 1 and an owner filter each narrow the list to a single chat.
            Assert.Equal("wreast", api.GroupChatList(new GroupChatListParamsModel { StatusFilter = 1 }).GroupChatList.Single().ChatId);
            var owner = new OwnerFilter { UseridList = L("lisi") };
            Assert.Equal("wrvip", api.GroupChatList(new GroupChatListParamsModel { OwnerFilter = owner }).GroupChatList.Single().ChatId);
            var chat = api.GroupChatGet("wreast").GroupChat;
            Assert.Equal(("wangwu", "lisi", "Zhou Er"), (chat.Owner, chat.AdminList.Single().UserId, chat.MemberList[1].Name));
            // Passing 0 as the second argument returns members without names.
            Assert.All(api.GroupChatGet("wreast", 0).GroupChat.MemberList, m => Assert.Null(m.Name));
        }

        [Fact]
        public void MediaIsUploadedAndReadBack()
        {
            var path = Path.GetTempFileName();
            // Writes all 256 byte values so that any text conversion of the download would show up
            // as a mismatch.
            var bytes = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(path, bytes);
            var media = api.MediaUpdate("file", path);
            Assert.Equal(bytes, api.GetMedia(media.MediaId));
            Assert.Equal(bytes, api.GetMediaJssdk(media.MediaId));
            // An unknown media id returns the server's error body as bytes, not an exception.
            Assert.Contains("40007", Encoding.UTF8.GetString(api.GetMedia("none")));
            // The image upload returns a URL under the same server root.
            Assert.StartsWith(STConfig.BaseUrl, api.MediaUploadimg(path).Url);
            Assert.Throws<ArgumentException>(() => api.MediaUpdate("", path));
            Assert.Throws<ArgumentException>(() => api.MediaUpdate("file", null));
        }

        [Fact]
        public void NothingListeningThrows()
        {
            // Points the library at a fresh port with nothing listening; the client is expected to
            // surface that as ApplicationException.
            var root = STConfig.BaseUrl;
            STConfig.BaseUrl = ServerFixture.FreeRoot();
            try
            {
                Assert.Throws<ApplicationException>(() => api.DepartmentList());
            }
            finally
            {
                // BaseUrl is static and shared with every other test, so it is restored even when
                // the assertion fails.
                STConfig.BaseUrl = root;
            }
        }
    }
}
