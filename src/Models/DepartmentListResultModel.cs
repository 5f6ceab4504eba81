/*
 * Reply listing departments, where each DepartmentItem carries an int id, a name, its parent's id
 * and an order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalrano.WXWork.Models
{
    /// <summary>
    /// 部门列表结果
    /// </summary>
    public class DepartmentListResultModel : BaseRetModle
    {
        [JsonProperty("department")]
        public List<DepartmentItem> Department { get; set; }
    }

    /// <summary>
    /// 部门
    /// </summary>
    public class DepartmentItem
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// ParentId points to another item's Id, so the flat list describes a tree.
        /// </summary>
        [JsonProperty("parentid")]
        public int ParentId { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }
    }
}
