namespace Landevo
{
    /// <summary>
    /// 全局入口：调用方在创建 Request 前设置 Config
    /// </summary>
    public class LandevoManager
    {
        public static LandevoManager Instance { get; } = new LandevoManager();

        /// <summary>
        /// Read afresh on every request, so a changed ApiUrl or Token applies to the next call
        /// without a new Request.
        /// </summary>
        public LandevoConfig Config { get; set; } = new LandevoConfig();
    }

    public class LandevoConfig
    {
        /// <summary>
        /// 应用的Api地址，例如 http://HOST:PORT/Api?AppId=10001
        /// </summary>
        public string ApiUrl { get; set; }

        /// <summary>
        /// GetToken 取得的令牌，之后每次请求放在 Token 头中
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 登录时上报的应用版本
        /// </summary>
        public string AppVersion { get; set; }
    }
}
