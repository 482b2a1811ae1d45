/*
 * Provides paging, listing, single-record lookup, insert-or-update, delete and message-driven sync
 * over one SqlSugar table of AmsTemplates rows. SetAsync and SyncAsync each choose between insert
 * and update: a positive Id must also match an existing row to count as an update. They hand the
 * write to the private AddAsync and UpdateAsync, which map the request onto a new entity with
 * Mapster. SyncAsync reuses DeleteAsync for deletions, writes the resulting primary key back into
 * the request, and can publish the outcome through MessageCenter. The injected repository is the
 * only state, so nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using SqlSugar;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Response;
using RenneVik.PushMessage.Request;
using RenneVik;
using RenneVik.CAP;
using RenneVik.Enums;
using RenneVik.Request;
using RenneVik.DataAccess.SqlSugar;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsTemplates服务类
/// </summary>
[Description("AmsTemplates服务类")]
[DisplayName("AmsTemplates服务类")]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[ApiExplorerSettings(IgnoreApi = true)]
public class AmsTemplatesService : BaseService, IAmsTemplatesService
{
	private readonly IServiceProvider _provider;
	/// <summary>
	/// Source of every query and write in this class; each operation goes to it directly.
	/// </summary>
	private readonly ISqlSugarRepository<RenneVik.PushMessage.DataEntity.AmsTemplates> _repository;

	public AmsTemplatesService(IServiceProvider provider,
		ISqlSugarRepository<RenneVik.PushMessage.DataEntity.AmsTemplates> repository
		) : base(provider)
	{
		_provider = provider;
		_repository = repository;
	}
	#region GetListAsync

	/// <summary>
	/// 获取AmsTemplates分页列表
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("获取AmsTemplates分页列表")]
	[ApiDescriptionSettings(Name = "page")]
	[HttpPost]
	public virtual async Task<IPagedList<AmsTemplatesItemResponse>> PageAsync(PageAmsTemplatesRequest request,CancellationToken cancellationToken = default)
	{
		// OrderBuilder builds the ordering from the request, with the "Id" column name passed
		// alongside it; ToPagedListAsync also receives the request and maps the rows to
		// AmsTemplatesItemResponse.
		var query = _repository.AsQueryable()
            .OrderBuilder(request, "", "Id")
            ;
        
        return await query.ToPagedListAsync<RenneVik.PushMessage.DataEntity.AmsTemplates, AmsTemplatesItemResponse>(request, cancellationToken);
    }
	
	/// <summary>
	/// 获取AmsTemplates列表
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("获取AmsTemplates列表")]
	[ApiDescriptionSettings(Name = "list")]
	[HttpPost]
	public virtual async Task<IEnumerable<AmsTemplatesItemResponse>> GetListAsync(ListAmsTemplatesRequest request, CancellationToken cancellationToken = default)
	{		var query = _repository.AsQueryable()
		                       .OrderByDescending(x => x.ModifyTime)
		                       .Select<AmsTemplatesItemResponse>();
		
		// The request is not used to filter, so this returns every row in the table, most recent
		// ModifyTime first.
		return await query.ToListAsync(cancellationToken);
        }

	#endregion GetListAsync

	#region GetAsync

	/// <summary>
	/// 获取单条AmsTemplates对象实例
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("获取单条AmsTemplates对象实例")]
	[ApiDescriptionSettings(Name = "Get")]
	[HttpGet]
	public virtual async Task<AmsTemplatesResponse> GetAsync([FromQuery] KeyAmsTemplatesRequest request,CancellationToken cancellationToken = default)
	{
		// A null request is rejected with ErrorCode.D1000 before any database call; SetAsync,
		// DeleteAsync, AddAsync and UpdateAsync open with the same guard.
		if (request is null)
		    throw Oops.Oh(ErrorCode.D1000);

			
		// SqlSugar's FirstAsync yields null when no row has this Id, so a missing record comes
		// back as null rather than as the D2000 error that DeleteAsync throws.
		var response = await _repository.AsQueryable()
		                                 .Where(x => x.Id == request.Id)
		                            .Select<AmsTemplatesResponse>()
		                            .FirstAsync(cancellationToken);
		
		return response;

	}

	#endregion

	#region SetAsync

	/// <summary>
	/// 设置AmsTemplates
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("设置AmsTemplates")]
	[ApiDescriptionSettings(Name = "Set")]
	[HttpPost]
	public virtual async Task<bool> SetAsync(SetAmsTemplatesRequest request, CancellationToken cancellationToken =			default)
	{
		if (request is null)
		    throw Oops.Oh(ErrorCode.D1000);

		bool result = false;
		// An Id of zero or less always means insert. A positive Id means update only if that row
		// still exists, so Id 42 with no row 42 falls through to AddAsync.
		bool isUpdated = request.Id > 0;
		if (isUpdated)
		{
			isUpdated = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
		}

		// Only the success flag of AddAsync is returned here; the generated key is dropped,
		// whereas SyncAsync keeps it.
		if (isUpdated)
			result = await this.UpdateAsync(request, cancellationToken);
		else
			result = (await this.AddAsync(request, cancellationToken)).Item1;

		return result;
	}

	/// <summary>
	/// 同步AmsTemplates
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[NonAction]
	[DisplayName("同步AmsTemplates")]
	public virtual async Task<bool> SyncAsync(SyncRequest<SetAmsTemplatesRequest> request, CancellationToken cancellationToken = default)
	{
		// Starting from Fail means a request that neither deletes nor carries Data, such as
		// IsDeleted false with null Data, returns false and reports failure.
		SyncResult syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		// A delete needs a positive BusinessId; a delete flag with BusinessId zero changes
		// nothing and fails.
		if (request.IsDeleted && request.BusinessId > 0)
		{
			// DeleteAsync throws D2000 when the row is absent, so deleting a record that is
			// already gone leaves SyncAsync as an exception, not as a Fail result.
			syncResult = await this.DeleteAsync(new KeyAmsTemplatesRequest { Id = request.BusinessId }, cancellationToken)  ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
		}
		else if (!request.IsDeleted && request.Data.HasVal())
		{
			if (request.BusinessId > 0)
			{
				// A positive BusinessId overrides whatever Id the payload carries; when BusinessId
				// is zero or less, the payload's own Id decides.
				request.Data.Id = request.BusinessId;
			}
			bool isUpdated = request.Data.Id > 0;
			if (isUpdated)
			{
				// This is the same choice as in SetAsync. Example: BusinessId 0 and Data.Id 7
				// updates row 7 if it exists and otherwise inserts.
				isUpdated = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
			}
			if (isUpdated)
			{
				// BusinessId is set to the key actually updated, so the Success or Fail result
				// carries it.
				request.BusinessId = request.Data.Id;
				syncResult = await this.UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
			}
			else
			{
				// On a successful insert the new key replaces BusinessId; on failure BusinessId
				// keeps its earlier value, which the Fail result then reports.
				var (result, pkID) = await this.AddAsync(request.Data, cancellationToken);
				if (result)
				{
					request.BusinessId = pkID;
				}
				syncResult = result ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
			}
		}
		// The result, success or failure, is published when the sender supplied a ResultEventId;
		// the method returns whether the sync succeeded.
		if (syncResult is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
		{
			await MessageCenter.PublishSyncResultAsync(request.ResultEventId,syncResult,cancellationToken);
		}
		return syncResult?.SyncStatus == Enums.SyncStatus.Success;
	}

	#endregion

	#region DeleteAsync

	/// <summary>
	/// 删除AmsTemplates
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("删除AmsTemplates")]
	[ApiDescriptionSettings(Name = "Delete")]
	[HttpDelete]
	public virtual async Task<bool> DeleteAsync([FromQuery] KeyAmsTemplatesRequest request,CancellationToken cancellationToken = default)
	{
		if (request is null)
		    throw Oops.Oh(ErrorCode.D1000);

			
		// Checking existence first makes a missing Id throw ErrorCode.D2000, so a false return can
		// only come from the repository delete itself.
		if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
		    throw Oops.Oh(ErrorCode.D2000);
		
		bool result= await _repository.DeleteAsync(x => x.Id == request.Id,cancellationToken);

		return result;
	}
	
	#endregion

	#region 私有方法

	/// <summary>
	/// 新增操作
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	private async Task<(bool, long)> AddAsync(SetAmsTemplatesRequest request, CancellationToken cancellationToken = default)
	{
		if (request is null)
		    throw Oops.Oh(ErrorCode.D1000);

        bool result = false;
        // Mapster copies properties with matching names from the request onto a new entity
        // instance, which is what gets inserted.
        var input = request.Adapt<RenneVik.PushMessage.DataEntity.AmsTemplates>();
		if (input.HasVal())
		{
			if (await _repository.InsertAsync(input,cancellationToken))
			{
				// Success needs both a true insert result and a positive Id on the entity
				// afterwards, so the insert must write the generated key back into input;
				// otherwise the pair is (false, 0).
				result = input.Id > 0;
			}
		}
		return (result, result ? input.Id : 0);
	}

	/// <summary>
	/// 修改操作
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	private async Task<bool> UpdateAsync(SetAmsTemplatesRequest request,CancellationToken cancellationToken = default)
	{
		if (request is null)
		    throw Oops.Oh(ErrorCode.D1000);

        bool result = false;
        var input = request.Adapt<RenneVik.PushMessage.DataEntity.AmsTemplates>();
		if (input.HasVal())
		{
			// In SqlSugar, the first IgnoreColumns argument leaves null-valued properties out of
			// the UPDATE, so fields the request leaves null keep their stored values. The third
			// argument is false, so values such as 0 or false are still written. Success means at
			// least one row was affected.
			if (await  _repository.AsUpdateable(input).IgnoreColumns(true,false,false).ExecuteCommandAsync(cancellationToken) > 0)
			{
				result = true;
			}
		}
		return result;
	}

	#endregion
}
