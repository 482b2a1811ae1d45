/*
 * Sends push messages through IUnifiedPushService, keeps the links between personnel and device
 * client Ids in the AccountClient table, and serves a cached list of notification type links.
 * Sending by user looks up the bound Android and iOS devices for the requested accounts. It
 * derives one device request per device, with that device's platform, token and a query holding
 * uid and path, and sends each through the device overload one after another. The GET bind
 * overload fills a BindClientRequest from the current HTTP client info and user, and the POST
 * overload replaces conflicting bindings before inserting. Type links are read from one cache
 * entry and reloaded from NotificationType rows when the entry is empty or lacks the requested
 * type.
 */
using Furion;
using RenneVik.DataAccess.SqlSugar;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;
using System.Collections.Concurrent;
using System.ComponentModel;
using RenneVik.Caching;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 消息管理服务类
/// </summary>
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class MessageService : BaseService, IMessageService
{
    private readonly IServiceProvider _provider;
    private readonly IUnifiedPushService _service;

    public MessageService(IServiceProvider provider, IUnifiedPushService service) : base(provider)
    {
        _provider = provider;
        _service = service;
    }

    /// <summary>
    /// 支持的客户端类型列表
    /// </summary>
    internal static readonly List<string> SupportedClients = ["Android", "IOS"];
    /// <summary>
    /// 根据账户ID推送消息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [Authorize]
    [DisplayName("发送推送消息")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiDescriptionSettings(Name = "SendByUser")]
    [HttpPost]
    public async Task<PushResult> SendAsync(SendMessageByUserRequest request, CancellationToken cancellationToken = default)
    {
        // Loads bindings whose client type is one of SupportedClients and whose PersonnelId is
        // among the requested account Ids.
        var clients = await _provider.GetService<ISqlSugarRepository<AccountClient>>().AsQueryable()
            .Where(it => SupportedClients.Contains(it.ClientType) && request.AccountIds.Contains(it.PersonnelId))
            .ToListAsync(cancellationToken);

        if (!clients.HasVal())
        {
            // With no bound device, no push is attempted; every requested account gets its own
            // failure entry instead.
            var fails = request.AccountIds.Select(it => PushResult.Fail(it, DateTimeOffset.UtcNow, "未找到账户关联的设备"));
            return new(fails);
        }

        var results = new ConcurrentBag<PushResult>();
        //将对象转为设备推送对象
        var message = request.Adapt<SendMessageByDeviceRequest>();

        // Select is lazy, so each device message is built only when the foreach below reaches it.
        var messages = clients.Select(it =>
        {
            var sendMessage = message.Clone();
            //根据设备信息设置平台类型
            sendMessage.Platform = string.Equals(it.ClientType, SupportedClients[1], StringComparison.OrdinalIgnoreCase) ? Enums.PushPlatform.ios : Enums.PushPlatform.android;
            //设置设备的Token
            sendMessage.DeviceTokens = [it.ClientId];
            //设置查询参数字典
            sendMessage.Query = new(StringComparer.OrdinalIgnoreCase)
            {
                ["uid"] = it.PersonnelId.ToString(),
                ["path"] = AddQueryString(request.Page, request.Query)
            };
            return sendMessage;
        });

        foreach (var sendMessage in messages)
        {
            // Each device is awaited in turn. An exception from one send stops the remaining
            // devices.
            results.Add(await SendAsync(sendMessage, cancellationToken));
        }

        return new PushResult(results);
    }

    /// <summary>
    /// 根据客户端标识推送消息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Authorize]
    [DisplayName("发送推送消息")]
    [ApiDescriptionSettings(Name = "Send")]
    [HttpPost]
    public Task<PushResult> SendAsync(SendMessageByDeviceRequest request, CancellationToken cancellationToken = default)
    {
        // An empty token list is rejected the same way as a null one.
        if (request.DeviceTokens is null || !request.DeviceTokens.HasVal())
        {
            throw new ArgumentNullException(nameof(request.DeviceTokens), "设备令牌不能为空");
        }

        //将对象转为统一消息模型对象
        var message = request.ToMessage();
        // The message's own HasDeviceToken answer decides between the batch send and the single
        // send.
        return message.HasDeviceToken() ? _service.SendBatchAsync(request.Platform, message, cancellationToken) : _service.SendAsync(request.Platform, message, cancellationToken);
    }

    /// <summary>
    /// 绑定客户端标识
    /// </summary>
    /// <param name="clientId"></param>
    /// <param name="cancellationToken"></param>
    [DisplayName("绑定客户端标识")]
    [ApiDescriptionSettings(Name = "BindClient")]
    [HttpGet]
    public Task<bool> BindClientAsync(string clientId, CancellationToken cancellationToken = default)
    {
        // AppType and ClientType come from the current HTTP request, and the person comes from the
        // logged-in User.
        var clientInfo = App.HttpContext.GetClientInfo();

        var request = new BindClientRequest
        {
            ClientId = clientId,
            PersonnelId = User.UserId,
            AppType = clientInfo.AppType,
            ClientType = clientInfo.ClientType
        };

        return BindClientAsync(request, cancellationToken);
    }

    /// <summary>
    /// 绑定客户端标识
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [DisplayName("绑定客户端标识")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiDescriptionSettings(Name = "BindClient")]
    [HttpPost]
    public async Task<bool> BindClientAsync(BindClientRequest request, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.ClientId))
        {
            throw new ArgumentNullException(nameof(request.ClientId), "客户端标识不能为空");
        }

        // A zero or negative person Id is rejected with the same exception type as a missing one.
        if (request.PersonnelId <= 0)
        {
            throw new ArgumentNullException(nameof(request.PersonnelId), "用户标识不能为空");
        }

        var repository = _provider.GetService<ISqlSugarRepository<AccountClient>>();
        //验证是否已经存在对应的关系
        var isAny = await repository.IsAnyAsync(it => it.AppType == request.AppType && it.ClientType == request.ClientType && it.PersonnelId == request.PersonnelId && it.ClientId == request.ClientId, cancellationToken);
        if (isAny)
        {
            return true;
        }
        //验证是否已经存在对应的客户端标识，或该用户已绑定的客户端
        isAny = await repository.IsAnyAsync(it => it.AppType == request.AppType && it.ClientType == request.ClientType && (it.ClientId == request.ClientId || it.PersonnelId == request.PersonnelId), cancellationToken);
        if (isAny)
        {
            //删除原来存在 避免推送重复
            var isDelete = await repository.DeleteAsync(it => it.AppType == request.AppType && it.ClientType == request.ClientType && (it.ClientId == request.ClientId || it.PersonnelId == request.PersonnelId), cancellationToken);
            if (!isDelete)
            {
                // If the delete reports false, no new binding is inserted.
                return false;
            }
        }

        var entity = request.Adapt<AccountClient>();

        return await repository.InsertAsync(entity, cancellationToken);
    }

    /// <summary>
    /// 获取通知类型链接列表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取通知类型链接集合")]
    [ApiDescriptionSettings(Name = "GetTypeLink")]
    [HttpGet]
    public Task<IEnumerable<KeyValue<int, string>>> GetTypeLinkAsync([FromQuery] int type = 0, CancellationToken cancellationToken = default)
    {
        return GetTypeLinkFromCacheAsync(type, cancellationToken);
    }


    /// <summary>
    /// 获取通知类型链接列表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<IEnumerable<KeyValue<int, string>>> GetTypeLinkFromCacheAsync(int type = 0, CancellationToken cancellationToken = default)
    {
        // One key holds the links for all types. The type argument only decides whether the cached
        // list is still usable; the whole list is returned.
        var cacheKey = "RenneVik.PushMessage:TypeLink";
        var cache = _provider.GetRequiredService<ICache>();
        var result = await cache.RetrieveAsync<IEnumerable<KeyValue<int, string>>>(cacheKey, cancellationToken);
        // For example, if the cache holds types 1 and 2, a request for type 3 drops the entry and
        // queries the database. An unknown type therefore costs a query on every call.
        if (result.HasVal() && (type == 0 || result.Any(it => it.Key == type)))
        {
            return result;
        }

        await cache.RemoveAsync(cacheKey, cancellationToken);
        // Only NotificationType rows with IsPush set are loaded, and their Id is converted to int
        // inside the SQL.
        result = await _provider.GetService<ISqlSugarRepository<NotificationType>>().AsQueryable()
            .Where(it => it.IsPush == true)
            .Select(it => new KeyValue<int, string>
            {
                Key = SqlFunc.ToInt32(it.Id),
                Value = it.Link
            }).ToListAsync(cancellationToken);

        // An empty result is not stored, so the next call queries the database again.
        if (result.HasVal())
        {
            await cache.StoreAsync(cacheKey, result, cancellationToken);
        }

        return result;
    }
    #region 私有方法
    private static string ToQueryString(Dictionary<string, string>? parameters)
    {
        if (parameters is null || !parameters.Any())
        {
            return string.Empty;
        }

        // Keys and values are escaped with Uri.EscapeDataString and joined with "&". A null or
        // empty dictionary gives an empty string.
        return string.Join("&", parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
    }

    private static string AddQueryString(string? url, Dictionary<string, string>? parameters)
    {
        // A null or empty url is returned unchanged, so a missing Page stays missing instead of
        // becoming a bare query string.
        if (string.IsNullOrEmpty(url))
        {
            return url!;
        }

        var queryString = ToQueryString(parameters);
        if (string.IsNullOrEmpty(queryString))
        {
            return url;
        }

        // The parameters are appended with "&" when the url already contains "?", otherwise they
        // start a new query with "?".
        var separator = url.Contains('?') ? "&" : "?";
        return $"{url}{separator}{queryString}";
    }


    #endregion
}
