/*
 * Gives each kind of reply Data a class to be read into, with property names matching the keys in
 * the server's JSON. Most are plain property bags. The last six are dictionaries for replies whose
 * keys are names set on the server, so every key that comes back is kept. The tests expect a value
 * that cannot fill a property's type, such as text for an int, to make the whole read fail with a
 * format message instead of giving a partly filled model.
 */
using System.Collections.Generic;

namespace Landevo.Models
{
    /// <summary>
    /// 获取令牌
    /// </summary>
    public class TokenModel
    {
        /// <summary>
        /// The tests expect this value to be sent in the Token header of every call after GetToken.
        /// </summary>
        public string Token { get; set; }
        public string CryptoKeyAes { get; set; }
        public string IP { get; set; }
    }

    /// <summary>
    /// 用户IP
    /// </summary>
    public class UserIpModel
    {
        public string IP { get; set; }
    }

    /// <summary>
    /// 应用信息
    /// </summary>
    public class AppInfoModel
    {
        /// <summary>
        /// An int, so text such as "not a number" cannot fill it, and the tests expect GetAppInfo
        /// to return the data-format message for such a reply.
        /// </summary>
        public int AppId { get; set; }
        public int AppType { get; set; }
        public string AppName { get; set; }
        public string AppWeb { get; set; }
    }

    /// <summary>
    /// 扣除积分后剩余
    /// </summary>
    public class UserReduceMoneyModel
    {
        /// <summary>
        /// A double, so a remainder such as 12.5 keeps its fraction.
        /// </summary>
        public double Money { get; set; }
    }

    /// <summary>
    /// 会员数据
    /// </summary>
    public class VipDataModel
    {
        public string VipData { get; set; }
        public string VipData2 { get; set; }
    }

    /// <summary>
    /// 公告
    /// </summary>
    public class GongaoModel
    {
        public string AppGongGao { get; set; }
    }

    /// <summary>
    /// 应用版本
    /// </summary>
    public class AppVersionModel
    {
        public bool IsUpdate { get; set; }
        public string NewVersion { get; set; }
        /// <summary>
        /// A double, so only a JSON number fits here; a dotted string such as "1.0.0" cannot be
        /// read into it.
        /// </summary>
        public double Version { get; set; }
    }

    /// <summary>
    /// 应用更新数据
    /// </summary>
    public class AppUpDataJsonModel
    {
        public string AppUpDataJson { get; set; }
    }

    /// <summary>
    /// 应用首页Url
    /// </summary>
    public class AppHomeUrlModel
    {
        public string AppHomeUrl { get; set; }
    }

    /// <summary>
    /// 云端Key（设置时返回扣除的会员时间）
    /// </summary>
    public class AppUserKeyModel
    {
        /// <summary>
        /// A long rather than an int, so amounts above 2147483647 still fit.
        /// </summary>
        public long ReduceVipTime { get; set; }
        public string Key { get; set; }
    }

    /// <summary>
    /// 验证码
    /// </summary>
    public class CaptchaModel
    {
        public string CaptChaImg { get; set; }
        public string CaptchaId { get; set; }
        public int CaptchaType { get; set; }
    }

    /// <summary>
    /// 短信验证码
    /// </summary>
    public class SMSCaptchaModel
    {
        /// <summary>
        /// Carries only the id and type; unlike CaptchaModel, no image comes back.
        /// </summary>
        public string CaptchaId { get; set; }
        public int CaptchaType { get; set; }
    }

    /// <summary>
    /// 云端账号是否存在
    /// </summary>
    public class IsUserModel
    {
        public bool IsUser { get; set; }
    }

    /// <summary>
    /// 应用用户信息
    /// </summary>
    public class AppUserInfoModel
    {
        public int Id { get; set; }
        public int Uid { get; set; }
        public string Key { get; set; }
        public int MaxOnline { get; set; }
        public string LoginIp { get; set; }
        /// <summary>
        /// The time fields in this class are longs, so values above int's limit of 2147483647 still
        /// fit.
        /// </summary>
        public long LoginTime { get; set; }
        public long RegisterTime { get; set; }
        public int Status { get; set; }
        public string User { get; set; }
        public int UserClassId { get; set; }
        public int UserClassMark { get; set; }
        public string UserClassName { get; set; }
        public int UserClassWeight { get; set; }
        /// <summary>
        /// A double, so a fractional point count is kept as it is.
        /// </summary>
        public double VipNumber { get; set; }
        public long VipTime { get; set; }
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfoModel
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public int LoginAppid { get; set; }
        public string LoginIp { get; set; }
        public long LoginTime { get; set; }
        public string Phone { get; set; }
        public string Qq { get; set; }
        public double RMB { get; set; }
        public bool RealNameAttestation { get; set; }
        public string RegisterIp { get; set; }
        public long RegisterTime { get; set; }
        public string User { get; set; }
    }

    /// <summary>
    /// 系统时间
    /// </summary>
    public class SystemTimeModel
    {
        public long Time { get; set; }
    }

    /// <summary>
    /// 应用用户备注
    /// </summary>
    public class AppUserNoteModel
    {
        public string Note { get; set; }
    }

    /// <summary>
    /// 应用用户会员时间
    /// </summary>
    public class AppUserVipTimeModel
    {
        public long VipTime { get; set; }
    }

    /// <summary>
    /// 用户余额
    /// </summary>
    public class UserRmbModel
    {
        public double Rmb { get; set; }
    }

    /// <summary>
    /// 应用用户会员点数
    /// </summary>
    public class AppUserVipNumberModel
    {
        public double VipNumber { get; set; }
    }

    /// <summary>
    /// 安全标签
    /// </summary>
    public class TabModel
    {
        public string Tab { get; set; }
    }

    /// <summary>
    /// 购买的会员点数
    /// </summary>
    public class PayMoneyToVipNumberModel
    {
        /// <summary>
        /// A double, like the other point and money amounts in these models.
        /// </summary>
        public double AddVipNumber { get; set; }
    }

    /// <summary>
    /// 积分购买卡类
    /// </summary>
    public class PayKaListModel
    {
        public int Id { get; set; }
        public double Money { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// 积分购买的卡密
    /// </summary>
    public class PayMoneyToKaModel
    {
        public int AppId { get; set; }
        public int KaClassId { get; set; }
        public string KaClassName { get; set; }
        public string KaName { get; set; }
    }

    /// <summary>
    /// 已购买的卡密
    /// </summary>
    public class PurchasedKaListModel
    {
        public int AppId { get; set; }
        public int Id { get; set; }
        public int KaClassId { get; set; }
        public string KaClassName { get; set; }
        public double Money { get; set; }
        public string Name { get; set; }
        public int Num { get; set; }
        public int NumMax { get; set; }
        public long RegisterTime { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// 用户套餐
    /// </summary>
    public class UserClassListModel
    {
        public int Mark { get; set; }
        public string Name { get; set; }
        public int Weight { get; set; }
    }

    /// <summary>
    /// 设置后的用户套餐
    /// </summary>
    public class UserTypeModel
    {
        public int UserClassMark { get; set; }
        public string UserClassName { get; set; }
        public long VipTime { get; set; }
    }

    /// <summary>
    /// 支付订单
    /// </summary>
    public class PayKaUsaModel
    {
        public string OrderId { get; set; }
        public string PayURL { get; set; }
        public string PayQRCode { get; set; }
        public string PayQRCodePNG { get; set; }
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    public class PayOrderStatusModel
    {
        public int Status { get; set; }
    }

    /// <summary>
    /// 卡密信息
    /// </summary>
    public class KaInfoModel
    {
        public int Id { get; set; }
        public int AppId { get; set; }
        public int KaClassId { get; set; }
        public int UserClassId { get; set; }
        public string Name { get; set; }
        public long VipTime { get; set; }
        public double VipNumber { get; set; }
        public long EndTime { get; set; }
        public int InviteCount { get; set; }
        public int Num { get; set; }
        public int NumMax { get; set; }
        public int KaType { get; set; }
        public double Money { get; set; }
        public double RMb { get; set; }
        public int MaxOnline { get; set; }
        public int NoUserClass { get; set; }
        public long RegisterTime { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// 注册赠送的卡密
    /// </summary>
    public class RegisterGiveKaModel
    {
        public string Name { get; set; }
        public double VipNumber { get; set; }
        public long VipTime { get; set; }
    }

    /// <summary>
    /// 云函数结果（Time 为运行毫秒数）
    /// </summary>
    public class RunJSModel
    {
        /// <summary>
        /// Typed object, so any JSON value fits here: a number, text, an array or a nested object.
        /// </summary>
        public object Return { get; set; }
        public long Time { get; set; }
    }

    /// <summary>
    /// JwtToken
    /// </summary>
    public class JwtTokenModel
    {
        public string Jwt { get; set; }
    }

    /// <summary>
    /// 领取的任务
    /// </summary>
    public class TaskPoolNewDataModel
    {
        public string TaskUuid { get; set; }
    }

    /// <summary>
    /// 任务数据
    /// </summary>
    public class TaskPoolGetDataModel
    {
        public string ReturnData { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// TimeEnd and TimeStart are longs, like the other time fields in these models.
        /// </summary>
        public long TimeEnd { get; set; }
        public long TimeStart { get; set; }
    }

    /// <summary>
    /// 变量名 → 值
    /// </summary>
    public class AppPublicDataModel : Dictionary<string, string> { }

    /// <summary>
    /// 公共变量名 → 值
    /// </summary>
    public class PublicDataModel : Dictionary<string, string> { }

    /// <summary>
    /// 支付通道 → 是否开启
    /// </summary>
    public class PayStatusModel : Dictionary<string, bool> { }

    /// <summary>
    /// 配置名 → 值
    /// </summary>
    public class UserConfigModel : Dictionary<string, string> { }

    /// <summary>
    /// 业务员配置名 → 值
    /// </summary>
    public class AgentConfigModel : Dictionary<string, string> { }

    /// <summary>
    /// 云存储上传凭证，保留服务器给的每一项
    /// </summary>
    public class CloudStorageUploadTokenModel : Dictionary<string, object> { }
}
