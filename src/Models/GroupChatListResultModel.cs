/*
 * Reply with a page of group chats, each giving only its chat id and an int status, plus a
 * next_cursor string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户群列表结果
    /// </summary>
    public class GroupChatListResultModel : BaseRetModle
    {
        [JsonProperty("group_chat_list")]
        public List<GroupChatItem> GroupChatList { get; set; }

        /// <summary>
        /// A string, matching the string Cursor of GroupChatListParamsModel.
        /// </summary>
        [JsonProperty("next_cursor")]
        public string NextCursor { get; set; }
    }

    /// <summary>
    /// 客户群
    /// </summary>
    public class GroupChatItem
    {
        [JsonProperty("chat_id")]
        public string ChatId { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
