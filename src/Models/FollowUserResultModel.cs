/*
 * Reply listing the userids of members set up for customer contact, as plain strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 配置了客户联系功能的成员列表
    /// </summary>
    public class FollowUserResultModel : BaseRetModle
    {
        [JsonProperty("follow_user")]
        public List<string> FollowUser { get; set; }
    }
}
