/*
 * Provides paging, listing, single reads, create-or-update, delete and sync for Sms rows through
 * one SqlSugar repository. Reads project entities into response types. SetAsync and SyncAsync
 * route each write to AddAsync or UpdateAsync depending on whether a row with the target Id
 * already exists. SyncAsync handles sync messages instead of HTTP calls: it resolves the target Id
 * from BusinessId or the data, writes or deletes, and publishes the outcome through MessageCenter
 * when a result event is named.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using RenneVik.PushMessage.DataEntity;
using Microsoft.AspNetCore.Mvc;
using Furion.DynamicApiController;
using RenneVik.Request;
using RenneVik.Enums;
using Furion.FriendlyException;
using RenneVik.CAP;
using Mapster;
using RenneVik.PushMessage.Abstraction;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.DataAccess.SqlSugar;
using SqlSugar;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 短信服务类
/// </summary>
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[Description("短信服务类")]
[DisplayName("短信服务类")]
public class SmsService : BaseService, IDynamicApiController, ISmsService
{
    private readonly System.IServiceProvider _provider;
    /// <summary>
    /// Single data source for every read and write in this service.
    /// </summary>
    private readonly ISqlSugarRepository<Sms> _repository;
	
	/// <summary>
    /// <inheritdoc cref="SmsService"/>
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public SmsService(System.IServiceProvider provider, ISqlSugarRepository<Sms> repository) : base(provider) 
    { 
		_provider = provider;
        _repository = repository;
    }

	/// <summary>
    /// 获取短信分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns></returns>
	[ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    [DisplayName("获取短信分页列表")]
    public virtual async Task<IPagedList<SmsItemResponse>> PageAsync(PageSmsRequest request, CancellationToken cancellationToken = default)
    {
        // Ordering taken from the request is applied before paging, so page contents follow that
        // order.
        return await _repository.AsQueryable()
			.OrderBuilder(request)
            .ToPagedListAsync<Sms, SmsItemResponse>(request, cancellationToken);
    }

	/// <summary>
    /// 获取短信列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns></returns>
	[ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    [DisplayName("获取短信列表")]
    public virtual async Task<IEnumerable<SmsItemResponse>> GetListAsync(ListSmsRequest request, CancellationToken cancellationToken = default)
    {
        // Every message is returned, newest CreateTime first, with no paging.
        return await _repository.AsQueryable().OrderByDescending(x=>x.CreateTime)
            .Select<SmsItemResponse>()
            .ToListAsync(cancellationToken);
    }

	/// <summary>
    /// 获取单条短信对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。<inheritdoc/></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条短信对象实例")]
    public virtual Task<SmsResponse> GetAsync([FromQuery] KeySmsRequest request, CancellationToken cancellationToken = default)
    {
		// A null request is rejected up front; otherwise the first row with the requested Id is
		// projected to a response.
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<SmsResponse>()
            .FirstAsync(cancellationToken);
    }

	/// <summary>
    /// 设置短信
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置短信")]
    public virtual async Task<bool> SetAsync(SetSmsRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var isExist = false;
        // Non-positive Ids go straight to insert, and a positive Id with no matching row inserts
        // as well. The caller gets only the success flag, not the new Id.
        if(request.Id > 0)
        {
            isExist = await _repository.IsAnyAsync(x => x.Id==request.Id, cancellationToken);
        }
        if (isExist) return await UpdateAsync(request, cancellationToken);
        else return (await AddAsync(request, cancellationToken)).Item1;
    }

	/// <summary>
    /// 同步短信
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [NonAction]
    [DisplayName("同步短信")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetSmsRequest> request, CancellationToken cancellationToken = default)
	{
		// Starts as a failure so that a request with neither a delete flag nor data reports
		// failure.
		var result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		// Deletion needs a positive BusinessId; without one, a delete flag changes nothing
		// and fails.
		if(request.IsDeleted && request.BusinessId > 0)
		{
			 // A BusinessId with no matching row makes DeleteAsync throw, so nothing is published
			 // for that case.
			 result = await DeleteAsync(new KeySmsRequest{Id = request.BusinessId}, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		}
        else if(!request.IsDeleted && request.Data.HasVal())
        {
            // BusinessId takes priority over the data's own Id; for example BusinessId 4 and
            // Data.Id 11 targets row 4.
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
                // The matched Id is copied into BusinessId so the success or failure result
                // reports the row the update was aimed at.
                request.BusinessId = request.Data.Id;
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var (isAdd, id) = await AddAsync(request.Data, cancellationToken);
                // The id assigned on insert becomes BusinessId, so the sender learns which row now
                // stores its record; on failure the incoming BusinessId is reported unchanged.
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
    /// 删除短信
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken">取消异步操作的通知。</param>
    /// <returns>bool</returns>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除短信")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeySmsRequest request, CancellationToken cancellationToken = default)
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
		// A missing Id raises D1005 instead of returning false, so callers see false only when the
		// repository delete itself reports no success.
		var isExist = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if(!isExist) throw Oops.Oh(ErrorCode.D1005);
        
		return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// Returns (true, Id) only when the insert succeeds and the mapped entity has a positive Id
    /// afterwards; an empty mapping, a failed insert or a non-positive Id all give (false, 0).
    /// </summary>
    private async Task<(bool,long)> AddAsync(SetSmsRequest request, CancellationToken cancellationToken = default) 
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var entity = request.Adapt<Sms>();
		var result = false;
        if(entity.HasVal())
        {
            var response = await _repository.InsertAsync(entity, cancellationToken);
            if (response) result = entity.Id > 0;
        }
		return (result, result ? entity.Id : 0);
    }
    
	/// <summary>
	/// Null properties are excluded from the update by IgnoreColumns(true, ...), so only supplied
	/// fields overwrite stored values; the result is true when at least one row changed.
	/// </summary>
	private async Task<bool> UpdateAsync(SetSmsRequest request, CancellationToken cancellationToken = default) 
    {
		if (request is null) throw Oops.Oh(ErrorCode.D1009);
        var entity = request.Adapt<Sms>();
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
