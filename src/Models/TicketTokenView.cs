/*
 * Reply carrying a jsapi ticket and its expires_in value as an int.
 */
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// jsapi_ticket 结果
    /// </summary>
    public class TicketTokenView : BaseRetModle
    {
        [JsonProperty("ticket")]
        public string Ticket { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
