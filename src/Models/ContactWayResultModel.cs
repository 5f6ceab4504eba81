/*
 * Reply listing contact ways, where each ContactWayItem maps only its config_id; Newtonsoft drops
 * any other keys in an item when deserializing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 「联系我」方式列表结果
    /// </summary>
    public class ContactWayResultModel : BaseRetModle
    {
        [JsonProperty("contact_way")]
        public List<ContactWayItem> ContactWay { get; set; }
    }

    /// <summary>
    /// 「联系我」方式
    /// </summary>
    public class ContactWayItem
    {
        [JsonProperty("config_id")]
        public string ConfigId { get; set; }
    }
}
