/*
 * Request body adding and removing corp tags, by string id, for one member's external contact.
 * ToJson with ignoreNull true leaves out a null list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 编辑客户企业标签参数
    /// </summary>
    public class MarkTagModel
    {
        [JsonProperty("userid")]
        public string UserId { get; set; }

        [JsonProperty("external_userid")]
        public string ExternalUserId { get; set; }

        [JsonProperty("add_tag")]
        public List<string> AddTag { get; set; }

        [JsonProperty("remove_tag")]
        public List<string> RemoveTag { get; set; }
    }
}
