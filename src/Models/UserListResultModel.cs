/*
 * Reply listing members. Any string key a reply leaves out stays null, and Department holds each
 * member's department ids as ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 成员列表结果
    /// </summary>
    public class UserListResultModel : BaseRetModle
    {
        [JsonProperty("userlist")]
        public List<UserItem> UserList { get; set; }
    }

    /// <summary>
    /// 成员
    /// </summary>
    public class UserItem
    {
        [JsonProperty("userid")]
        public string UserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// A list, so one member can carry several department ids of the kind DepartmentItem.Id
        /// holds.
        /// </summary>
        [JsonProperty("department")]
        public List<int> Department { get; set; }

        [JsonProperty("position")]
        public string Position { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
