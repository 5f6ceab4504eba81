using Newtonsoft.Json;

namespace Jalrano.WXWork.Utility.Json
{
    /// <summary>
    /// JSON 序列化扩展
    /// </summary>
    public static class JsonExtensions
    {
        /// <summary>
        /// 对象转 JSON；ignoreNull 为 true 时不输出值为 null 的属性
        /// </summary>
        public static string ToJson(this object obj, bool ignoreNull = false)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = ignoreNull ? NullValueHandling.Ignore : NullValueHandling.Include
            };
            return JsonConvert.SerializeObject(obj, settings);
        }
    }
}
