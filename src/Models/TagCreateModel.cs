/*
 * Reply to creating a tag, carrying the new tag's int id.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 创建标签结果
    /// </summary>
    public class TagCreateModel : BaseRetModle
    {
        [JsonProperty("tagid")]
        public int TagId { get; set; }
    }
}
