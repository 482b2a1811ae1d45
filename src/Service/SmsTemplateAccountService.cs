/*
 * Manages records that pair SMS templates with accounts, persisted through a SqlSugar repository,
 * with read, write, delete and sync entry points. Reads project entities directly into response
 * shapes. SetAsync and SyncAsync send each write to the private AddAsync or UpdateAsync, depending
 * on whether a row with the resolved Id is already present. Both private writers build the entity
 * from the request with Mapster. SyncAsync is marked NonAction, so it is called in-process rather
 * than over HTTP, and it publishes its outcome through the CAP message center when a result event
 * id is given.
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
/// 短信模板账号对照服务类
/// </summary>
[Description("短信模板账号对照服务类")]
[DisplayName("短信模板账号对照服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class SmsTemplateAccountService : BaseService, ISmsTemplateAccountService
{
    /// <summary>
    /// Single data access point for the template-account table, shared by every method below.
    /// </summary>
    private readonly ISqlSugarRepository<SmsTemplateAccount> _repository;
    private readonly IServiceProvider _provider;
    public SmsTemplateAccountService(IServiceProvider provider, ISqlSugarRepository<SmsTemplateAccount> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    /// 获取短信模板账号对照分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>SmsTemplateAccount</returns>
    [DisplayName("获取短信模板账号对照分页列表")]
    [ApiDescriptionSettings(Name = "page"), HttpPost]
    public virtual async Task<IPagedList<SmsTemplateAccountItemResponse>> PageAsync(PageSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // OrderBuilder applies the request's ordering first; the query is then paged and each
        // entity mapped to the item response in one step.
        return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<SmsTemplateAccount, SmsTemplateAccountItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取短信模板账号对照列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>IEnumerable&lt;SmsTemplateAccount&gt;</returns>
    [DisplayName("获取短信模板账号对照列表")]
    [ApiDescriptionSettings(Name = "list"), HttpPost]
    public virtual async Task<IEnumerable<SmsTemplateAccountItemResponse>> GetListAsync(ListSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // Unpaged, so the whole table comes back, ordered by CreateTime descending with the newest
        // record first.
        return await _repository.AsQueryable()
                .OrderByDescending(x => x.CreateTime)
                .Select<SmsTemplateAccountItemResponse>()
                .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条短信模板账号对照对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;SmsTemplateAccount&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Get"), HttpGet]
    [DisplayName("获取单条短信模板账号对照对象实例")]
    public virtual async Task<SmsTemplateAccountResponse> GetAsync([FromQuery] KeySmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // Guarding here turns a missing query object into a ParameterIsNull friendly exception
        // instead of an error inside the Where lambda.
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Projects the single matching row straight into the response type, reading only the
        // columns that type maps.
        return await _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<SmsTemplateAccountResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置短信模板账号对照
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;bool&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Set"), HttpPost]
    [DisplayName("设置短信模板账号对照")]
    public virtual async Task<bool> SetAsync(SetSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        bool result = false;

        // The existence check makes Set an upsert. Id 0 inserts, Id 8 updates when row 8 is
        // present, and Id 8 with no such row inserts.
        if (request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            result = await UpdateAsync(request, cancellationToken);
        else result = (await AddAsync(request, cancellationToken)).Item1;

        return result;
    }

    /// <summary>
    /// 同步短信模板账号对照
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Task&lt;bool&gt;</returns>
    [NonAction]
    [DisplayName("同步短信模板账号对照")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetSmsTemplateAccountRequest> request, CancellationToken cancellationToken = default)
    {
        // Defaults to Fail so that a request carrying neither a deletion nor data ends as
        // Fail.
        SyncResult result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // Deletion requires a positive BusinessId; with 0 the request changes nothing
        // and ends as Fail.
        if (request.IsDeleted && request.BusinessId > 0)
        {
            // DeleteAsync throws EntityNotExist for an unknown key, so a delete of a row that is
            // already gone escapes as an exception and no result event is sent.
            result = await DeleteAsync(new KeySmsTemplateAccountRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else if (!request.IsDeleted && request.Data.HasVal())
        {
            // The outer BusinessId takes precedence over the payload's own Id; for instance,
            // BusinessId 30 and Data.Id 5 resolve to 30.
            if (request.BusinessId > 0) request.Data.Id = request.BusinessId;
            // Updates when the resolved key is on file and inserts otherwise, which also covers a
            // key of 0.
            if (request.Data.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken))
            {
                // Keeps BusinessId equal to the key that was updated so the published SyncResult
                // reports it.
                request.BusinessId = request.Data.Id;
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                (bool, long) addResult = await AddAsync(request.Data, cancellationToken);
                // Only a successful insert replaces BusinessId with the new key; after a failure
                // the incoming value is reported unchanged.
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
    /// 删除短信模板账号对照
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>bool</returns>
    /// <exception cref="AppFriendlyException"></exception>
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
    [DisplayName("删除短信模板账号对照")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeySmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // A null key request is refused before any database round trip.
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Checking first makes an unknown key fail with EntityNotExist rather than quietly
        // returning false.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.EntityNotExist);

        // The boolean returned here comes straight from the repository's delete-by-key call.
        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// 添加短信模板账号对照
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>Tuple&lt;bool,long&gt;</returns>
    /// <exception cref="AppFriendlyException"></exception>
    private async Task<(bool, long)> AddAsync(SetSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        // Mapster builds a fresh entity from the request's matching properties, and nothing is
        // inserted unless HasVal accepts it.
        var entity = request.Adapt<SmsTemplateAccount>();
        bool result = false;
        if (entity.HasVal())
        {
            // The Id is inspected after InsertAsync, so success requires the insert to have left a
            // positive key on the entity.
            if (await _repository.InsertAsync(entity, cancellationToken)) result = entity.Id > 0;
        }
        // A failed insert returns key 0 alongside false, so callers never receive a key for a row
        // that was not written.
        return (result, result ? entity.Id : 0);
    }

    /// <summary>
    /// 更新短信模板账号对照
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>bool</returns>
    /// <exception cref="AppFriendlyException"></exception>
    private async Task<bool> UpdateAsync(SetSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.ParameterIsNull);

        var entity = request.Adapt<SmsTemplateAccount>();
        bool result = false;
        if (entity.HasVal())
        {
            // ignoreAllNullColumns drops null properties from the SET list, making this a partial
            // update in which unset fields keep their stored values. A true result means one or
            // more rows changed.
            result = await _repository.AsUpdateable(entity)
                                         .IgnoreColumns(ignoreAllNullColumns: true)
                                         .ExecuteCommandAsync(cancellationToken) > 0;
        }
        return result;
    }
}
