/*
 * Serves VideoRooms records through a SqlSugar repository as Furion dynamic API endpoints: paged
 * and full listing, lookup by Id, upsert, delete, and a sync entry point. Listing and lookup
 * project rows directly into response types. SetAsync and SyncAsync first check whether a positive
 * Id already exists, which decides between the private UpdateAsync and AddAsync. SyncAsync
 * additionally routes deletes through DeleteAsync, stores the resulting key on the request, and
 * publishes the outcome with MessageCenter.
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
///     VideoRooms服务类
/// </summary>
[Description("VideoRooms服务类")]
[DisplayName("VideoRooms服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
public class VideoRoomsService : BaseService, IDynamicApiController, IVideoRoomsService, ITransient
{
   private readonly IServiceProvider _provider;
   /// <summary>
   /// This repository is the only path to the VideoRooms data used by the methods below.
   /// </summary>
   private readonly ISqlSugarRepository<VideoRooms> _repository;

   public VideoRoomsService(IServiceProvider provider,
      ISqlSugarRepository<VideoRooms> repository) : base(provider)
   {
      _provider = provider;
      _repository = repository;
   }

   /// <summary>
   /// 获取VideoRooms分页列表
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取VideoRooms分页列表")]
   [ApiDescriptionSettings(Name = "page")]
   [HttpPost]
   public virtual async Task<IPagedList<VideoRoomsItemResponse>> PageAsync(PageVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      // Ordering and paging are applied by the OrderBuilder and ToPagedListAsync helpers, which
      // read their settings from the request.
      return await _repository.AsQueryable()
            .OrderBuilder(request, "", "Id", true)
            .ToPagedListAsync<VideoRooms, VideoRoomsItemResponse>(request, cancellationToken);
   }

   /// <summary>
   /// 获取VideoRooms列表
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取VideoRooms列表")]
   [ApiDescriptionSettings(Name = "list")]
   [HttpPost]
   public virtual async Task<IEnumerable<VideoRoomsItemResponse>> GetListAsync(ListVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
       // Loads all rows, ordered by CreateTime descending, with no filter or page limit.
       return await _repository.AsQueryable()
           .OrderByDescending(x => x.CreateTime)
           .Select<VideoRoomsItemResponse>()
           .ToListAsync(cancellationToken);
   }

   /// <summary>
   /// 获取单条VideoRooms对象实例
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("获取单条VideoRooms对象实例")]
   [ApiDescriptionSettings(Name = "Get")]
   [HttpGet]
   public virtual Task<VideoRoomsResponse> GetAsync([FromQuery] KeyVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      // Rejects a null request with the friendly error D1000 before the Where lambda reads
      // request.Id.
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      return _repository.AsQueryable()
        .Where(x => x.Id == request.Id)
        .Select<VideoRoomsResponse>()
        .FirstAsync(cancellationToken);
   }

   /// <summary>
   /// 设置VideoRooms
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("设置VideoRooms")]
   [ApiDescriptionSettings(Name = "Set")]
   [HttpPost]
   public virtual async Task<bool> SetAsync(SetVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      bool hasAdd = false;

      // The insert-or-update choice needs both a positive Id and an existing row. For example, Id
      // 0 inserts, and Id 42 inserts if row 42 is absent.
      bool isUpdate = request.Id > 0;
      if (isUpdate)
         isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

      if (isUpdate)
         hasAdd = await UpdateAsync(request, cancellationToken);
      else
         (hasAdd, _) = await AddAsync(request, cancellationToken);

      // Reports only success; the key that AddAsync returns is not passed back to the caller here.
      return hasAdd;
   }

   /// <summary>
   /// 同步VideoRooms
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [NonAction]
   [DisplayName("同步VideoRooms")]
   public virtual async Task<bool> SyncAsync(SyncRequest<SetVideoRoomsRequest> request, CancellationToken cancellationToken = default)
   {
      // The result starts as a failure, so a request with neither a delete nor data reports
      // failure.
      SyncResult? syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

      // Deletion needs a positive BusinessId. With IsDeleted set and BusinessId 0, the request
      // changes nothing and fails.
      if (request.IsDeleted && request.BusinessId > 0)
      {
          // If the row is already gone, DeleteAsync throws D2004 instead of returning false, so no
          // result event is published for that case.
          bool isDeleted = await DeleteAsync(new KeyVideoRoomsRequest { Id = request.BusinessId }, cancellationToken);
          syncResult = isDeleted ? SyncResult.Success(request.TableName, request.Id, request.BusinessId): SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
      }
      else if (!request.IsDeleted && request.Data.HasVal())
      {
          // The BusinessId, when positive, wins over Data.Id. For example, BusinessId 7 and
          // Data.Id 3 make the existence check and the write use 7.
          if(request.BusinessId > 0)
             request.Data.Id = request.BusinessId;

          bool isUpdate = request.Data.Id > 0;
          if (isUpdate)
             isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);

          if (isUpdate)
          {
              // The existing key is recorded so that the published result refers to the updated
              // row.
              request.BusinessId = request.Data.Id;

              bool hasUpdate = await UpdateAsync(request.Data, cancellationToken);
              syncResult = hasUpdate ? SyncResult.Success(request.TableName, request.Id, request.BusinessId): SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
          }
          else
          {
              (bool isAdd, long id) = await AddAsync(request.Data, cancellationToken);
              // BusinessId is replaced only on a successful insert; on failure it keeps its
              // incoming value, which may be 0.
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
   /// 删除VideoRooms
   /// </summary>
   /// <param name="request"></param>
   /// <param name="cancellationToken"></param>
   /// <returns></returns>
   [DisplayName("删除VideoRooms")]
   [ApiDescriptionSettings(Name = "Delete")]
   [HttpDelete]
   public virtual async Task<bool> DeleteAsync([FromQuery] KeyVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      // Checking existence first makes a missing Id throw D2004, so a false result can only come
      // from the delete call.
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
   private async Task<(bool,long)> AddAsync(SetVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      // Adapt builds a fresh entity by copying the matching properties from the request.
      var entity = request.Adapt<VideoRooms>();

      bool hasAdd = false;
      if (entity.HasVal())
      {
          var hasInsert = await _repository.InsertAsync(entity, cancellationToken);
          if (hasInsert)
          {
              // Success requires both a true result from InsertAsync and a positive Id on the
              // entity; otherwise the method returns (false, 0).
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
   private async Task<bool> UpdateAsync(SetVideoRoomsRequest request, CancellationToken cancellationToken = default)
   {
      if (request == null) throw Oops.Oh(ErrorCode.D1000);

      var entity = request.Adapt<VideoRooms>();

      bool hasUpdate = false;
      if (entity.HasVal())
      {
          // The row is matched by the entity's primary key, and IgnoreColumns(true, false, false)
          // skips null-valued columns, so properties the request leaves null are not overwritten.
          // An affected-row count above 0 counts as success.
          hasUpdate = await _repository.AsUpdateable(entity)
              .IgnoreColumns(true, false, false)
              .ExecuteCommandAsync(cancellationToken) > 0;
      }

      return hasUpdate;
   }
}
