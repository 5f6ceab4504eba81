/*
 * Request body for listing group chats, filtered by status and owner. StatusFilter and Limit are
 * plain ints, so they are always serialized, as 0 when unset.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户群列表参数
    /// </summary>
    public class GroupChatListParamsModel
    {
        [JsonProperty("status_filter")]
        public int StatusFilter { get; set; }

        [JsonProperty("owner_filter")]
        public OwnerFilter OwnerFilter { get; set; }

        [JsonProperty("cursor")]
        public string Cursor { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }
    }
}
