/*
 * Reply to adding corp tags, holding one TagGroup. TagsResultModel reuses TagGroup and CorpTagItem
 * for the full tag list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 添加企业客户标签结果
    /// </summary>
    public class TagResultModel : BaseRetModle
    {
        [JsonProperty("tag_group")]
        public TagGroup TagGroup { get; set; }
    }

    /// <summary>
    /// 企业客户标签组
    /// </summary>
    public class TagGroup
    {
        /// <summary>
        /// Group and tag ids are strings, and create times are raw longs.
        /// </summary>
        [JsonProperty("group_id")]
        public string GroupId { get; set; }

        [JsonProperty("group_name")]
        public string GroupName { get; set; }

        [JsonProperty("create_time")]
        public long CreateTime { get; set; }

        /// <summary>
        /// Order is an int at both the group and the tag level; the model never sorts by it.
        /// </summary>
        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("tag")]
        public List<CorpTagItem> Tag { get; set; }
    }

    /// <summary>
    /// 企业客户标签
    /// </summary>
    public class CorpTagItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("create_time")]
        public long CreateTime { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }
    }
}
