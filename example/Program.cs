/*
 * Runs the client once against the API root, corpid and corpsecret given as arguments. It gets a
 * token, prints the departments and the first department's members, creates a tag, adds up to two
 * of those members to it, reads the tag back, and prints a JS-SDK config built from a fresh
 * ticket. Each batch of calls is checked together, and the run stops at the first failed reply.
 */
using System;
using System.Linq;
using Jalrano.WXWork;
using Jalrano.WXWork.Models;

namespace WXWork.Example
{
    /// <summary>
    /// 示例：dotnet run --project example -- {接口根地址} {corpid} {corpsecret}
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            STConfig.BaseUrl = args[0];
            var token = Token.RefreshToken(args[1], args[2]);
            var api = new WXWorkClientApi(token.AccessToken);
            var departments = api.DepartmentList();
            // Both calls run before either reply is checked. Because || stops at the first
            // failure, only that reply's errcode is printed.
            if (Failed(token) || Failed(departments))
            {
                return;
            }
            departments.Department.ForEach(d => Console.WriteLine($"department {d.Id} {d.Name} (parent {d.ParentId})"));

            var users = api.UserList(departments.Department[0].Id.ToString(), 1);
            var created = api.TagCreate(new TagCreateParams { TagName = $"example {DateTime.Now:HHmmss}" });
            if (Failed(users) || Failed(created))
            {
                return;
            }
            users.UserList.ForEach(u => Console.WriteLine($"member {u.UserId} {u.Name} {u.Position} {u.Email}"));

            // Take(2) passes at most two userids, or fewer if the department has fewer members.
            var added = api.TagAddTagusers(new TagAddtagusersParams { TagId = created.TagId, UserList = users.UserList.Take(2).Select(u => u.UserId).ToList() });
            var tag = api.TagGet(created.TagId.ToString());
            var ticket = api.TicketGet();
            if (Failed(added) || Failed(tag) || Failed(ticket))
            {
                return;
            }
            Console.WriteLine($"tag {created.TagId} {tag.TagName}: {string.Join(", ", tag.UserList.Select(u => u.Name))}");
            var config = JSSDKHelper.GetJsSdkUiPackage(ticket.Ticket, args[1], "1000002", "https://example.com/");
            Console.WriteLine($"agent config {config.Agentid}: nonce {config.NonceStr}, timestamp {config.TimeStamp}, signature {config.Signature}");
        }

        private static bool Failed(BaseRetModle result)
        {
            if (result.ErrCode != 0)
            {
                Console.WriteLine($"errcode {result.ErrCode}: {result.ErrMsg}");
            }
            return result.ErrCode != 0;
        }
    }
}
