/*
 * Manages AmsTemplateAccount rows through a SqlSugar repository with paging, full listing, lookup
 * by Id, upsert, delete and sync operations. Writes from SetAsync and SyncAsync go to update only
 * when a positive Id is found in the table, and otherwise to insert. The private AddAsync and
 * UpdateAsync map each request onto the entity with Mapster's Adapt. SyncAsync is marked
 * NonAction, so it is not routed as an action; it can overwrite BusinessId and Data.Id on the
 * incoming request before publishing a SyncResult via MessageCenter. A null request raises D1001
 * in the get, set, delete, add and update paths, and deleting an absent row raises D1002.
 */
using System.ComponentModel;
using RenneVik.CAP;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsTemplateAccount服务类。
/// </summary>
[Description("AmsTemplateAccount服务类")]
[DisplayName("AmsTemplateAccount服务类")]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[ApiExplorerSettings(IgnoreApi = true)]
public class AmsTemplateAccountService : BaseService, IAmsTemplateAccountService
{
    private readonly IServiceProvider _provider;
    /// <summary>
    /// All reads and writes of this service use this repository; its IsAnyAsync checks decide
    /// between the update and insert paths.
    /// </summary>
    private readonly ISqlSugarRepository<DataEntity.AmsTemplateAccount> _repository;
    public AmsTemplateAccountService(IServiceProvider provider, ISqlSugarRepository<DataEntity.AmsTemplateAccount> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }
    
    /// <summary>
    /// 获取AmsTemplateAccount分页列表。
    /// </summary>
    [DisplayName("获取AmsTemplateAccount分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    public virtual async Task<IPagedList<AmsTemplateAccountItemResponse>> PageAsync(PageAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // OrderBuilder sets the ordering from the request, which then also chooses the page; rows
        // are projected to AmsTemplateAccountItemResponse.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<DataEntity.AmsTemplateAccount, AmsTemplateAccountItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取AmsTemplateAccount列表。
    /// </summary>
    [DisplayName("获取AmsTemplateAccount列表")]
    [ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    public virtual async Task<IEnumerable<AmsTemplateAccountItemResponse>> GetListAsync(ListAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // Returns all rows ordered by CreateTime descending; nothing in the request narrows the
        // query.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.CreateTime)
            .Select<AmsTemplateAccountItemResponse>()
            .ToListAsync(cancellationToken);
    }
    
    /// <summary>
    /// 获取单条AmsTemplateAccount对象实例。
    /// </summary>
    [DisplayName("获取单条AmsTemplateAccount对象实例")]
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    public virtual Task<AmsTemplateAccountResponse> GetAsync([FromQuery] KeyAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        // Filters on the exact Id and projects into AmsTemplateAccountResponse, handing back the
        // query task without awaiting it.
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<AmsTemplateAccountResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置AmsTemplateAccount。
    /// </summary>
    [DisplayName("设置AmsTemplateAccount")]
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    public virtual async Task<bool> SetAsync(SetAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        var result = false;
        // Both conditions must hold for an update: Id 0 always inserts, and Id 12 with no stored
        // row 12 falls through to AddAsync instead of failing.
        var isUpdate = request.Id > 0;
        isUpdate = isUpdate && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Item1 is the success flag; the Id produced by the insert is discarded here.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }

    /// <summary>
    /// 同步AmsTemplateAccount。
    /// </summary>
    [DisplayName("同步AmsTemplateAccount")]
    [NonAction]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetAmsTemplateAccountRequest> request, CancellationToken cancellationToken = default)
    {
        // Preset to failure so that a request with no delete flag and no data ends here as a
        // failure.
        var postResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // Deletion requires a positive BusinessId; with BusinessId 0 a delete flag changes nothing
        // and fails. DeleteAsync throws D1002 when the row is already gone, so a
        // repeated delete raises rather than reporting a failed result.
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
                // When BusinessId is positive it replaces the payload's Id, so BusinessId 9 with
                // Data.Id 4 targets row 9.
                request.Data.Id = request.BusinessId;
            }
            
            var isUpdate = request.Data.Id > 0;
            // A target Id whose row is gone, such as 9 after row 9 was deleted, sends the data
            // down the insert path rather than the update path.
            isUpdate = isUpdate && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
            if (isUpdate)
            {
                // Writes the target Id back onto the request so the published SyncResult
                // identifies the updated row.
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
                    // Only a successful insert replaces BusinessId, so the published result
                    // carries the newly created Id; after a failed insert the incoming BusinessId
                    // is reported unchanged.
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
    /// 删除AmsTemplateAccount。
    /// </summary>
    [DisplayName("删除AmsTemplateAccount")]
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }
        
        // Checking existence before deleting means an absent row surfaces as D1002 rather than
        // false; false can only come from the repository's own delete call.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.D1002);
        }

        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }
    /// <summary>
    /// 增加AmsTemplateAccount。
    /// </summary>
    /// <param name="request">请求实体</param>
    /// <param name="cancellationToken">取消任务 Token</param>
    /// <returns>添加结果</returns>
    private async Task<(bool, long)> AddAsync(SetAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }

        // Adapt builds a new entity from the request by copying properties with matching names.
        var input = request.Adapt<DataEntity.AmsTemplateAccount>();

        var result = false;
        if (input.HasVal())
        {
            // Both the insert must return true and the entity's Id must be positive afterwards; a
            // true insert that leaves Id at 0 still reports (false, 0).
            if (await _repository.InsertAsync(input, cancellationToken))
            {
                result = input.Id > 0;
            }
        }

        // The Id is paired only with a true flag, so any failure, including a mapped entity that
        // does not pass HasVal, gives (false, 0).
        return (result, result ? input.Id : 0);
    }

    /// <summary>
    /// 修改AmsTemplateAccount。
    /// </summary>
    /// <param name="request">请求实体</param>
    /// <param name="cancellationToken">取消任务 Token</param>
    /// <returns>修改结果</returns>
    private async Task<bool> UpdateAsync(SetAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D1001);
        }

        var input = request.Adapt<DataEntity.AmsTemplateAccount>();

        var result = false;
        if (input.HasVal())
        {
            // With IgnoreColumns(true, false, false) null-valued columns are left out of the
            // update, so fields not supplied keep their stored values; one or more affected rows
            // counts as success.
            result = (await _repository.AsUpdateable(input)
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken)) > 0;
        }
        
        return result;
    }
}
