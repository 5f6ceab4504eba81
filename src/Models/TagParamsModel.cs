/*
 * Request body for adding corp tags. It names a group by id or by name, with the group's order,
 * and lists the tags to add, each with a name and an order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 添加企业客户标签参数
    /// </summary>
    public class TagParamsModel
    {
        [JsonProperty("group_id")]
        public string GroupId { get; set; }

        [JsonProperty("group_name")]
        public string GroupName { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }

        /// <summary>
        /// Serialized under the key tag, not tag_list.
        /// </summary>
        [JsonProperty("tag")]
        public List<TagParamsItem> TagList { get; set; }
    }

    /// <summary>
    /// 待添加的标签
    /// </summary>
    public class TagParamsItem
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }
    }
}
