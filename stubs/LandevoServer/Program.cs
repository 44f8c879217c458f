// Stand-in for the verification server (a licence, account and billing service that can't be had here).
// It always refuses: every POST gets the server's reply form with a Status below 10000, never the one sent,
// and a Msg that names the refused Api. It grants no token, login, card, payment or data, whatever it is sent.
using System.Net;
using System.Text;
using System.Text.Json;

namespace LandevoServer;

public static class Program
{
    public static void Main(string[] args)
    {
        var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18888/";
        Start(prefix);
        Console.WriteLine("Landevo server stand-in (always refuses) listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public static string Refusal(string api) => $"替身服务器拒绝了 {api}: 不提供任何服务";

    public static HttpListener Start(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                string api = "(body is not a JSON object)";
                long sent = 0;
                try
                {
                    var body = JsonDocument.Parse(new StreamReader(context.Request.InputStream).ReadToEnd()).RootElement;
                    api = body.TryGetProperty("Api", out var a) ? a.ToString() : "(no Api)";
                    sent = body.TryGetProperty("Status", out var s) && s.TryGetInt64(out var n) ? n : 0;
                }
                catch (Exception ex) when (ex is JsonException or InvalidOperationException) { }
                var reply = JsonSerializer.Serialize(new
                {
                    Time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    Status = sent == 201 ? 202 : 201,
                    Msg = Refusal(api)
                });
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        });
        return listener;
    }
}
