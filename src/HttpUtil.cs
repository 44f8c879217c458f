/*
 * Sends JSON POSTs through one HttpClient owned by a single shared instance, so headers set with
 * SetDefaultHeaders go out on every later request, while headers passed to Post go on that request
 * only. Post blocks on the async calls and returns the response body as text.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace Landevo.Utils
{
    /// <summary>
    /// 共用的 HTTP 客户端
    /// </summary>
    public class HttpUtil
    {
        public static HttpUtil Instance { get; } = new HttpUtil();

        private readonly HttpClient client = new HttpClient();

        /// <summary>
        /// 设置每个请求都带的请求头（重复设置时覆盖，不叠加）
        /// </summary>
        public void SetDefaultHeaders(Dictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                // Without this Remove, TryAddWithoutValidation would add a second value under the
                // same name instead of replacing the first.
                client.DefaultRequestHeaders.Remove(header.Key);
                client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        /// <summary>
        /// POST 一段 JSON，返回响应正文
        /// </summary>
        public string Post(string url, string json, Dictionary<string, string> headers)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                foreach (var header in headers)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (var response = client.SendAsync(request).GetAwaiter().GetResult())
                {
                    // A non-2xx status throws HttpRequestException here, so the caller gets an
                    // exception rather than the error body.
                    response.EnsureSuccessStatusCode();
                    return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
        }
    }
}
