/*
 * Reply listing corp tag groups with their tags, reusing TagGroup from TagResultModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 企业客户标签列表结果
    /// </summary>
    public class TagsResultModel : BaseRetModle
    {
        [JsonProperty("tag_group")]
        public List<TagGroup> TagGroup { get; set; }
    }
}
