/*
 * Request body for adding or updating a contact way, with each property mapped to its snake_case
 * key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 「联系我」方式参数
    /// </summary>
    public class ContactWayParamsModel
    {
        [JsonProperty("config_id")]
        public string ConfigId { get; set; }

        /// <summary>
        /// Type, Scene and Style are plain ints and SkipVerify is a bool, so they are always
        /// serialized, as 0 or false when unset. This holds even for ToJson with ignoreNull true.
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("scene")]
        public int Scene { get; set; }

        [JsonProperty("style")]
        public int Style { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }

        [JsonProperty("skip_verify")]
        public bool SkipVerify { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("user")]
        public List<string> User { get; set; }

        [JsonProperty("party")]
        public List<int> Party { get; set; }
    }
}
