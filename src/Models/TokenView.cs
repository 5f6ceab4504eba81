/*
 * Reply carrying an access token and expires_in. ExpiresData has no JsonProperty, so a reply
 * without a key of that name leaves it at DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// access_token 结果
    /// </summary>
    public class TokenView : BaseRetModle
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        public DateTime ExpiresData { get; set; }
    }
}
