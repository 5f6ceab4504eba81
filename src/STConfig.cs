namespace Jalrano.WXWork
{
    /// <summary>
    /// 全局配置
    /// </summary>
    public class STConfig
    {
        /// <summary>
        /// 接口根地址，以 / 结尾
        /// </summary>
        public static string BaseUrl { get; set; } = "https://qyapi.weixin.qq.com/cgi-bin/";
    }

    /// <summary>
    /// 企业微信应用配置
    /// </summary>
    public class WorkConfig
    {
        public string CorpId { get; set; }

        public string CorpSecret { get; set; }
    }
}
