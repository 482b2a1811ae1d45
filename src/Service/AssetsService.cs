/*
 * Serves stored account asset records: paged and full listings, single lookup by Id, set (insert
 * or update), delete, and a sync entry point that handles records arriving as sync requests. Set
 * and sync first resolve which existing row a request targets, either by its Id or by its OwnerId
 * and ProjectId pair, and then hand off to the private add or update helpers. Those helpers reject
 * any second row with the same OwnerId and ProjectId pair, so each pair stays on one row. Sync
 * builds a SyncResult for the outcome and publishes it through the CAP message center when the
 * request names a result event.
 */
using RenneVik.DataAccess.SqlSugar;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel;
using Furion.FriendlyException;
using System.Collections.Concurrent;
using Mapster;
using SqlSugar;
using RenneVik.Request;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 账户资产服务类
/// </summary>
[Description("账户资产服务类")]
[DisplayName("账户资产服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class AssetsService : BaseService, IAssetsService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<Assets> _repository;
    public AssetsService(IServiceProvider provider,
        ISqlSugarRepository<Assets> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    /// 获取满足条件的账户资产的分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取账户资产分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    public virtual async Task<IPagedList<AssetsItemResponse>> PageAsync(PageAssetsRequest request,
        CancellationToken cancellationToken = default)
    {
        // Sorting is applied from the request through OrderBuilder before the page is cut and each
        // entity is projected into AssetsItemResponse.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<Assets, AssetsItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取满足条件的账户资产的列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取账户资产列表")]
    [ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    public virtual async Task<IEnumerable<AssetsItemResponse>> GetListAsync(ListAssetsRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every row, newest CreateTime first, projected into AssetsItemResponse.
        return await _repository.AsQueryable().OrderByDescending(x => x.CreateTime)
            .Select<AssetsItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条账户资产对象实例")]
    public virtual Task<AssetsResponse> GetAsync([FromQuery] KeyAssetsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(Enums.ErrorCode.D1000);
        }

        return _repository.AsQueryable().Where(x => x.Id == request.Id)
            .Select<AssetsResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
	/// 设置账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置账户资产")]
    public virtual async Task<bool> SetAsync(SetAssetsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(Enums.ErrorCode.D1000);
        }
        // Holds whichever result the update or add branch reports, and is returned as is.
        var isAllAdd = false;

        //根据归属ID和项目ID是否设置了值来判断是否查询该对象的ID
        if (request.Id == 0 && request.OwnerId.HasVal() && request.ProjectId.HasVal())
        {
            // A caller may send Id 0 with only the owner and project set. The Id of the row
            // already holding that pair is looked up here, so the request updates that row instead
            // of being rejected as a duplicate by AddAsync.
            request.Id = await _repository.AsQueryable().Where(x => x.OwnerId == request.OwnerId && x.ProjectId == request.ProjectId).Select(x => x.Id).FirstAsync(cancellationToken);
        }

        //根据ID不为0 判断是否存在 存在则执行修改操作
        var isAdd = request.Id > 0;
        // A positive Id alone is not enough to update. The row must still exist, otherwise the
        // request falls through to an insert.
        if (isAdd)
        {
            isAdd = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        }

        if (isAdd)
        {
            // UpdateAsync throws D1009 if a different row already has this OwnerId and ProjectId
            // pair.
            isAllAdd = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag of the add is used here; the new Id is dropped.
            var result = await AddAsync(request, cancellationToken);
            isAllAdd = result.Result;
        }
        return isAllAdd;
    }

    /// <summary>
    /// 账户资产同步方法
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [NonAction]
    [DisplayName("同步账户资产")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetAssetsRequest> request, CancellationToken cancellationToken = default)
    {
        // Starts as a failure, so a request that is not deleted and has no Data, or is deleted
        // with BusinessId 0, reports failure.
        var syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

        if (request.IsDeleted && request.BusinessId > 0)
        {
            // DeleteAsync throws D1002 when the row is absent. The exception then leaves this
            // method before any result is published.
            syncResult = await DeleteAsync(new KeyAssetsRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else if (!request.IsDeleted && request.Data.HasVal())
        {
            if (request.BusinessId > 0)
            {
                // BusinessId, when positive, is taken as the local row Id for the incoming data.
                request.Data.Id = request.BusinessId;
            }

            //根据归属ID和项目ID是否设置了值来判断是否查询该对象的ID
            var isAdd = request.Data.OwnerId.HasVal() && request.Data.ProjectId.HasVal();
            if (isAdd)
            {
                isAdd = await _repository.IsAnyAsync(x => x.OwnerId == request.Data.OwnerId && x.ProjectId == request.Data.ProjectId, cancellationToken);
            }
            if (isAdd)
            {
                // The row matching the owner and project pair wins over any Id taken from
                // BusinessId. For example, BusinessId 5 with the pair stored on row 9 gives
                // Data.Id 9 and BusinessId 9, and row 9 is updated.
                request.Data.Id = await _repository.AsQueryable().Where(x => x.OwnerId == request.Data.OwnerId && x.ProjectId == request.Data.ProjectId).Select(x => x.Id).FirstAsync(cancellationToken);
                if (request.Data.Id > 0)
                {
                    request.BusinessId = request.Data.Id;
                }
            }

            //根据ID不为0 判断是否存在 存在则执行修改操作
            isAdd = request.Data.Id > 0;
            if (isAdd)
            {
                // This repeats the existence check because Data.Id may have come from BusinessId
                // without any lookup.
                isAdd = await _repository.IsAnyAsync(x => x.Id == (request.Data.Id), cancellationToken);
            }

            if (isAdd)
            {
                // BusinessId is set to the updated row so the published result names the local
                // record.
                request.BusinessId = request.Data.Id;
                syncResult = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var result = await AddAsync(request.Data, cancellationToken);
                if (result.Result)
                {
                    // On a successful insert, BusinessId carries the newly assigned Id back in the
                    // sync result.
                    request.BusinessId = result.Id;
                }
                syncResult = result.Result ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }

        // The result is published only when the request supplies a non-blank result event Id.
        if (syncResult is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await CAP.MessageCenter.PublishSyncResultAsync(request.ResultEventId, syncResult, cancellationToken);
        }
        // True only when the built result has status Success.
        return syncResult?.SyncStatus == Enums.SyncStatus.Success;
    }

    /// <summary>
    /// 删除账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除账户资产")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyAssetsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(Enums.ErrorCode.D1000);
        }

        // An existence check first, so a missing Id raises D1002 instead of a delete that removes
        // nothing.
        var isAny = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if (!isAny)
        {
            throw Oops.Oh(Enums.ErrorCode.D1002);
        }

        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// 添加账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    private async Task<(bool Result, long Id)> AddAsync(SetAssetsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(Enums.ErrorCode.D1000);
        }

        // A new row is refused when any existing row already has the same OwnerId and ProjectId
        // pair.
        var isAny = await _repository.IsAnyAsync(x => x.OwnerId == request.OwnerId && x.ProjectId == request.ProjectId, cancellationToken);
        if (isAny)
        {
            throw Oops.Oh(Enums.ErrorCode.D1009);
        }

        var entity = request.Adapt<Assets>();
        var isAll = false;
        if (entity.HasVal())
        {
            if (await _repository.InsertAsync(entity, cancellationToken))
            {
                // Success needs both a true insert result and a positive Id on the entity
                // afterwards. Otherwise the method returns (false, 0).
                isAll = entity.Id > 0;
            }
        }
        return (isAll, isAll ? entity.Id : 0);
    }

    /// <summary>
    /// 修改账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    private async Task<bool> UpdateAsync(SetAssetsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(Enums.ErrorCode.D1000);
        }

        //查找是否有重复值 剔除自身
        var isAny = await _repository.IsAnyAsync(x => x.OwnerId == request.OwnerId && x.ProjectId == request.ProjectId && x.Id != request.Id, cancellationToken);
        if (isAny)
        {
            throw Oops.Oh(Enums.ErrorCode.D1009);
        }

        var entity = request.Adapt<Assets>();
        var isAll = false;
        if (entity.HasVal())
        {
            // IgnoreColumns(true) leaves out columns whose value is null, so properties left null
            // in the request keep their stored values. Success means at least one row was
            // affected, so an Id that matches nothing yields false.
            isAll = await _repository.AsUpdateable(entity).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken) > 0;
        }
        return isAll;
    }
}
