/*
 * Sets the server address (from the first argument when one is given) and app version, then asks
 * for a token, logs in, reads the announcement and sends a heartbeat, printing each result.
 */
using Landevo;
using Landevo.Requests;

LandevoManager.Instance.Config.ApiUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:18888/Api?AppId=10001";
LandevoManager.Instance.Config.AppVersion = "1.0.0";

var request = new Request();
Console.WriteLine("GetToken: " + request.GetToken());
var login = request.Login("machine-key", "tag", "demo-user", "demo-password");
Console.WriteLine($"Login: {login.IsSuccess} {login.StatusMessage}");
Console.WriteLine("GetAppGongGao: " + request.GetAppGongGao());
var heartBeat = request.HeartBeat();
Console.WriteLine($"HeartBeat: {heartBeat.IsSuccess} {heartBeat.StatusMessage}");
