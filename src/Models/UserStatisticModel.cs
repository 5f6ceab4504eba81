/*
 * Reply with group chat statistics paged by offset. It holds Total items overall, NextOffset, and
 * one StatisticItem per owner with that owner's counts in StatisticData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 群聊数据统计结果
    /// </summary>
    public class UserStatisticModel : BaseRetModle
    {
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("next_offset")]
        public int NextOffset { get; set; }

        [JsonProperty("items")]
        public List<StatisticItem> Items { get; set; }
    }

    /// <summary>
    /// 一个群主的统计
    /// </summary>
    public class StatisticItem
    {
        /// <summary>
        /// The owner's userid as a string, the same kind of value OwnerFilter.UseridList takes.
        /// </summary>
        [JsonProperty("owner")]
        public string Owner { get; set; }

        [JsonProperty("data")]
        public StatisticData Data { get; set; }
    }

    /// <summary>
    /// 统计数据
    /// </summary>
    public class StatisticData
    {
        /// <summary>
        /// All figures are plain ints, so a key missing from data deserializes to 0,
        /// indistinguishable from a real zero.
        /// </summary>
        [JsonProperty("new_chat_cnt")]
        public int NewChatCnt { get; set; }

        [JsonProperty("chat_total")]
        public int ChatTotal { get; set; }

        [JsonProperty("chat_has_msg")]
        public int ChatHasMsg { get; set; }

        [JsonProperty("new_member_cnt")]
        public int NewMemberCnt { get; set; }

        [JsonProperty("member_total")]
        public int MemberTotal { get; set; }

        [JsonProperty("member_has_msg")]
        public int MemberHasMsg { get; set; }

        [JsonProperty("msg_total")]
        public int MsgTotal { get; set; }
    }
}
