/*
 * Reply listing member tags, each with an int id and a name. These int ids differ in type from the
 * string ids of corp tags in TagResultModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 标签列表结果
    /// </summary>
    public class TagListResultModel : BaseRetModle
    {
        [JsonProperty("taglist")]
        public List<TagListItem> TagList { get; set; }
    }

    /// <summary>
    /// 标签
    /// </summary>
    public class TagListItem
    {
        [JsonProperty("tagid")]
        public int TagId { get; set; }

        [JsonProperty("tagname")]
        public string TagName { get; set; }
    }
}
