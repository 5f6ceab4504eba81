/*
 * Request body for adding or removing tag members by int tag id, with userids as strings and
 * departments as ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 增加/删除标签成员参数
    /// </summary>
    public class TagAddtagusersParams
    {
        [JsonProperty("tagid")]
        public int TagId { get; set; }

        [JsonProperty("userlist")]
        public List<string> UserList { get; set; }

        [JsonProperty("partylist")]
        public List<int> PartyList { get; set; }
    }
}
