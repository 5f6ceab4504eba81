/*
 * Request body asking for statistics on members and departments between StartTime and EndTime.
 * Both times are raw longs, always serialized, as 0 when unset.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 联系客户统计参数
    /// </summary>
    public class UserBehaviorDataParams
    {
        [JsonProperty("userid")]
        public List<string> UserId { get; set; }

        [JsonProperty("partyid")]
        public List<int> PartyId { get; set; }

        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }
    }
}
