/*
 * Request body for group chat statistics over a day range, optionally filtered by owners and
 * paged.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 群聊数据统计参数
    /// </summary>
    public class UserStatisticParams
    {
        [JsonProperty("day_begin_time")]
        public long DayBeginTime { get; set; }

        [JsonProperty("day_end_time")]
        public long DayEndTime { get; set; }

        [JsonProperty("owner_filter")]
        public OwnerFilter OwnerFilter { get; set; }

        /// <summary>
        /// These nullable ints stay null when unset, so ToJson with ignoreNull true leaves them
        /// out. DayBeginTime and DayEndTime, by contrast, are always written.
        /// </summary>
        [JsonProperty("order_by")]
        public int? OrderBy { get; set; }

        [JsonProperty("order_asc")]
        public int? OrderAsc { get; set; }

        [JsonProperty("offset")]
        public int? Offset { get; set; }

        [JsonProperty("limit")]
        public int? Limit { get; set; }
    }

    /// <summary>
    /// 群主过滤
    /// </summary>
    public class OwnerFilter
    {
        [JsonProperty("userid_list")]
        public List<string> UseridList { get; set; }
    }
}
