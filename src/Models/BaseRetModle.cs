/*
 * Base of the reply models, mapping errcode and errmsg. The example treats any nonzero ErrCode as
 * a failure.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 返回结果基类
    /// </summary>
    public class BaseRetModle
    {
        [JsonProperty("errcode")]
        public int ErrCode { get; set; }

        [JsonProperty("errmsg")]
        public string ErrMsg { get; set; }
    }
}
