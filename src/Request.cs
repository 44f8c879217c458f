/*
 * Wraps each server operation in a method that builds a dictionary of named fields, with an "Api"
 * entry that selects the operation, and sends it through the inherited PostBase. Each
 * ResponseModel that comes back is returned in one of four shapes: the ResponseModel itself, a
 * bool that is true only for a non-null successful result, the raw Data text or null, or, through
 * HandleResponse, a deserialized model object with a string in its place on failure. Creating an
 * instance sets default headers on the shared HttpUtil singleton. GetToken writes the received
 * token into the shared LandevoManager config, and Login reads the app version from that same
 * config.
 */
using Landevo.Models;
using Landevo.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Landevo.Requests
{
    /// <summary>
    /// No method keeps instance state; the shared state sits in HttpUtil.Instance and
    /// LandevoManager.Instance.Config. To add an operation, build a dictionary with an "Api" entry
    /// and pick one of the return shapes used below. Callers of the object-returning methods must
    /// test the runtime type of the result, because one method can return either a model or a
    /// string.
    /// </summary>
    public class Request : RequestBase
    {
        /// <summary>
        /// Headers are set during construction, so they are in place before any request method on
        /// this instance runs. Because the target is a singleton, every new Request sets them again
        /// on the same shared object.
        /// </summary>
        public Request()
        {
            InitializeHttpHeaders();
        }

        /// <summary>
        /// Kept separate from the constructor so all default header values sit in one dictionary
        /// literal.
        /// </summary>
        private void InitializeHttpHeaders()
        {
            HttpUtil.Instance.SetDefaultHeaders(new Dictionary<string, string>
            {
                { "Accept", "application/json, text/plain, */*" },
                { "Accept-Language", "zh-CN,zh;q=0.9" },
                { "Cache-Control", "no-cache" },
                { "Pragma", "no-cache" },
                { "User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64)" }
            });
        }

        /// <summary>
        /// 获取令牌
        /// </summary>
        public bool GetToken()
        {
            // The token request carries only the Api entry. The same duplicate-key rule applies to
            // every dictionary in this class.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetToken }
        };
            // The ResponseModel is used directly here with no null check, unlike the
            // bool-returning methods further down.
            var result = PostBase(postData);
            // A successful response whose Data is null takes the failure branch, logs the status
            // message and returns false.
            if (result.IsSuccess && result.Data != null)
            {
                // A JsonException is not caught here, unlike in HandleResponse, so a malformed
                // body propagates to the caller instead of returning false.
                var tokenResponse = JsonConvert.DeserializeObject<TokenModel>(result.Data);
                // The token goes into the shared config, so it outlives this Request instance and
                // any other code that reads LandevoManager.Instance.Config sees the new value.
                LandevoManager.Instance.Config.Token = tokenResponse.Token;
                return true;
            }
            // The status message only reaches the console; the caller gets just false and has no
            // access to the reason.
            Console.WriteLine("获取Token失败: " + result.StatusMessage);
            return false;
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public ResponseModel Login(string bindingKey, string securityTag, string username, string password = "", Dictionary<string, object> captcha = null)
        {
            // 按照Api文档要求，添加请求参数
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.UserLogin },
            {"UserOrKa", username },
            {"PassWord", password },
            {"Key", bindingKey },
            {"Tab", securityTag },  // 安全标签参数
            {"AppVer", LandevoManager.Instance.Config.AppVersion },
            {"Captcha", captcha }  // 验证码对象
        };
            // The optional password, default empty, and the captcha, default null, are still added
            // as entries, so the request always has all seven fields. AppVer is whatever the
            // shared config holds at call time. The ResponseModel is returned as is, so the caller
            // reads IsSuccess, StatusMessage and Data itself.
            return PostBase(postData);
        }

        /// <summary>
        /// 用户注册
        /// </summary>
        public ResponseModel Register(string username, string pwd, string key, string superPassWord, string qq = "", string email = "", string phone = "")
        {
            // 按照Api文档要求，添加请求参数
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.NewUserInfo },
            {"User", username },
            {"PassWord", pwd },
            {"Key", key },
            {"SuperPassWord", superPassWord },
            {"Qq", qq },
            {"Email", email },
            {"Phone", phone }
        };
            // The optional Qq, Email and Phone values default to empty strings and are sent even
            // when not supplied. The ResponseModel is returned unchanged for the caller to
            // inspect.
            return PostBase(postData);
        }

        /// <summary>
        /// Returns a UserIpModel on success, or a string from HandleResponse on failure or
        /// unreadable data.
        /// </summary>
        public object GetUserIP()
        {
            var postData = new Dictionary<string, object>
            {
                {"Api", Api.GetUserIP }
            };
            var result = PostBase(postData);
            return HandleResponse<UserIpModel>(result);
        }

        /// <summary>
        /// 获取应用信息
        /// </summary>
        public object GetAppInfo()
        {
            // Follows the HandleResponse shape: an AppInfoModel on success, otherwise a string.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppInfo }
        };
            var result = PostBase(postData);
            return HandleResponse<AppInfoModel>(result);
        }

        /// <summary>
        /// 用户积分操作
        /// </summary>
        public object UserReduceMoney(float money, string log, int agentId, float agentMoney, string agentMoneyLog)
        {
            // Money and AgentMoney are floats, so decimal amounts are held at float precision; for
            // example 0.1f is not exactly 0.1. AgentId and AgentMoneyLog are sent even when the
            // caller has no agent to report.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.UserReduceMoney },
            {"Money", money },
            {"Log", log },
            {"AgentId", agentId },
            {"AgentMoney", agentMoney },
            {"AgentMoneyLog", agentMoneyLog }
        };
            var result = PostBase(postData);
            return HandleResponse<UserReduceMoneyModel>(result);
        }

        /// <summary>
        /// 是否连接服务器
        /// </summary>
        public bool IsServerLink()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.IsServerLink }
        };
            var result = PostBase(postData);
            // A null result and an unsuccessful one both give false, so the caller cannot tell
            // them apart from this return value.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool IsLogin()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.IsLogin }
        };
            var result = PostBase(postData);
            // Same reduction as IsServerLink: false covers both a null result and a server-side
            // failure.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// Parsed into VipDataModel through HandleResponse, so a string return means failure.
        /// </summary>
        public object GetVipData()
        {
            var postData = new Dictionary<string, object>
            {
                {"Api", Api.GetVipData }
            };
            var result = PostBase(postData);
            return HandleResponse<VipDataModel>(result);
        }

        /// <summary>
        /// 获取公告
        /// </summary>
        public object GetAppGongGao()
        {
            // Parsed into GongaoModel; the model name is used as it stands.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppGongGao }
        };
            var result = PostBase(postData);
            return HandleResponse<GongaoModel>(result);
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        public object GetAppPublicData(string name)
        {
            // Uses the app-scoped Api.GetAppPublicData and AppPublicDataModel. GetPublicData has
            // the same shape but a different Api value and model.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppPublicData },
            {"Name", name }
        };
            var result = PostBase(postData);
            return HandleResponse<AppPublicDataModel>(result);
        }

        /// <summary>
        /// 获取公共参数
        /// </summary>
        public object GetPublicData(string name)
        {
            // Same field set as GetAppPublicData, but it targets Api.GetPublicData and parses into
            // PublicDataModel.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetPublicData },
            {"Name", name }
        };
            var result = PostBase(postData);
            return HandleResponse<PublicDataModel>(result);
        }

        /// <summary>
        /// 设置公共参数
        /// </summary>
        public bool SetPublicData(string name, string value)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetPublicData },
            {"Name", name },
            {"Value", value }
        };
            var result = PostBase(postData);
            // Only success is reported; any Data the server returns for the write is dropped.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 获取应用版本
        /// </summary>
        public object GetAppVersion(string version, bool isVersion)
        {
            // Version and the isVersion flag are sent together in one request; the reply is parsed
            // into AppVersionModel.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppVersion },
            {"Version", version },
            {"IsVersion", isVersion }
        };
            var result = PostBase(postData);
            return HandleResponse<AppVersionModel>(result);
        }

        /// <summary>
        /// 获取应用更新数据
        /// </summary>
        public object GetAppUpDataJson()
        {
            // Uses the same Api value as GetAppUpdateData, but this method parses the reply into
            // AppUpDataJsonModel, while GetAppUpdateData returns the raw text.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUpDataJson }
        };
            var result = PostBase(postData);
            return HandleResponse<AppUpDataJsonModel>(result);
        }

        /// <summary>
        /// 获取应用首页Url
        /// </summary>
        public object GetAppHomeUrl()
        {
            // Parsed into AppHomeUrlModel, so the caller must check whether it got that type or a
            // string.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppHomeUrl }
        };
            var result = PostBase(postData);
            return HandleResponse<AppHomeUrlModel>(result);
        }


        /// <summary>
        /// 设置云端Key
        /// </summary>
        public object SetAppUserKey(string newKey, string user, string password)
        {
            // The reply is parsed into AppUserKeyModel, the same model GetAppUserKey uses, so one
            // result handler can serve both calls.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetAppUserKey },
            {"NewKey", newKey },
            {"User", user },
            {"PassWord", password }
        };
            var result = PostBase(postData);
            return HandleResponse<AppUserKeyModel>(result);
        }

        /// <summary>
        /// 删除云端Key
        /// </summary>
        public ResponseModel DeleteAppUserKey(string user, string password)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.DeleteAppUserKey },
            {"User", user },
            {"PassWord", password }
        };
            // Returns the ResponseModel unchanged, unlike SetAppUserKey, so the caller decides how
            // to read success and Data.
            return PostBase(postData);
        }

        /// <summary>
        /// 设置新用户消息 
        /// </summary>
        public bool SetNewUserMsg(int msgType, string msg)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetNewUserMsg },
            {"MsgType", msgType },
            {"Msg", msg }
        };
            var result = PostBase(postData);
            // Only the success flag is kept; msgType is passed as an int with no range check here.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public object GetCaptcha(int captchaType)
        {
            // captchaType goes to the server unchecked; the reply is parsed into CaptchaModel.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetCaptcha },
            {"CaptchaType", captchaType }
        };
            var result = PostBase(postData);
            return HandleResponse<CaptchaModel>(result);
        }

        /// <summary>
        /// 获取短信验证码
        /// </summary>
        public object GetSMSCaptcha(string phone, string user)
        {
            // Both phone and user are sent; the reply is parsed into SMSCaptchaModel.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetSMSCaptcha },
            {"Phone", phone },
            {"User", user }
        };
            var result = PostBase(postData);
            return HandleResponse<SMSCaptchaModel>(result);
        }

        /// <summary>
        /// 获取云端Key
        /// </summary>
        public object GetAppUserKey()
        {
            // Takes no arguments, so the server must resolve the key from the session state that
            // PostBase sends.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUserKey }
        };
            var result = PostBase(postData);
            return HandleResponse<AppUserKeyModel>(result);
        }

        /// <summary>
        /// 判断云端账号是否存在
        /// </summary>
        public object GetIsUser(string user)
        {
            // Parsed into IsUserModel, so a string return means failure rather than an answer
            // about the account.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetIsUser },
            {"User", user }
        };
            var result = PostBase(postData);
            return HandleResponse<IsUserModel>(result);
        }

        /// <summary>
        /// 获取应用用户信息
        /// </summary>
        public object GetAppUserInfo()
        {
            // Uses Api.GetAppUserInfo and AppUserInfoModel; GetUserInfo below uses separate Api
            // and model values.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUserInfo }
        };
            var result = PostBase(postData);
            return HandleResponse<AppUserInfoModel>(result);
        }

        /// <summary>
        /// Parsed into UserInfoModel through HandleResponse.
        /// </summary>
        public object GetUserInfo()
        {
            var postData = new Dictionary<string, object>
            {
                {"Api", Api.GetUserInfo }
            };
            var result = PostBase(postData);
            return HandleResponse<UserInfoModel>(result);
        }

        /// <summary>
        /// 设置用户QQ邮箱电话
        /// </summary>
        public object SetUserQqEmailPhone(string email, string phone, string qq)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetUserQqEmailPhone },
            {"Email", email },
            {"Phone", phone },
            {"Qq", qq }
        };
            var result = PostBase(postData);
            // On success the Data text is returned unparsed; a failed or null result gives null.
            // The parameter order (email, phone, qq) differs from the Qq field name order in
            // Register, but values are matched by key.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 获取系统时间
        /// </summary>
        public object GetSystemTime()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetSystemTime }
        };
            var result = PostBase(postData);
            // Parsed into SystemTimeModel; the shape of the time value depends on that model.
            return HandleResponse<SystemTimeModel>(result);
        }

        /// <summary>
        /// 获取应用用户备注
        /// </summary>
        public object GetAppUserNote()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUserNote }
        };
            var result = PostBase(postData);
            // Parsed into AppUserNoteModel through HandleResponse.
            return HandleResponse<AppUserNoteModel>(result);
        }

        /// <summary>
        /// 获取应用用户会员时间
        /// </summary>
        public object GetAppUserVipTime()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUserVipTime }
        };
            var result = PostBase(postData);
            // Parsed into AppUserVipTimeModel through HandleResponse.
            return HandleResponse<AppUserVipTimeModel>(result);
        }

        /// <summary>
        /// 退出当前用户
        /// </summary>
        public bool LogOut()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.LogOut }
        };
            var result = PostBase(postData);
            // True only for a non-null successful result; this method clears nothing locally,
            // including the token in the shared config.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 远程退出指定用户登录
        /// </summary>
        public bool RemoteLogOut(string user, string password = "")
        {
            // password defaults to empty and is still sent as the PassWord field.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.RemoteLogOut },
            {"User", user },
            {"PassWord", password }
        };
            var result = PostBase(postData);
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 心跳
        /// </summary>
        public ResponseModel HeartBeat()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.HeartBeat }
        };
            // The raw ResponseModel is returned so the caller can read the status of each beat;
            // nothing here repeats the call.
            return PostBase(postData);
        }

        /// <summary>
        /// 旧密码设置新密码
        /// </summary>
        public object OldPassWordSetPassWord(string user, string newPassWord, string oldPassWord)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.OldPassWordSetPassWord },
            {"User", user },
            {"NewPassWord", newPassWord },
            {"OldPassWord", oldPassWord }
        };
            var result = PostBase(postData);
            // On success the Data text is returned unparsed; otherwise null.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 卡密设置新密码
        /// </summary>
        public ResponseModel SetPassWord(string user, string newPassWord, string superPassWord)
        {
            // Type is fixed at 1 in this method, so callers cannot choose another value.
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetPassWord },
            {"User", user },
            {"Type", 1 },
            {"NewPassWord", newPassWord },
            {"SuperPassWord", superPassWord }
        };
            return PostBase(postData);
        }

        /// <summary>
        /// 短信设置新密码
        /// </summary>
        public object SmsCodeSetPassWord(string user, string newPassWord, string phoneCaptchaId, string phoneCaptchaValue)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SmsCodeSetPassWord },
            {"User", user },
            {"NewPassWord", newPassWord },
            {"PhoneCaptchaId", phoneCaptchaId },
            {"PhoneCaptchaValue", phoneCaptchaValue }
        };
            var result = PostBase(postData);
            // The captcha id and value are sent as given; on success the Data text is returned,
            // otherwise null.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 获取用户余额
        /// </summary>
        public object GetUserRmb()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetUserRmb }
        };
            var result = PostBase(postData);
            // Parsed into UserRmbModel through HandleResponse.
            return HandleResponse<UserRmbModel>(result);
        }

        /// <summary>
        /// 获取应用用户会员点数
        /// </summary>
        public object GetAppUserVipNumber()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAppUserVipNumber }
        };
            var result = PostBase(postData);
            // Parsed into AppUserVipNumberModel through HandleResponse.
            return HandleResponse<AppUserVipNumberModel>(result);
        }

        /// <summary>
        /// 获取验证码接口列表
        /// </summary>
        public object GetCaptchaApiList()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetCaptchaApiList }
        };
            var result = PostBase(postData);
            // The list comes back as unparsed Data text, or null on failure, not as a typed list.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 使用卡密
        /// </summary>
        public ResponseModel UseKa(string user, string ka, string inviteUser = "")
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.UseKa },
            {"User", user },
            {"Ka", ka },
            {"InviteUser", inviteUser }
        };
            // inviteUser defaults to empty and is still sent. The ResponseModel is returned for
            // the caller to inspect.
            return PostBase(postData);
        }

        /// <summary>
        /// 获取安全标签
        /// </summary>
        public object GetTab()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetTab }
        };
            var result = PostBase(postData);
            // Parsed into TabModel; Login sends its own securityTag argument under the same Tab
            // key.
            return HandleResponse<TabModel>(result);
        }

        /// <summary>
        /// 设置安全标签
        /// </summary>
        public object SetTab(string tab)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetTab },
            {"Tab", tab }
        };
            var result = PostBase(postData);
            // On success the Data text is returned unparsed; otherwise null.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 用积分购买会员点数
        /// </summary>
        public object PayMoneyToVipNumber(float money)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayMoneyToVipNumber },
            {"Money", money }
        };
            // money is a float, with the precision limits noted for UserReduceMoney; the reply is
            // parsed into PayMoneyToVipNumberModel.
            var result = PostBase(postData);
            return HandleResponse<PayMoneyToVipNumberModel>(result);
        }

        /// <summary>
        /// 积分购买卡类列表
        /// </summary>
        public object GetPayKaList()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetPayKaList }
        };
            var result = PostBase(postData);
            // T is List<PayKaListModel>, so Data must hold a JSON array; a JSON object makes
            // Newtonsoft throw a JsonException, which HandleResponse turns into its format-error
            // string.
            return HandleResponse<List<PayKaListModel>>(result);
        }

        /// <summary>
        /// 用积分购买卡密
        /// </summary>
        public object PayMoneyToKa(string kaClassId)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayMoneyToKa },
            {"KaClassId", kaClassId }
        };
            var result = PostBase(postData);
            // kaClassId is a string here but an int in PayKaUsa and PayGetKa; each method sends
            // the type it is given.
            return HandleResponse<PayMoneyToKaModel>(result);
        }

        /// <summary>
        /// 已购买的卡密列表
        /// </summary>
        public object GetPurchasedKaList(int number)
        {
            var postData = new Dictionary<string, object>
            {
                {"Api", Api.GetPurchasedKaList },
                {"Number", number }
            };
            // number goes to the server unchecked. The reply must be a JSON array so it can parse
            // into List<PurchasedKaListModel>.
            var result = PostBase(postData);
            return HandleResponse<List<PurchasedKaListModel>>(result);
        }

        /// <summary>
        /// 获取用户套餐
        /// </summary>
        public object GetUserClassList()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetUserClassList }
        };
            var result = PostBase(postData);
            // Parsed into List<UserClassListModel>, so Data must be a JSON array.
            return HandleResponse<List<UserClassListModel>>(result);
        }

        /// <summary>
        /// 设置用户套餐
        /// </summary>
        public object SetUserClass(int mark)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetUserClass },
            {"Mark", mark }
        };
            var result = PostBase(postData);
            // The reply model is UserTypeModel, not a class-list model.
            return HandleResponse<UserTypeModel>(result);
        }

        /// <summary>
        /// 使用卡密结算（成为VIP）
        /// </summary>
        public object PayKaUsa(string user, int kaClassId, string payType)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayKaUsa },
            {"User", user },
            {"KaClassId", kaClassId },
            {"PayType", payType }
        };
            var result = PostBase(postData);
            // PayKaUsa, PayGetKa, PayUserMoney and PayUserVipNumber all parse their replies into
            // PayKaUsaModel, so one caller-side handler can serve all four.
            return HandleResponse<PayKaUsaModel>(result);
        }

        /// <summary>
        /// 用户卡类结算（获得卡密）
        /// </summary>
        public object PayGetKa(int kaClassId, string payType)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayGetKa },
            {"KaClassId", kaClassId },
            {"PayType", payType }
        };
            var result = PostBase(postData);
            // The same as PayKaUsa but with no User field, so the user must come from the session.
            return HandleResponse<PayKaUsaModel>(result);
        }

        /// <summary>
        /// 充值RMB余额
        /// </summary>
        public object PayUserMoney(string user, float money, string payType)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayUserMoney },
            {"User", user },
            {"Money", money },
            {"PayType", payType }
        };
            var result = PostBase(postData);
            // money is a float, so a value such as 0.1 is held only approximately before it is
            // sent.
            return HandleResponse<PayKaUsaModel>(result);
        }

        /// <summary>
        /// 充值RMB查询订单状态
        /// </summary>
        public object GetPayStatus()
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetPayStatus }
        };
            var result = PostBase(postData);
            // No order id is sent, unlike GetPayOrderStatus, so the server must pick the order
            // from session state.
            return HandleResponse<PayStatusModel>(result);
        }

        /// <summary>
        /// 用RMB购买会员点数
        /// </summary>
        public object PayUserVipNumber(string user, float money, string payType)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.PayUserVipNumber },
            {"User", user },
            {"Money", money },
            {"PayType", payType }
        };
            var result = PostBase(postData);
            return HandleResponse<PayKaUsaModel>(result);
        }

        /// <summary>
        /// RMB结算工具用户的订单状态
        /// </summary>
        public object GetPayOrderStatus(string orderId)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetPayOrderStatus },
            {"OrderId", orderId }
        };
            var result = PostBase(postData);
            // Looks up one order by the orderId given; the reply is parsed into
            // PayOrderStatusModel.
            return HandleResponse<PayOrderStatusModel>(result);
        }

        /// <summary>
        /// 设置用户云端配置
        /// </summary>
        public object SetUserConfig(string name, string value)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetUserConfig },
            {"Name", name },
            {"Value", value }
        };
            var result = PostBase(postData);
            // The write returns the Data text on success and null otherwise; GetUserConfig reads
            // the value back as a UserConfigModel.
            return result != null && result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// 获取用户云端配置
        /// </summary>
        public object GetUserConfig(string name)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetUserConfig },
            {"Name", name }
        };
            var result = PostBase(postData);
            // Parsed into UserConfigModel through HandleResponse.
            return HandleResponse<UserConfigModel>(result);
        }

        /// <summary>
        /// 设置业务员UID
        /// </summary>
        public bool SetAgentUid(int agentUid, string promotionCode = "")
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.SetAgentUid },
            {"AgentUid", agentUid },
            {"PromotionCode", promotionCode }
        };
            var result = PostBase(postData);
            // promotionCode defaults to empty and is still sent; only the success flag is
            // returned.
            return result != null && result.IsSuccess;
        }

        /// <summary>
        /// 获取业务员配置
        /// </summary>
        public object GetAgentConfig(string name)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetAgentConfig },
            {"Name", name }
        };
            var result = PostBase(postData);
            // Parsed into AgentConfigModel through HandleResponse.
            return HandleResponse<AgentConfigModel>(result);
        }

        /// <summary>
        /// 获取卡密信息
        /// </summary>
        public object GetKaInfo(string ka)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetKaInfo },
            {"Ka", ka }
        };
            var result = PostBase(postData);
            // Parsed into KaInfoModel through HandleResponse.
            return HandleResponse<KaInfoModel>(result);
        }

        /// <summary>
        /// 获取注册赠送卡密信息
        /// </summary>
        public object GetRegisterGiveKa(string key)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetRegisterGiveKa },
            {"Key", key }
        };
            var result = PostBase(postData);
            // Parsed into RegisterGiveKaModel through HandleResponse.
            return HandleResponse<RegisterGiveKaModel>(result);
        }

        /// <summary>
        /// 云端运行JS
        /// </summary>
        public object RunJS(string parameter, string jsName, bool isGlobal)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.RunJS },
            {"Parameter", parameter },
            {"JsName", jsName },
            {"IsGlobal", isGlobal }
        };
            var result = PostBase(postData);
            // isGlobal is sent as a bool alongside the script name and parameter; the reply is
            // parsed into RunJSModel.
            return HandleResponse<RunJSModel>(result);
        }

        /// <summary>
        /// 获取云存储上传Token
        /// </summary>
        public object GetCloudStorageUploadToken(string path = "")
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetCloudStorageUploadToken },
            {"Path", path }
        };
            var result = PostBase(postData);
            // path defaults to empty and is still sent as the Path field.
            return HandleResponse<CloudStorageUploadTokenModel>(result);
        }

        /// <summary>
        /// 获取JwtToken
        /// </summary>
        public object GetJwtToken(string key = "", string aaa = "")
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.GetJwtToken },
            {"Key", key },
            {"Aaa", aaa }
        };
            var result = PostBase(postData);
            // Both optional values default to empty and are always sent; the field name Aaa is
            // used as it stands.
            return HandleResponse<JwtTokenModel>(result);
        }

        /// <summary>
        /// 领取任务
        /// </summary>
        public object TaskPoolNewData(int taskTypeId, string parameter)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.TaskPoolNewData },
            {"TaskTypeId", taskTypeId },
            {"Parameter", parameter }
        };
            var result = PostBase(postData);
            // taskTypeId and parameter are sent as given; the reply is parsed into
            // TaskPoolNewDataModel.
            return HandleResponse<TaskPoolNewDataModel>(result);
        }

        /// <summary>
        /// 获取任务数据
        /// </summary>
        public object TaskPoolGetData(int taskTypeId, string taskUuid)
        {
            var postData = new Dictionary<string, object>
        {
            {"Api", Api.TaskPoolGetData },
            {"TaskTypeId", taskTypeId },
            {"TaskUuid", taskUuid }
        };
            var result = PostBase(postData);
            // Fetches by both task type and taskUuid; the reply is parsed into
            // TaskPoolGetDataModel.
            return HandleResponse<TaskPoolGetDataModel>(result);
        }

        /// <summary>
        /// 获取应用更新数据
        /// </summary>
        public string GetAppUpdateData()
        {
            var postData = new Dictionary<string, object>
            {
                {"Api", Api.GetAppUpDataJson }
            };
            var result = PostBase(postData);
            // A failure becomes string.Empty, while a success returns Data as is, which can be
            // null if the server sent none.
            if(!result.IsSuccess)
            {
                return string.Empty;
            }
            return result.Data;
        }


        /// <summary>
        /// 通用响应处理方法
        /// </summary>
        private object HandleResponse<T>(ResponseModel result) where T : class
        {
            // A failure returns StatusMessage itself, so the caller gets one of three things: a T,
            // the server's status message, or the fixed format-error string. For example,
            // GetAppInfo yields an AppInfoModel on success or a string otherwise, so callers test
            // for the model type.
            if (!result.IsSuccess)
                return result.StatusMessage;

            try
            {
                // Only JsonException and its subtypes are caught; any other exception from
                // deserialization propagates to the caller.
                return JsonConvert.DeserializeObject<T>(result.Data);
            }
            catch (JsonException ex)
            {
                // The log names the model type, for example AppInfoModel, so the console shows
                // which call failed. The caller receives only the fixed message, without the
                // exception text.
                Console.WriteLine($"{typeof(T).Name} 响应解析失败: {ex.Message}");
                return "响应数据格式错误";
            }
        }
    }
}
