/*
 * Provides paging, listing, single reads, create-or-update, delete and sync for SmsReceivers rows,
 * all through one SqlSugar repository. Reads project entities straight into response types.
 * SetAsync and SyncAsync both pick between the private AddAsync and UpdateAsync by checking
 * whether a row with the target Id exists. SyncAsync is not an HTTP action: it may rewrite the
 * request's Data.Id and BusinessId before writing, then publishes a SyncResult through
 * MessageCenter. Deletes in both paths go through DeleteAsync, which throws when the row is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Abstraction;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.DataAccess.SqlSugar;
using Microsoft.AspNetCore.Mvc;
using Furion.DynamicApiController;
using RenneVik.Request;
using RenneVik.Enums;
using Furion.FriendlyException;
using RenneVik.CAP;
using Mapster;
using SqlSugar;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 短信接收者服务类
/// </summary>
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[Description("短信接收者服务类")]
[DisplayName("短信接收者服务类")]
public class SmsReceiversService : BaseService, IDynamicApiController, ISmsReceiversService
{
    private readonly System.IServiceProvider _provider;
    /// <summary>
    /// Every query and write in this service goes through this repository; requests are mapped to
    /// entities with Mapster before writing.
    /// </summary>
    private readonly ISqlSugarRepository<SmsReceivers> _repository;
	
	/// <summary>
    /// <inheritdoc cref="SmsReceiversService"/>
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public SmsReceiversService(System.IServiceProvider provider, ISqlSugarRepository<SmsReceivers> repository) : base(provider) 
    { 
		_provider = provider;
        _repository = repository;
    }

	/// <summary>
    /// 获取短信接收者分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns></returns>
	[ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    [DisplayName("获取短信接收者分页列表")]
    public virtual async Task<IPagedList<SmsReceiversItemResponse>> PageAsync(PageSmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // The request's ordering is applied before the paged fetch, so which rows land on each
        // page depends on it.
        return await _repository.AsQueryable()
			.OrderBuilder(request)
            .ToPagedListAsync<SmsReceivers, SmsReceiversItemResponse>(request, cancellationToken);
    }

	/// <summary>
    /// 获取短信接收者列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns></returns>
	[ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    [DisplayName("获取短信接收者列表")]
    public virtual async Task<IEnumerable<SmsReceiversItemResponse>> GetListAsync(ListSmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every row projected to item responses, with no paging and no explicit order.
        return await _repository.AsQueryable()
			.Select<SmsReceiversItemResponse>()
            .ToListAsync(cancellationToken);
    }

	/// <summary>
    /// 获取单条短信接收者对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。<inheritdoc/></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条短信接收者对象实例")]
    public virtual Task<SmsReceiversResponse> GetAsync([FromQuery] KeySmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
		// A null request is rejected before any query; otherwise the first row with a matching Id
		// is projected to a response.
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<SmsReceiversResponse>()
            .FirstAsync(cancellationToken);
    }

	/// <summary>
    /// 设置短信接收者
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置短信接收者")]
    public virtual async Task<bool> SetAsync(SetSmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var isExist = false;
        // An Id of zero or below skips the lookup and inserts, and a positive Id that matches no
        // row also inserts. Only AddAsync's success flag is returned, so a newly assigned Id is
        // not passed back to the caller.
        if(request.Id > 0)
        {
            isExist = await _repository.IsAnyAsync(x => x.Id==request.Id, cancellationToken);
        }
        if (isExist) return await UpdateAsync(request, cancellationToken);
        else return (await AddAsync(request, cancellationToken)).Item1;
    }

	/// <summary>
    /// 同步短信接收者
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [NonAction]
    [DisplayName("同步短信接收者")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetSmsReceiversRequest> request, CancellationToken cancellationToken = default)
	{
		// Failure is the default, so any request that reaches neither write branch reports
		// failure.
		var result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		// Deletion needs a positive BusinessId; a delete flag without one changes nothing
		// and fails.
		if(request.IsDeleted && request.BusinessId > 0)
		{
			 // If no row has this BusinessId, DeleteAsync throws, so this path ends in an
			 // exception and nothing is published.
			 result = await DeleteAsync(new KeySmsReceiversRequest{Id = request.BusinessId}, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		}
        else if(!request.IsDeleted && request.Data.HasVal())
        {
            // A positive BusinessId replaces the Id carried in the data, so the write targets the
            // row the sender already knows; for example BusinessId 9 with Data.Id 3 updates or
            // inserts against Id 9.
            if(request.BusinessId > 0)
            {
                request.Data.Id = request.BusinessId;
            }
            var isExist = false;
            if(request.Data.Id > 0)
            {
                isExist = await _repository.IsAnyAsync(x => x.Id==request.Data.Id, cancellationToken);
            }
            if(isExist)
            {
                // BusinessId is set from the matched Id so the result names the updated row; for
                // example BusinessId 0 with Data.Id 5 and row 5 present reports BusinessId 5.
                request.BusinessId = request.Data.Id;
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var (isAdd, id) = await AddAsync(request.Data, cancellationToken);
                // After a failed insert, BusinessId keeps its incoming value, and that value goes
                // into the failure result.
                if(isAdd) request.BusinessId = id;
                result = isAdd ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }
        
        // The result, success or failure, is published when the sender supplied a ResultEventId;
        // the method returns whether the sync succeeded.
        if (result is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await MessageCenter.PublishSyncResultAsync(request.ResultEventId,  result, cancellationToken);
        }
        return result?.SyncStatus == SyncStatus.Success;
    }
    /// <summary>
    /// 删除短信接收者
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除短信接收者")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeySmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
		// The existence check turns a missing Id into error D1005 instead of a false return;
		// otherwise the result is whatever the repository delete reports.
		var isExist = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if(!isExist) throw Oops.Oh(ErrorCode.D1005);
        
		return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// Maps the request to a new entity and inserts it. Returns (true, Id) only when the insert
    /// succeeds and the entity's Id is positive afterwards; any other outcome, including an entity
    /// that fails HasVal, yields (false, 0).
    /// </summary>
    private async Task<(bool,long)> AddAsync(SetSmsReceiversRequest request, CancellationToken cancellationToken = default) 
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var entity = request.Adapt<SmsReceivers>();
		var result = false;
        if(entity.HasVal())
        {
            var response = await _repository.InsertAsync(entity, cancellationToken);
            if (response) result = entity.Id > 0;
        }
		return (result, result ? entity.Id : 0);
    }
    
	/// <summary>
	/// Updates by key; IgnoreColumns(true, ...) skips null properties, so fields left null in the
	/// request keep their stored values. Success means at least one row was affected.
	/// </summary>
	private async Task<bool> UpdateAsync(SetSmsReceiversRequest request, CancellationToken cancellationToken = default) 
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var entity = request.Adapt<SmsReceivers>();
		var result = false;
        if(entity.HasVal())
        {
			result = await _repository.AsUpdateable(entity)
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken) > 0;
        }
		return result;
    }
}
