/*
 * Reads, writes and syncs Vms rows through a SqlSugar repository. Query methods project rows
 * straight into response types. SetAsync and SyncAsync both write through the private AddAsync and
 * UpdateAsync, and choose update only when a positive Id already exists in the table. SyncAsync
 * also applies deletes through DeleteAsync and, when the sender supplies a ResultEventId,
 * publishes the outcome through MessageCenter. The class is hidden from the API explorer, and
 * SyncAsync is marked NonAction, so it is not an HTTP action.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;

namespace RenneVik.PushMessage.Service;

/// <summary>
///  语音通话服务类
/// </summary>
[DisplayName("语音通话服务类")]
[Description("语音通话服务类")]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[ApiExplorerSettings(IgnoreApi = true)]
public class VmsService : BaseService, IVmsService
{
    private readonly IServiceProvider _provider;
    /// <summary>
    /// Every read and write in this class goes through this repository.
    /// </summary>
    private readonly ISqlSugarRepository<Vms> _repository;

    /// <summary>
    /// VmsService构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public VmsService(IServiceProvider provider, ISqlSugarRepository<Vms> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    ///页码查询
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取语音通话分页列表")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "page")]
    public virtual async Task<IPagedList<VmsItemResponse>> PageAsync(PageVmsRequest request,
        CancellationToken cancellationToken = default)
    {
        // OrderBuilder takes its ordering from the request. The paged result is then projected to
        // VmsItemResponse using the request's paging values.
        return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<Vms, VmsItemResponse>(request,
            cancellationToken);
    }

    /// <summary>
    /// 获取列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取语音通话列表")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "list")]
    public virtual async Task<IEnumerable<VmsItemResponse>> GetListAsync(ListVmsRequest request,
        CancellationToken cancellationToken = default)
    {
        // Loads all rows, newest CreateTime first, projected to VmsItemResponse. No filter is
        // applied here.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.CreateTime)
            .Select<VmsItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取详情
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="FriendlyException"></exception>
    [DisplayName("获取单条语音通话对象实例")]
    [HttpGet]
    [ApiDescriptionSettings(Name = "Get")]
    public virtual Task<VmsResponse> GetAsync([FromQuery] KeyVmsRequest request,
        CancellationToken cancellationToken = default)
    {
        // A null request is rejected with D1000 before any query runs.
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        return _repository.AsQueryable().Where(x => x.Id == request.Id)
            .Select<VmsResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置语音通话表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置语音通话")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "Set")]
    public virtual async Task<bool> SetAsync(SetVmsRequest request, CancellationToken cancellationToken = default)
    {
        // Rejects a null request with D1000. AddAsync and UpdateAsync repeat this check because
        // SyncAsync calls them directly.
        if (request == null) throw Oops.Oh(ErrorCode.D1000);

        var result = false;
        // Update is chosen only when the Id is positive and that row exists. For example, Id 5
        // with no row 5 falls through to an insert, and Id 0 always inserts.
        if (request.Id > 0) result = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if (result)
            result = await UpdateAsync(request, cancellationToken);
        else
            result = (await AddAsync(request, cancellationToken)).Item1;

        return result;
    }

    /// <summary>
    /// 同步语音通话表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步语音通话")]
    [NonAction]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetVmsRequest> request,
        CancellationToken cancellationToken = default)
    {
        // Starts as a failure, so a non-delete request whose Data has no value falls through and
        // is reported as failed.
        var syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // A delete request without a positive BusinessId changes nothing and fails.
        if (request.IsDeleted && request.BusinessId > 0)
            //删除
            syncResult = await DeleteAsync(new KeyVmsRequest { Id = request.BusinessId }, cancellationToken)
                ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        else if (!request.IsDeleted && request.Data.HasVal())
        {
            // A positive BusinessId overrides the payload's own Id. For example, BusinessId 42
            // with Data.Id 7 targets row 42.
            if (request.BusinessId > 0)
                request.Data.Id = request.BusinessId;

            var exist = request.Data.Id > 0;
            // The existence query runs only for a positive Id; a zero or negative Id goes straight
            // to insert.
            if (exist) exist = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
            if (exist)
            {
                // Copies the Id back, so when BusinessId was 0 but Data.Id 7 matched a row, the
                // result reports 7.
                request.BusinessId = request.Data.Id;
                syncResult = await UpdateAsync(request.Data, cancellationToken)
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var result = await AddAsync(request.Data, cancellationToken);
                // On a successful insert the new row's Id becomes BusinessId, and the published
                // result carries it. On failure, BusinessId keeps its earlier value.
                if (result.Item1) request.BusinessId = result.Item2;

                syncResult = result.Item1
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }

        // The result, success or failure, is published when the sender supplied a ResultEventId;
        // the method returns whether the sync succeeded.
        if (syncResult is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await MessageCenter.PublishSyncResultAsync(request.ResultEventId, syncResult, cancellationToken);
        }

        // True only for a Success status. Any exception from DeleteAsync, such as D1014 for a
        // missing row, leaves this method before anything is published.
        return syncResult?.SyncStatus == SyncStatus.Success;
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="FriendlyException"></exception>
    /// <exception cref="Exception"></exception>
    [DisplayName("删除语音通话")]
    [HttpDelete]
    [ApiDescriptionSettings(Name = "Delete")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyVmsRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        // A missing row raises D1014 instead of returning false.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.D1014);

        // Returns the repository's own delete result for rows matching the Id.
        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="FriendlyException"></exception>
    private async Task<(bool, long)> AddAsync(SetVmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        // Mapster's Adapt builds a new Vms entity from the request's matching properties.
        var model = request.Adapt<Vms>();
        var result = false;
        if (model.HasVal())
            if (await _repository.InsertAsync(model, cancellationToken))
                result = model.Id > 0;

        // Returns (true, new Id) on success and (false, 0) otherwise. For example, a successful
        // insert giving Id 15 returns (true, 15).
        return (result, result ? model.Id : 0);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="FriendlyException"></exception>
    private async Task<bool> UpdateAsync(SetVmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        var model = request.Adapt<Vms>();
        var result = false;
        if (model.HasVal())
            result = await _repository.AsUpdateable(model).IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken) > 0;
        // True when at least one row was affected. Zero affected rows, or a model without a value,
        // gives false.
        return result;
    }
}
