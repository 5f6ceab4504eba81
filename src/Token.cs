/*
 * Gets an access token by sending the corp id and secret to the gettoken endpoint, then turns the
 * relative expiry into an absolute local time.
 */
using System;
using Jalrano.WXWork.Models;
using Newtonsoft.Json;
using RestSharp;

namespace Jalrano.WXWork
{
    /// <summary>
    /// 企业微信 token
    /// </summary>
    public class Token
    {
        /// <summary>
        /// 刷新token
        /// </summary>
        /// <param name="corpid"></param>
        /// <param name="corpsecret"></param>
        /// <returns></returns>
        public static TokenView RefreshToken(string corpid, string corpsecret)
        {
            // Both credentials are checked before any request, so a null or empty value fails with
            // ArgumentException.
            if (string.IsNullOrEmpty(corpid))
            {
                throw new ArgumentException($" corpid is null ");
            }

            if (string.IsNullOrEmpty(corpsecret))
            {
                throw new ArgumentException($" corpsecret is null ");
            }

            // BaseUrl must end with a slash, because gettoken is appended to it directly.
            var client = new RestClient($"{STConfig.BaseUrl}gettoken?corpid={corpid}&corpsecret={corpsecret}");
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            var response = client.Execute(request);
            var result = JsonConvert.DeserializeObject<TokenView>(response.Content);
            // ExpiresIn counts seconds from now: a value of 7200 read at 10:00 gives ExpiresData
            // 12:00.
            result.ExpiresData = DateTime.Now.AddSeconds(result.ExpiresIn);
            return result;
        }
    }
}
