/*
 * Reply with customer-contact statistics, holding one BehaviorDataItem per day, keyed by a raw
 * long StatTime.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 联系客户统计结果
    /// </summary>
    public class UserBehaviorDataModel : BaseRetModle
    {
        [JsonProperty("behavior_data")]
        public List<BehaviorDataItem> BehaviorData { get; set; }
    }

    /// <summary>
    /// 一天的统计数据
    /// </summary>
    public class BehaviorDataItem
    {
        [JsonProperty("stat_time")]
        public long StatTime { get; set; }

        /// <summary>
        /// The counts are plain ints, so a missing key reads as 0, the same as a real zero.
        /// </summary>
        [JsonProperty("chat_cnt")]
        public int ChatCnt { get; set; }

        [JsonProperty("message_cnt")]
        public int MessageCnt { get; set; }

        /// <summary>
        /// The only non-integer figure; AvgReplyTime is an int.
        /// </summary>
        [JsonProperty("reply_percentage")]
        public double ReplyPercentage { get; set; }

        [JsonProperty("avg_reply_time")]
        public int AvgReplyTime { get; set; }

        [JsonProperty("negative_feedback_cnt")]
        public int NegativeFeedbackCnt { get; set; }

        [JsonProperty("new_apply_cnt")]
        public int NewApplyCnt { get; set; }

        [JsonProperty("new_contact_cnt")]
        public int NewContactCnt { get; set; }
    }
}
