/*
 * Builds the signed configuration for the JS-SDK agent config. Each method fills the corp id,
 * agent id, nonce and timestamp, then signs a string made from the ticket, those values and the
 * page URL with SHA-1. The two methods differ only in whether the nonce and timestamp are
 * generated or taken from the caller's model.
 */
using System;
using Jalrano.WXWork.Models;
using Jalrano.WXWork.Utility;
using Jalrano.WXWork.Utility.SHA;
using Jalrano.WXWork.Utility.Time;

namespace Jalrano.WXWork
{
    /// <summary>
    /// JS-SDK help
    /// </summary>
    public class JSSDKHelper
    {
        /// <summary>
        /// 获取工作机界面JS-SDK配置信息
        /// </summary>
        /// <param name="ticket"></param>
        /// <param name="corpId"></param>
        /// <param name="agentId"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static AgentConfigModel GetJsSdkUiPackage(string ticket,string corpId, 
            string agentId, string url)
        {
            // A fresh nonce and timestamp are made on each call, so two calls for the same URL
            // give different signatures.
            var result = new AgentConfigModel
            {
                Corpid = corpId,
                Agentid = agentId,
                NonceStr = RandomCode.CreateCode(16,3),
                TimeStamp = UnixTimeUtil.DtToUnix(DateTime.Now)
            };
            // Keep the field names, their order and the & separators as written, since the
            // checking side rebuilds this same string; the url is inserted without encoding.
            var signSource = $"jsapi_ticket={ticket}&noncestr={result.NonceStr}&timestamp={result.TimeStamp}&url={url}";
            // Lower-casing makes the result independent of the case SHAProvider returns.
            result.Signature = SHAProvider.Sha1(signSource).ToLower();
            return result;
        }

        /// <summary>
        /// 获取url签名结果
        /// </summary>
        /// <param name="ticket"></param>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static AgentConfigModel GetAgentJsSdkUiPackage(string ticket, AgentConfigModel model, string url)
        {
            // Only the four identifying fields are copied, and a null model throws here; any
            // signature on model is replaced by a new one.
            var result = new AgentConfigModel
            {
                Corpid = model.Corpid,
                Agentid = model.Agentid,
                NonceStr = model.NonceStr,
                TimeStamp = model.TimeStamp
            };
            var signSource = $"jsapi_ticket={ticket}&noncestr={result.NonceStr}&timestamp={result.TimeStamp}&url={url}";
            result.Signature = SHAProvider.Sha1(signSource).ToLower();
            return result;
        }

    }
}
