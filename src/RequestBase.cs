/*
 * Sends one call to the server at the address in the shared config, with the saved token if there
 * is one, and turns the JSON reply into a ResponseModel. Any exception from sending or parsing is
 * caught and returned as a failed result, so callers never see it thrown.
 */
using Landevo.Models;
using Landevo.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Landevo.Requests
{
    public class RequestBase
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 发送一次请求：加上 Time 与随机 Status，返回的 Status 与之相同即成功
        /// </summary>
        protected ResponseModel PostBase(Dictionary<string, object> postData)
        {
            var config = LandevoManager.Instance.Config;
            int status;
            // Random is not thread-safe, so the shared instance is locked; Next(10000, 100000)
            // gives a five-digit number from 10000 to 99999.
            lock (random)
            {
                status = random.Next(10000, 100000);
            }
            // These writes change the caller's own dictionary and overwrite any Time or Status
            // already in it.
            postData["Time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            postData["Status"] = status;
            var headers = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(config.Token))
            {
                headers["Token"] = config.Token;
            }
            try
            {
                var body = HttpUtil.Instance.Post(config.ApiUrl, JsonConvert.SerializeObject(postData, new StringEnumConverter()), headers);
                var reply = JObject.Parse(body);
                var data = reply["Data"];
                // A missing Status reads as null and fails the comparison. A string Data comes
                // back without its quotes, so "abc" gives abc, while an object or array comes back
                // as compact JSON, for example {"Name":"x"}.
                return new ResponseModel
                {
                    IsSuccess = reply.Value<int?>("Status") == status,
                    Data = data == null || data.Type == JTokenType.Null ? null
                        : data.Type == JTokenType.String ? (string)data : data.ToString(Formatting.None),
                    StatusMessage = reply.Value<string>("Msg")
                };
            }
            catch (Exception ex)
            {
                return new ResponseModel { IsSuccess = false, StatusMessage = "请求失败: " + ex.Message };
            }
        }
    }
}
