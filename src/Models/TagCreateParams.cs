/*
 * Request body for creating or editing a tag. TagId is always serialized, as 0 when unset.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 创建/编辑标签参数
    /// </summary>
    public class TagCreateParams
    {
        [JsonProperty("tagname")]
        public string TagName { get; set; }

        [JsonProperty("tagid")]
        public int TagId { get; set; }
    }
}
