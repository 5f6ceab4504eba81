/*
 * Reply to a temporary media upload, carrying its type, its media_id and its creation time as a
 * raw long.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 上传临时素材结果
    /// </summary>
    public class MediaResultModel : BaseRetModle
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("media_id")]
        public string MediaId { get; set; }

        [JsonProperty("created_at")]
        public long CreatedAt { get; set; }
    }
}
