/*
 * Request body listing the corp tag ids and tag group ids, both as strings, to delete in one call.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 删除企业客户标签参数
    /// </summary>
    public class DelCorpTagModel
    {
        [JsonProperty("tag_id")]
        public List<string> TagId { get; set; }

        [JsonProperty("group_id")]
        public List<string> GroupId { get; set; }
    }
}
