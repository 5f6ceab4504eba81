/*
 * Reply listing external contacts as bare external_userid strings, with no other details per
 * contact.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户列表结果
    /// </summary>
    public class ExternalContactListResultModel : BaseRetModle
    {
        [JsonProperty("external_userid")]
        public List<string> ExternalUserId { get; set; }
    }
}
