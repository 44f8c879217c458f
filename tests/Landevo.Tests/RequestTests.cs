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
    static readonly string StandIn = Url(Server.Start(Prefix()));

    static string Prefix()
    {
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
        LandevoManager.Instance.Config.Token = null;
        return new Request();
    }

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
    static string Serve(Func<JObject, string> answer, List<System.Collections.Specialized.NameValueCollection> seen = null)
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

    static string Echo(JObject body, object data) =>
        new JObject { ["Status"] = body["Status"], ["Msg"] = "", ["Data"] = JToken.FromObject(data) }.ToString();

    [Fact] public void Job01_Connect() => Assert.False(Against(StandIn).IsServerLink());
    [Fact] public void Job02_Login() => Refused("UserLogin", Against(StandIn).Login("key", "tag", "user", "pwd", new Dictionary<string, object> { { "CaptchaId", "1" } }));
    [Fact] public void Job03_Session() => Refused("HeartBeat", Against(StandIn).HeartBeat());
    [Fact] public void Job04_Register() => Refused("NewUserInfo", Against(StandIn).Register("user", "pwd", "key", "super"));
    [Fact] public void Job05_AppFacts() => Refused("GetAppGongGao", Against(StandIn).GetAppGongGao());
    [Fact] public void Job06_Version() => Refused("GetAppVersion", Against(StandIn).GetAppVersion("1.0", true));
    [Fact] public void Job07_Variables() => Refused("GetAppPublicData", Against(StandIn).GetAppPublicData("name"));
    [Fact] public void Job08_UserData() => Refused("GetUserInfo", Against(StandIn).GetUserInfo());
    [Fact] public void Job09_MachineBinding() => Refused("DeleteAppUserKey", Against(StandIn).DeleteAppUserKey("user", "pwd"));
    [Fact] public void Job10_Password() => Refused("SetPassWord", Against(StandIn).SetPassWord("user", "new", "super"));
    [Fact] public void Job11_Captcha() => Refused("GetCaptcha", Against(StandIn).GetCaptcha(1));
    [Fact] public void Job12_RechargeCard() => Refused("UseKa", Against(StandIn).UseKa("user", "ka"));
    [Fact] public void Job13_SpendBalance() => Refused("PayMoneyToKa", Against(StandIn).PayMoneyToKa("3"));
    [Fact] public void Job14_PaymentOrder() => Refused("PayKaUsa", Against(StandIn).PayKaUsa("user", 3, "AliPayPc"));
    [Fact] public void Job15_UserClass() => Refused("GetUserClassList", Against(StandIn).GetUserClassList());
    [Fact] public void Job16_Tag() => Refused("GetTab", Against(StandIn).GetTab());
    [Fact] public void Job17_CloudSettings() => Refused("GetUserConfig", Against(StandIn).GetUserConfig("name"));
    [Fact] public void Job18_MessageOwner() => Assert.False(Against(StandIn).SetNewUserMsg(1, "hello"));
    [Fact] public void Job19_CloudFunction() => Refused("RunJS", Against(StandIn).RunJS("{}", "main", false));
    [Fact] public void Job20_UploadToken() => Refused("GetUploadToken", Against(StandIn).GetCloudStorageUploadToken());

    [Fact]
    public void Success_only_when_Status_matches_and_Data_comes_back_as_text()
    {
        var request = Against(Serve(body => Echo(body, body["Api"].ToString() == "GetCaptchaApiList" ? "[\"a\"]" : new { Name = "x" })));
        Assert.Equal("{\"Name\":\"x\"}", request.SetUserQqEmailPhone("e", "p", "q"));
        Assert.Equal("[\"a\"]", request.GetCaptchaApiList());

        request = Against(Serve(body => new JObject { ["Status"] = (int)body["Status"] + 1, ["Msg"] = "bad" }.ToString()));
        Assert.False(request.IsLogin());
    }

    [Fact]
    public void Token_from_GetToken_goes_out_on_the_next_call()
    {
        var seen = new List<System.Collections.Specialized.NameValueCollection>();
        var request = Against(Serve(body => Echo(body, new { Token = "t-1" }), seen));
        new Request();
        Assert.True(request.GetToken());
        request.HeartBeat();
        Assert.Null(seen[0]["Token"]);
        Assert.Equal("t-1", seen[1]["Token"]);
        Assert.Equal("Mozilla/5.0 (Windows NT 10.0; WOW64)", seen[1]["User-Agent"]);
    }

    [Fact]
    public void Unreachable_server_or_reply_not_json_fails_without_throwing()
    {
        Assert.False(Against(Prefix() + "Api?AppId=10001").HeartBeat().IsSuccess);
        var notJson = Against(Serve(body => "<html>")).HeartBeat();
        Assert.False(notJson.IsSuccess);
        Assert.NotEmpty(notJson.StatusMessage);
    }

    [Fact]
    public void HandleResponse_fills_the_model_or_says_the_data_does_not_fit()
    {
        var request = Against(Serve(body => Echo(body, new { AppGongGao = "hello", AppId = "not a number" })));
        Assert.Equal("hello", Assert.IsType<GongaoModel>(request.GetAppGongGao()).AppGongGao);
        Assert.Equal("响应数据格式错误", request.GetAppInfo());
    }
}
