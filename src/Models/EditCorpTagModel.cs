/*
 * Request body that renames or reorders one corp tag by its string id. Order is a plain int, so it
 * is always serialized, as 0 when unset.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 编辑企业客户标签参数
    /// </summary>
    public class EditCorpTagModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }
    }
}
