/*
 * Checks the request client in two ways. Every call against the server in LandevoServer.Program
 * must come back refused with that server's message. Small servers started by the tests themselves
 * then check success, how Data is returned, the Token header and failures. Each test first points
 * the shared config at a server and clears the token.
 */
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Landevo.Models;
using Landevo.Requests;
using Newtonsoft.Json.Linq;
using Xunit;
using Server = LandevoServer.Program;

namespace Landevo.Tests;

// One class, so the tests share LandevoManager.Instance.Config one at a time.
public class RequestTests
{
    /// <summary>
    /// Created once, when the class is first used, and kept listening for every test in the class.
    /// </summary>
    static readonly string StandIn = Url(Server.Start(Prefix()));

    static string Prefix()
    {
        // Port 0 lets the OS pick a free port; its number is read back and the socket released so
        // an HttpListener can bind it.
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    static string Url(HttpListener listener) => listener.Prefixes.First() + "Api?AppId=10001";

    static Request Against(string url)
    {
        LandevoManager.Instance.Config.ApiUrl = url;
        // Clearing the token keeps one test's token out of the Token header of the next test's
        // calls.
        LandevoManager.Instance.Config.Token = null;
        return new Request();
    }

    /// <summary>
    /// A ResponseModel must be unsuccessful and carry the refusal text; any other result, such as
    /// the value from a typed call like GetAppGongGao, must be that text itself.
    /// </summary>
    static void Refused(string api, object result)
    {
        if (result is ResponseModel response)
        {
            Assert.False(response.IsSuccess);
            result = response.StatusMessage;
        }
        Assert.Equal(Server.Refusal(api), result);
    }

    // The test's own server: answers each body with answer(body), and keeps the headers it was sent.
    static string Serve(Func<JObject, string> answer, List<NameValueCollection> seen = null)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(Prefix());
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                seen?.Add(context.Request.Headers);
                var body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                var bytes = Encoding.UTF8.GetBytes(answer(body));
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        });
        return Url(listener);
    }

    /// <summary>
    /// Echoes the sent Status, which PostBase needs in order to count the call as a success.
    /// </summary>
    static string Echo(JObject body, object data) =>
        new JObject { ["Status"] = body["Status"], ["Msg"] = "", ["Data"] = JToken.FromObject(data) }.ToString();

    /// <summary>
    /// IsServerLink returns a bool, so refusal is checked as false rather than by message.
    /// </summary>
    [Fact] public void Connect_is_refused() => Assert.False(Against(StandIn).IsServerLink());
    /// <summary>
    /// Each name given to Refused is the Api value the client is expected to send, which the server
    /// repeats in its Msg.
    /// </summary>
    [Fact] public void Login_is_refused() => Refused("UserLogin", Against(StandIn).Login("key", "tag", "user", "pwd", new Dictionary<string, object> { { "CaptchaId", "1" } }));
    [Fact] public void Session_is_refused() => Refused("HeartBeat", Against(StandIn).HeartBeat());
    [Fact] public void Register_is_refused() => Refused("NewUserInfo", Against(StandIn).Register("user", "pwd", "key", "super"));
    [Fact] public void AppFacts_is_refused() => Refused("GetAppGongGao", Against(StandIn).GetAppGongGao());
    [Fact] public void Version_is_refused() => Refused("GetAppVersion", Against(StandIn).GetAppVersion("1.0", true));
    [Fact] public void Variables_is_refused() => Refused("GetAppPublicData", Against(StandIn).GetAppPublicData("name"));
    [Fact] public void UserData_is_refused() => Refused("GetUserInfo", Against(StandIn).GetUserInfo());
    [Fact] public void MachineBinding_is_refused() => Refused("DeleteAppUserKey", Against(StandIn).DeleteAppUserKey("user", "pwd"));
    [Fact] public void Password_is_refused() => Refused("SetPassWord", Against(StandIn).SetPassWord("user", "new", "super"));
    [Fact] public void Captcha_is_refused() => Refused("GetCaptcha", Against(StandIn).GetCaptcha(1));
    [Fact] public void RechargeCard_is_refused() => Refused("UseKa", Against(StandIn).UseKa("user", "ka"));
    [Fact] public void SpendBalance_is_refused() => Refused("PayMoneyToKa", Against(StandIn).PayMoneyToKa("3"));
    [Fact] public void PaymentOrder_is_refused() => Refused("PayKaUsa", Against(StandIn).PayKaUsa("user", 3, "AliPayPc"));
    [Fact] public void UserClass_is_refused() => Refused("GetUserClassList", Against(StandIn).GetUserClassList());
    [Fact] public void Tag_is_refused() => Refused("GetTab", Against(StandIn).GetTab());
    [Fact] public void CloudSettings_is_refused() => Refused("GetUserConfig", Against(StandIn).GetUserConfig("name"));
    [Fact] public void MessageOwner_is_refused() => Assert.False(Against(StandIn).SetNewUserMsg(1, "hello"));
    [Fact] public void CloudFunction_is_refused() => Refused("RunJS", Against(StandIn).RunJS("{}", "main", false));
    [Fact] public void UploadToken_is_refused() => Refused("GetUploadToken", Against(StandIn).GetCloudStorageUploadToken());

    [Fact]
    public void Success_only_when_Status_matches_and_Data_comes_back_as_text()
    {
        // GetCaptchaApiList gets a JSON string as Data and every other call gets an object, so
        // both ways of returning Data are checked.
        var request = Against(Serve(body => Echo(body, body["Api"].ToString() == "GetCaptchaApiList" ? "[\"a\"]" : new { Name = "x" })));
        Assert.Equal("{\"Name\":\"x\"}", request.SetUserQqEmailPhone("e", "p", "q"));
        Assert.Equal("[\"a\"]", request.GetCaptchaApiList());

        // Status one higher than the one sent: a reply that does not echo the number must fail.
        request = Against(Serve(body => new JObject { ["Status"] = (int)body["Status"] + 1, ["Msg"] = "bad" }.ToString()));
        Assert.False(request.IsLogin());
    }

    [Fact]
    public void Token_from_GetToken_goes_out_on_the_next_call()
    {
        var seen = new List<NameValueCollection>();
        var request = Against(Serve(body => Echo(body, new { Token = "t-1" }), seen));
        new Request();
        Assert.True(request.GetToken());
        request.HeartBeat();
        // GetToken goes out with no Token header because Against cleared it; the HeartBeat after
        // it carries the token from the reply.
        Assert.Null(seen[0]["Token"]);
        Assert.Equal("t-1", seen[1]["Token"]);
        // PostBase adds only the Token header, so this User-Agent must come from HttpUtil's
        // default headers.
        Assert.Equal("Mozilla/5.0 (Windows NT 10.0; WOW64)", seen[1]["User-Agent"]);
    }

    [Fact]
    public void Unreachable_server_or_reply_not_json_fails_without_throwing()
    {
        // Nothing listens on a fresh port, so sending throws and PostBase turns that into a failed
        // result.
        Assert.False(Against(Prefix() + "Api?AppId=10001").HeartBeat().IsSuccess);
        var notJson = Against(Serve(body => "<html>")).HeartBeat();
        Assert.False(notJson.IsSuccess);
        Assert.NotEmpty(notJson.StatusMessage);
    }

    [Fact]
    public void HandleResponse_fills_the_model_or_says_the_data_does_not_fit()
    {
        // The same reply fills GongaoModel, which has no AppId, but not AppInfoModel, whose int
        // AppId cannot take text.
        var request = Against(Serve(body => Echo(body, new { AppGongGao = "hello", AppId = "not a number" })));
        Assert.Equal("hello", Assert.IsType<GongaoModel>(request.GetAppGongGao()).AppGongGao);
        Assert.Equal("响应数据格式错误", request.GetAppInfo());
    }
}
