/*
 * Reply with one group chat's details: its id, name, owner, create time and notice, plus nested
 * lists of members and admins.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户群详情结果
    /// </summary>
    public class GroupChatGetResultModel : BaseRetModle
    {
        [JsonProperty("group_chat")]
        public GroupChatDetail GroupChat { get; set; }
    }

    /// <summary>
    /// 客户群详情
    /// </summary>
    public class GroupChatDetail
    {
        [JsonProperty("chat_id")]
        public string ChatId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Kept as a raw long and not converted to a DateTime, as is the member JoinTime.
        /// </summary>
        [JsonProperty("create_time")]
        public long CreateTime { get; set; }

        [JsonProperty("notice")]
        public string Notice { get; set; }

        [JsonProperty("member_list")]
        public List<GroupChatMember> MemberList { get; set; }

        [JsonProperty("admin_list")]
        public List<GroupChatAdmin> AdminList { get; set; }
    }

    /// <summary>
    /// 群成员
    /// </summary>
    public class GroupChatMember
    {
        [JsonProperty("userid")]
        public string UserId { get; set; }

        /// <summary>
        /// Type and JoinScene are bare ints; the model gives their values no names.
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("join_time")]
        public long JoinTime { get; set; }

        [JsonProperty("join_scene")]
        public int JoinScene { get; set; }

        /// <summary>
        /// Stays null when a member entry carries no name key.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// 群管理员
    /// </summary>
    public class GroupChatAdmin
    {
        /// <summary>
        /// GroupChatAdmin maps only userid, and any other key in an admin entry is ignored when
        /// deserializing.
        /// </summary>
        [JsonProperty("userid")]
        public string UserId { get; set; }
    }
}
