/*
 * Request body for one group chat's details. NeedName is an int flag, always serialized, as 0 when
 * unset.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户群详情参数
    /// </summary>
    public class GroupChatGetParamsModel
    {
        [JsonProperty("chat_id")]
        public string ChatId { get; set; }

        [JsonProperty("need_name")]
        public int NeedName { get; set; }
    }
}
