/*
 * Reply with one external contact's details and the members who added that contact. Each
 * FollowUserItem carries that member's remark, description, add time, state and tags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 客户详情结果
    /// </summary>
    public class ExternalContactResultModel : BaseRetModle
    {
        [JsonProperty("external_contact")]
        public ExternalContactItem ExternalContact { get; set; }

        /// <summary>
        /// Holds one entry per member following the contact, so one contact can carry several
        /// remarks and tag sets.
        /// </summary>
        [JsonProperty("follow_user")]
        public List<FollowUserItem> FollowUser { get; set; }
    }

    /// <summary>
    /// 客户
    /// </summary>
    public class ExternalContactItem
    {
        [JsonProperty("external_userid")]
        public string ExternalUserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Type and Gender are kept as bare ints; the model gives their values no names.
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("gender")]
        public int Gender { get; set; }

        [JsonProperty("corp_name")]
        public string CorpName { get; set; }
    }

    /// <summary>
    /// 添加了此客户的成员
    /// </summary>
    public class FollowUserItem
    {
        [JsonProperty("userid")]
        public string UserId { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Held as a raw long number and not converted to a DateTime.
        /// </summary>
        [JsonProperty("createtime")]
        public long CreateTime { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("tags")]
        public List<FollowUserTag> Tags { get; set; }
    }

    /// <summary>
    /// 成员对此客户打的标签
    /// </summary>
    public class FollowUserTag
    {
        [JsonProperty("group_name")]
        public string GroupName { get; set; }

        [JsonProperty("tag_name")]
        public string TagName { get; set; }

        /// <summary>
        /// TagId is a string here, unlike the int tagid of the member tags in TagListResultModel.
        /// </summary>
        [JsonProperty("tag_id")]
        public string TagId { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }
    }
}
