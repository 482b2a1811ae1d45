/*
 * Provides create, read, update, delete and sync operations for VideoRoomReceivers rows through a
 * SqlSugar repository, exposed as Furion dynamic API endpoints. Reads query the repository and
 * project rows straight into response types. Writes go through SetAsync or SyncAsync, which call
 * the private UpdateAsync when the target Id already exists and AddAsync otherwise. SyncAsync also
 * reuses DeleteAsync, writes the affected key back onto the sync request, and publishes a
 * SyncResult through MessageCenter.
 */
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.Collections.Concurrent;
using System.ComponentModel;
using RenneVik.CAP;
using RenneVik.DataAccess.SqlSugar;
using RenneVik.Enums;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.PushMessage.Service;

/// <summary>
///     VideoRoomReceivers服务类
/// </summary>
[Description("VideoRoomReceivers服务类")]
[DisplayName("VideoRoomReceivers服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class VideoRoomReceiversService : BaseService, IDynamicApiController, IVideoRoomReceiversService, ITransient
{
   private readonly IServiceProvider _provider;
   /// <summary>
   /// Every query, insert, update and delete in this class goes through this repository.
   /// </summary>
   private readonly ISqlSugarRepository<VideoRoomReceivers> _repository;

   public VideoRoomReceiversService(IServiceProvider provider,
      ISqlSugarRepository<VideoRoomReceivers> repository) : base(provider)
   {
      _provider = provider;
      _repository = repository;
   }

   /// <summary>
   /// 获取VideoRoomReceivers分页列表
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取VideoRoomReceivers分页列表")]
   [ApiDescriptionSettings(Name = "page")]
   [HttpPost]
   public virtual async Task<IPagedList<VideoRoomReceiversItemResponse>> PageAsync(PageVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      // The query is handed unsorted, together with the request, to the OrderBuilder and
      // ToPagedListAsync helpers, which apply the ordering and the paging.
      return await _repository.AsQueryable()
            .OrderBuilder(request, "", "Id", true)
            .ToPagedListAsync<VideoRoomReceivers, VideoRoomReceiversItemResponse>(request, cancellationToken);
   }

   /// <summary>
   /// 获取VideoRoomReceivers列表
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取VideoRoomReceivers列表")]
   [ApiDescriptionSettings(Name = "list")]
   [HttpPost]
   public virtual async Task<IEnumerable<VideoRoomReceiversItemResponse>> GetListAsync(ListVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
       // Returns every row, newest CreateTime first, with no filter and no limit, so the result
       // grows with the table.
       return await _repository.AsQueryable()
           .OrderByDescending(x => x.CreateTime)
           .Select<VideoRoomReceiversItemResponse>()
           .ToListAsync(cancellationToken);
   }

   /// <summary>
   /// 获取单条VideoRoomReceivers对象实例
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取单条VideoRoomReceivers对象实例")]
   [ApiDescriptionSettings(Name = "Get")]
   [HttpGet]
   public virtual Task<VideoRoomReceiversResponse> GetAsync([FromQuery] KeyVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      // Oops.Oh creates a Furion friendly exception, so a missing request ends the call with D1000
      // before the query lambda would dereference it.
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      return _repository.AsQueryable()
        .Where(x => x.Id == request.Id)
        .Select<VideoRoomReceiversResponse>()
        .FirstAsync(cancellationToken);
   }

   /// <summary>
   /// 设置VideoRoomReceivers
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("设置VideoRoomReceivers")]
   [ApiDescriptionSettings(Name = "Set")]
   [HttpPost]
   public virtual async Task<bool> SetAsync(SetVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      bool hasAdd = false;

      // An Id of 0 or less always inserts. A positive Id updates only if that row exists, so Id 42
      // with no row 42 falls through to AddAsync.
      bool isUpdate = request.Id > 0;
      if (isUpdate)
         isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

      if (isUpdate)
         hasAdd = await UpdateAsync(request, cancellationToken);
      else
         (hasAdd, _) = await AddAsync(request, cancellationToken);

      // Both paths return only whether the write succeeded; the new key that AddAsync returns is
      // discarded here, unlike in SyncAsync.
      return hasAdd;
   }

   /// <summary>
   /// 同步VideoRoomReceivers
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [NonAction]
   [DisplayName("同步VideoRoomReceivers")]
   public virtual async Task<bool> SyncAsync(SyncRequest<SetVideoRoomReceiversRequest> request, CancellationToken cancellationToken = default)
   {
      // The result starts as a failure, so a request that neither deletes nor carries data reports
      // failure.
      SyncResult? syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

      // Deletion needs a positive BusinessId. With IsDeleted set and BusinessId 0, the request
      // changes nothing and fails.
      if (request.IsDeleted && request.BusinessId > 0)
      {
          // DeleteAsync throws D2004 when no row has this BusinessId, so deleting a missing row
          // ends in an exception and nothing is published.
          bool isDeleted = await DeleteAsync(new KeyVideoRoomReceiversRequest { Id = request.BusinessId }, cancellationToken);
          syncResult = isDeleted ? SyncResult.Success(request.TableName, request.Id, request.BusinessId): SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
      }
      else if (!request.IsDeleted && request.Data.HasVal())
      {
          // A positive BusinessId overrides the payload's Id. For example, BusinessId 7 with
          // Data.Id 3 targets row 7: row 7 is updated if it exists, and a new row is inserted if
          // it does not.
          if(request.BusinessId > 0)
             request.Data.Id = request.BusinessId;

          bool isUpdate = request.Data.Id > 0;
          if (isUpdate)
             isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);

          if (isUpdate)
          {
              request.BusinessId = request.Data.Id;

              bool hasUpdate = await UpdateAsync(request.Data, cancellationToken);
              syncResult = hasUpdate ? SyncResult.Success(request.TableName, request.Id, request.BusinessId): SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
          }
          else
          {
              (bool isAdd, long id) = await AddAsync(request.Data, cancellationToken);
              // After an insert, BusinessId takes the new key so the published result carries it;
              // on failure it keeps its incoming value, which may be 0.
              if (isAdd)
                  request.BusinessId = id;

              syncResult = isAdd ? SyncResult.Success(request.TableName, request.Id, request.BusinessId): SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
          }
      }

      // The result, success or failure, is published when the sender supplied a ResultEventId;
      // the method returns whether the sync succeeded.
      if (syncResult is not null && !string.IsNullOrWhiteSpace(request.ResultEventId))
      {
          await MessageCenter.PublishSyncResultAsync(request.ResultEventId, syncResult, cancellationToken);
      }

      return syncResult?.SyncStatus == SyncStatus.Success;
   }

   /// <summary>
   /// 删除VideoRoomReceivers
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("删除VideoRoomReceivers")]
   [ApiDescriptionSettings(Name = "Delete")]
   [HttpDelete]
   public virtual async Task<bool> DeleteAsync([FromQuery] KeyVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      // The existence check turns a missing row into an exception rather than a false return, so
      // false can only come from the delete call itself.
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
          throw Oops.Oh(ErrorCode.D2004);

      return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
   }

   /// <summary>
   /// 新增
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   private async Task<(bool,long)> AddAsync(SetVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      // Mapster builds a new entity from the request's matching properties.
      var entity = request.Adapt<VideoRoomReceivers>();

      bool hasAdd = false;
      if (entity.HasVal())
      {
          var hasInsert = await _repository.InsertAsync(entity, cancellationToken);
          if (hasInsert)
          {
              // An insert counts as added only if the entity holds a positive Id afterwards;
              // otherwise the result is (false, 0) even when InsertAsync returned true.
              hasAdd = entity.Id > 0;
          }
      }

      return (hasAdd, hasAdd ? entity.Id : 0);
   }

   /// <summary>
   /// 修改
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   private async Task<bool> UpdateAsync(SetVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      var entity = request.Adapt<VideoRoomReceivers>();

      bool hasUpdate = false;
      if (entity.HasVal())
      {
          // IgnoreColumns(true, false, false) tells SqlSugar to leave null-valued columns out of
          // the UPDATE, so fields the request leaves null keep their stored values. Success means
          // at least one row was affected.
          hasUpdate = await _repository.AsUpdateable(entity)
              .IgnoreColumns(true, false, false)
              .ExecuteCommandAsync(cancellationToken) > 0;
      }

      return hasUpdate;
   }
}
