/*
 * Reply to an image upload, carrying only the image's URL beyond errcode.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 上传图片结果
    /// </summary>
    public class MediaImgResultModel : BaseRetModle
    {
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
