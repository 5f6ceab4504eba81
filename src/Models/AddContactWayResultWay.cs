/*
 * Reply to adding a contact way: errcode and errmsg, plus the new config_id and qr_code.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 配置「联系我」方式结果
    /// </summary>
    public class AddContactWayResultWay : BaseRetModle
    {
        [JsonProperty("config_id")]
        public string ConfigId { get; set; }

        [JsonProperty("qr_code")]
        public string QrCode { get; set; }
    }
}
