/*
 * Offers paged and full listing, single-row lookup, upsert, delete and sync for Ams rows stored
 * through a SqlSugar repository. SetAsync and SyncAsync both pick update over insert only when a
 * positive Id already exists in the table. They then call the private UpdateAsync or AddAsync,
 * which map the request onto the entity with Mapster's Adapt. SyncAsync is excluded from routing
 * as an action; it may rewrite the request's BusinessId and Data.Id and publishes a SyncResult
 * through MessageCenter. Get, set, delete, add and update raise D1001 for a null request, and
 * delete raises D1002 for a missing row.
 */
using System.ComponentModel;
using RenneVik.CAP;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// Ams服务类。
/// </summary>
[Description("Ams服务类")]
[DisplayName("Ams服务类")]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[ApiExplorerSettings(IgnoreApi = true)]
public class AmsService : BaseService, IAmsService
{
    private readonly IServiceProvider _provider;
    /// <summary>
    /// Every query and write in this service goes through this repository, and the update-or-insert
    /// choices below rest on its IsAnyAsync existence checks.
    /// </summary>
    private readonly ISqlSugarRepository<DataEntity.Ams> _repository;
    public AmsService(IServiceProvider provider, ISqlSugarRepository<DataEntity.Ams> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }
    
    /// <summary>
    /// 获取Ams分页列表。
    /// </summary>
    [DisplayName("获取Ams分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    public virtual async Task<IPagedList<AmsItemResponse>> PageAsync(PageAmsRequest request, CancellationToken cancellationToken = default)
    {
        // Sorting comes from OrderBuilder applied to the request, and the same request then
        // selects the page, with each entity projected to AmsItemResponse.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<DataEntity.Ams, AmsItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取Ams列表。
    /// </summary>
    [DisplayName("获取Ams列表")]
    [ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    public virtual async Task<IEnumerable<AmsItemResponse>> GetListAsync(ListAmsRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every Ams row, newest CreateTime first; no filter from the request is applied to
        // the query.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.CreateTime)
            .Select<AmsItemResponse>()
            .ToListAsync(cancellationToken);
    }
    
    /// <summary>
    /// 获取单条Ams对象实例。
    /// </summary>
    [DisplayName("获取单条Ams对象实例")]
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    public virtual Task<AmsResponse> GetAsync([FromQuery] KeyAmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        // Matches the exact Id and projects to AmsResponse; the query task is handed back directly
        // rather than awaited here.
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<AmsResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置Ams。
    /// </summary>
    [DisplayName("设置Ams")]
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    public virtual async Task<bool> SetAsync(SetAmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        var result = false;
        // An update needs both a positive Id and an existing row: Id 0 always inserts, and Id 5
        // with no row 5 also goes to AddAsync rather than failing.
        var isUpdate = request.Id > 0;
        isUpdate = isUpdate && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag of AddAsync is returned; the new Id is dropped.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }

    /// <summary>
    /// 同步Ams。
    /// </summary>
    [DisplayName("同步Ams")]
    [NonAction]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetAmsRequest> request, CancellationToken cancellationToken = default)
    {
        // Starts as a failure so that a request which is neither a delete nor carries data
        // ends as a failure.
        var postResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // A delete needs a positive BusinessId; a delete flag with BusinessId 0 changes nothing
        // and fails. DeleteAsync throws if the row no longer exists, so a repeated
        // delete surfaces as an exception, not a failed result.
        if (request.IsDeleted && request.BusinessId > 0)
        { 
            postResult = await DeleteAsync(new() { Id = request.BusinessId }, cancellationToken) 
                ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else if (!request.IsDeleted && request.Data.HasVal())
        {
            if (request.BusinessId > 0)
            {
                // A positive BusinessId overrides the payload's own Id: BusinessId 7 with Data.Id
                // 3 makes the sync target row 7.
                request.Data.Id = request.BusinessId;
            }
            
            var isUpdate = request.Data.Id > 0;
            // If the target row is absent, for example BusinessId 7 when row 7 no longer exists,
            // the data is inserted as a new row instead of updated.
            isUpdate = isUpdate && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
            if (isUpdate)
            {
                // Copies the target Id back so the published result names the row that was
                // updated.
                request.BusinessId = request.Data.Id;
                postResult = await UpdateAsync(request.Data, cancellationToken) 
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) 
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var (isOk, businessId) =await AddAsync(request.Data, cancellationToken);
                if (isOk)
                {
                    // BusinessId is replaced only after a successful insert, so the result sent
                    // back carries the new row's Id; on failure it keeps its incoming value.
                    request.BusinessId = businessId;
                }
                
                postResult = isOk 
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) 
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }

        // The result, success or failure, is published when the sender supplied a ResultEventId;
        // the method returns whether the sync succeeded.
        if (postResult is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await MessageCenter.PublishSyncResultAsync(request.ResultEventId, postResult, cancellationToken);
        }
        
        return postResult?.SyncStatus == SyncStatus.Success;
    }
    
    /// <summary>
    /// 删除Ams。
    /// </summary>
    [DisplayName("删除Ams")]
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyAmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        // The existence check comes first so a missing row raises D1002 instead of yielding false;
        // a false return can only come from the repository delete itself.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.D1002);
        }

        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }
    /// <summary>
    /// 增加Ams。
    /// </summary>
    /// <param name="request">请求实体</param>
    /// <param name="cancellationToken">取消任务 Token</param>
    /// <returns>添加结果</returns>
    private async Task<(bool, long)> AddAsync(SetAmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }

        // Mapster's Adapt copies matching request properties onto a new entity instance.
        var input = request.Adapt<DataEntity.Ams>();

        var result = false;
        if (input.HasVal())
        {
            // Success needs the insert to report true and the entity to hold a positive Id
            // afterwards; an insert that reports true but leaves Id at 0 yields (false, 0).
            if (await _repository.InsertAsync(input, cancellationToken))
            {
                result = input.Id > 0;
            }
        }

        // Callers receive the Id only with a true flag; any failure, including the mapped entity
        // not passing HasVal, returns (false, 0).
        return (result, result ? input.Id : 0);
    }

    /// <summary>
    /// 修改Ams。
    /// </summary>
    /// <param name="request">请求实体</param>
    /// <param name="cancellationToken">取消任务 Token</param>
    /// <returns>修改结果</returns>
    private async Task<bool> UpdateAsync(SetAmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }

        var input = request.Adapt<DataEntity.Ams>();

        var result = false;
        if (input.HasVal())
        {
            // IgnoreColumns(true, false, false) skips columns whose mapped values are null, so
            // properties missing from the request keep their stored values; success means at least
            // one row was affected.
            result = (await _repository.AsUpdateable(input)
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken)) > 0;
        }
        
        return result;
    }
}
