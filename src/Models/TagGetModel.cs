/*
 * Reply giving a tag's name, its members as userid and name, and its departments as ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 标签成员结果
    /// </summary>
    public class TagGetModel : BaseRetModle
    {
        [JsonProperty("tagname")]
        public string TagName { get; set; }

        [JsonProperty("userlist")]
        public List<TagUserItem> UserList { get; set; }

        [JsonProperty("partylist")]
        public List<int> PartyList { get; set; }

        /// <summary>
        /// Maps to a single string, unlike InvalidParty, which is a list of ints. Newtonsoft throws
        /// if a reply sends a JSON array under this key.
        /// </summary>
        [JsonProperty("invalidlist")]
        public string InvalidList { get; set; }

        [JsonProperty("invalidparty")]
        public List<int> InvalidParty { get; set; }
    }

    /// <summary>
    /// 标签成员
    /// </summary>
    public class TagUserItem
    {
        [JsonProperty("userid")]
        public string UserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
