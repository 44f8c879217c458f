namespace Landevo.Models
{
    /// <summary>
    /// 一次请求的结果
    /// </summary>
    public class ResponseModel
    {
        /// <summary>
        /// 返回的 Status 与发送的 Status 相同时为 true
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 返回的 Data：JSON 文本；Data 本身是字符串时为该字符串
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// 返回的 Msg，或请求失败的原因
        /// </summary>
        public string StatusMessage { get; set; }
    }
}
