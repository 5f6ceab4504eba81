/*
 * Holds JS-SDK agent config values, all as strings. Without JsonProperty attributes, Newtonsoft
 * uses the property names as keys.
 */
namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// JS-SDK 配置
    /// </summary>
    public class AgentConfigModel
    {
        public string Corpid { get; set; }

        public string Agentid { get; set; }

        public string NonceStr { get; set; }

        public string TimeStamp { get; set; }

        public string Signature { get; set; }
    }
}
