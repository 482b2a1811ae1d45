/*
 * Exposes create, read, update, delete and sync operations for SMS signature records stored
 * through a SqlSugar repository. Page, list and single-item reads project entities straight into
 * response types. SetAsync and SyncAsync choose between the private AddAsync and UpdateAsync by
 * checking whether a row with the resolved Id already exists. Both writers map the request onto
 * the entity with Mapster before touching the database. SyncAsync is kept off the HTTP surface,
 * and when the incoming request names a result event it reports its outcome through the CAP
 * message center.
 */
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.ComponentModel;
using RenneVik.DataAccess.SqlSugar;
using RenneVik.Enums;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 短信签名服务类
/// </summary>
[Description("短信签名服务类")]
[DisplayName("短信签名服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class SmsSignNamesService : BaseService, ISmsSignNamesService
{
    /// <summary>
    /// Repository for the signature table; every query and write in this class goes through it.
    /// </summary>
    private readonly ISqlSugarRepository<SmsSignNames> _repository;
    private readonly IServiceProvider _provider;
    public SmsSignNamesService(IServiceProvider provider, ISqlSugarRepository<SmsSignNames> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    /// 获取短信签名分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>SmsSignNames</returns>
    [DisplayName("获取短信签名分页列表")]
    [ApiDescriptionSettings(Name = "page"), HttpPost]
    public virtual async Task<IPagedList<SmsSignNamesItemResponse>> PageAsync(PageSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        // Sorting is applied from the request before paging, and the paged projection maps each
        // entity to the item response; paging values come from the same request.
        return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<SmsSignNames, SmsSignNamesItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取短信签名列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>IEnumerable&lt;SmsSignNames&gt;</returns>
    [DisplayName("获取短信签名列表")]
    [ApiDescriptionSettings(Name = "list"), HttpPost]
    public virtual async Task<IEnumerable<SmsSignNamesItemResponse>> GetListAsync(ListSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every row with no paging, newest CreateTime first, so the result grows with the
        // table.
        return await _repository.AsQueryable()
                .OrderByDescending(x => x.CreateTime)
                .Select<SmsSignNamesItemResponse>()
                .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条短信签名对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;SmsSignNames&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Get"), HttpGet]
    [DisplayName("获取单条短信签名对象实例")]
    public virtual async Task<SmsSignNamesResponse> GetAsync([FromQuery] KeySmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        // A null request is rejected up front with a ParameterIsNull friendly exception rather
        // than failing inside the query lambda.
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Filters on the key and projects directly to the response type, so only the mapped
        // columns are read.
        return await _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<SmsSignNamesResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置短信签名
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;bool&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Set"), HttpPost]
    [DisplayName("设置短信签名")]
    public virtual async Task<bool> SetAsync(SetSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        bool result = false;

        // An Id of zero or below always inserts. A positive Id updates only if that row exists, so
        // Id 15 with no row 15 falls through to an insert instead of failing.
        if (request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            result = await UpdateAsync(request, cancellationToken);
        else result = (await AddAsync(request, cancellationToken)).Item1;

        return result;
    }

    /// <summary>
    /// 同步短信签名
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;bool&gt;</returns>
    [NonAction]
    [DisplayName("同步短信签名")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetSmsSignNamesRequest> request, CancellationToken cancellationToken = default)
    {
        // Starts as Fail so that a request with no deletion and no data ends as Fail.
        SyncResult result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // Deletion needs a positive BusinessId; a deleted flag with BusinessId 0 changes nothing
        // and ends as Fail.
        if (request.IsDeleted && request.BusinessId > 0)
        {
            // DeleteAsync throws EntityNotExist when the row is absent, so deleting a missing
            // BusinessId leaves this method by exception and nothing is published.
            result = await DeleteAsync(new KeySmsSignNamesRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else if (!request.IsDeleted && request.Data.HasVal())
        {
            // A positive BusinessId takes precedence over the Id inside the payload: BusinessId 42
            // with Data.Id 7 targets row 42.
            if (request.BusinessId > 0) request.Data.Id = request.BusinessId;
            // If the resolved key exists, the row is updated; otherwise the payload is inserted,
            // including when the key is 0.
            if (request.Data.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken))
            {
                // Records the key actually written so the published result carries it.
                request.BusinessId = request.Data.Id;
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                (bool, long) addResult = await AddAsync(request.Data, cancellationToken);
                // On a successful insert, BusinessId takes the newly assigned key so the sender
                // can link its record to this one. On failure it keeps its incoming value.
                if (addResult.Item1) request.BusinessId = addResult.Item2;
                result = addResult.Item1 ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }

        // The result, success or failure, is published when the sender supplied a ResultEventId;
        // the method returns whether the sync succeeded.
        if (result != null && !String.IsNullOrWhiteSpace(request.ResultEventId))
        {
            //发布集成事件消息
            await CAP.MessageCenter.PublishSyncResultAsync(request.ResultEventId, result, cancellationToken);
        }
        return result?.SyncStatus == SyncStatus.Success;
    }

    /// <summary>
    /// 删除短信签名
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>bool</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
    [DisplayName("删除短信签名")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeySmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Existence is checked first so that a missing key surfaces as EntityNotExist instead of a
        // false return.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.EntityNotExist);

        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// 添加短信签名
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Tuple&lt;bool,long&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    private async Task<(bool, long)> AddAsync(SetSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Mapster copies matching properties from the request into a new entity, and the insert
        // runs only when HasVal accepts the mapped entity.
        var entity = request.Adapt<SmsSignNames>();
        bool result = false;
        if (entity.HasVal())
        {
            // Success needs both a true insert result and a positive Id on the entity afterwards,
            // so callers of the tuple can rely on the returned key.
            if (await _repository.InsertAsync(entity, cancellationToken)) result = entity.Id > 0;
        }
        // The key is reported as 0 whenever the insert did not succeed.
        return (result, result ? entity.Id : 0);
    }

    /// <summary>
    /// 更新短信签名
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>bool</returns>
    /// <exception cref="AppFriendlyException"></exception>
    private async Task<bool> UpdateAsync(SetSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        var entity = request.Adapt<SmsSignNames>();
        bool result = false;
        if (entity.HasVal())
        {
            // Null properties on the mapped entity are left out of the UPDATE, so fields the
            // request leaves null keep their stored values. Success means at least one row was
            // affected.
            result = await _repository.AsUpdateable(entity)
                                         .IgnoreColumns(ignoreAllNullColumns: true)
                                         .ExecuteCommandAsync(cancellationToken) > 0;
        }
        return result;
    }
}
