/*
 * Manages in-site Notifications rows through one SqlSugar repository. Its public methods become
 * HTTP endpoints through Furion's dynamic API, while the NonAction SyncAsync is called from code.
 * Queries project rows into response types; writes map a SetNotificationsRequest onto the entity
 * with Mapster. SetAsync and SyncAsync decide between update and insert by checking for the row
 * first, then delegate to the private helpers, and SyncAsync may publish a sync result through
 * MessageCenter.
 */
using Furion;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenneVik.DataAccess.SqlSugar;
using RenneVik.Enums;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.Request;
using RenneVik.CAP;

namespace RenneVik.PushMessage.Service
{
    /// <summary>
    /// 站内通知服务类
    /// </summary>
    [Description("站内通知服务类")]
    [DisplayName("站内通知服务类")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
    public class NotificationsService : BaseService, INotificationsService,IDynamicApiController
    {
        /// <summary>
        /// 服务注入提供者
        /// </summary>
        private readonly IServiceProvider _provider;
        /// <summary>
        /// 仓储对象
        /// </summary>
        private readonly ISqlSugarRepository<Notifications> _repository;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="provider">服务注入服务</param>
        public NotificationsService(IServiceProvider provider, ISqlSugarRepository<Notifications> repository) : base(provider)
        {
            _provider = provider;
            _repository = repository;
        }

        /// <summary>
        /// 获取站内通知分页列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        [DisplayName("获取站内通知分页列表")]
        [ApiDescriptionSettings(Name = "page")]
        [HttpPost]
        public virtual async Task<IPagedList<NotificationsItemResponse>> PageAsync(PageNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            // The request's ordering is built into the query first and paging is applied on top,
            // with each row projected into NotificationsItemResponse by the paging helper.
            var entities = await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<Notifications, NotificationsItemResponse>(request, cancellationToken);
            return entities;
        }

        /// <summary>
        /// 获取站内通知列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        [DisplayName("获取站内通知列表")]
        [ApiDescriptionSettings(Name = "list")]
        [HttpPost]
        public virtual async Task<IEnumerable<NotificationsItemResponse>> GetListAsync(ListNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            // Loads every notification newest first by CreateTime, with no paging or filter, so
            // the result grows with the table.
            var entities = await _repository.AsQueryable()
                .OrderByDescending(x => x.CreateTime)
                .Select<NotificationsItemResponse>()
                .ToListAsync(cancellationToken);
            return entities;
        }

        /// <summary>
        /// 获取单条站内通知对象实例
        /// </summary>
        /// <param name="request">指定获取站内通知主键参数</param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        [HttpGet]
        [DisplayName("获取单条站内通知对象实例")]
        [ApiDescriptionSettings(Name = "Get")]
        public virtual Task<NotificationsResponse> GetAsync([FromQuery] KeyNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            // A null request throws a Furion friendly exception carrying ErrorCode.D5000;
            // DeleteAsync, AddAsync and UpdateAsync open with the same check.
            if (request == null) throw Oops.Oh(ErrorCode.D5000);
            // Not awaited here: the key lookup and projection run when the caller awaits the
            // returned task.
            return _repository.AsQueryable().Where(x => x.Id == request.Id)
                .Select<NotificationsResponse>().FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 设置站内通知
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        [DisplayName("设置站内通知")]
        [ApiDescriptionSettings(Name = "Set")]
        [HttpPost]
        public virtual async Task<bool> SetAsync(SetNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null) throw Oops.Oh(ErrorCode.D5000);
            var success = false;
            //是否为修改
            var isExist = request.Id > 0;
            // Only a positive Id triggers the existence query. Id 0, a negative Id, or an Id with
            // no row all fall through to an insert, while Id 9 with row 9 present updates it.
            if (isExist) isExist = await _repository.IsAnyAsync(u => u.Id == request.Id, cancellationToken);
            if (isExist)
                success = await UpdateAsync(request, cancellationToken);
            else
                success = (await AddAsync(request, cancellationToken)).Item1;
            // The new row's Id from AddAsync is discarded here; only success or failure is
            // returned.
            return success;
        }

        /// <summary>
        ///  同步站内通知
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [NonAction]
        [DisplayName("同步站内通知")]
        public virtual async Task<bool> SyncAsync(SyncRequest<SetNotificationsRequest> request, CancellationToken cancellationToken = default)
        {
            // The result starts as a failure, so a change with no data, or a delete without a
            // positive BusinessId, ends as a failure.
            SyncResult result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            //是否为删除操作
            if (request.IsDeleted && request.BusinessId > 0)
                result = await DeleteAsync(new KeyNotificationsRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            else if (!request.IsDeleted && request.Data.HasVal())
            {
                // When the sender gives a positive BusinessId it replaces the payload Id.
                // BusinessId 12 with Data.Id 2 targets row 12.
                if (request.BusinessId > 0)
                    request.Data.Id = request.BusinessId;
                var isExist = request.Data.Id > 0;
                if (isExist) isExist = await _repository.IsAnyAsync(u => u.Id == request.Data.Id, cancellationToken);
                if (isExist)
                {
                    // BusinessId takes the matched Id, so a sync with BusinessId 0 and Data.Id 6
                    // reports row 6 in its result.
                    request.BusinessId = request.Data.Id;
                    result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                else
                {
                    var (flag, id) = await AddAsync(request.Data, cancellationToken);
                    // A successful insert writes the generated Id into BusinessId for the
                    // published result; on failure the original BusinessId is reported.
                    if (flag) request.BusinessId = id;
                    result = flag ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
            }
            // The result, success or failure, is published when the sender supplied a ResultEventId;
            // the method returns whether the sync succeeded.
            if (result != null && !string.IsNullOrWhiteSpace(request.ResultEventId))
            {
                // Runs only after the database step finishes; if that step throws, for example
                // DeleteAsync on an absent row, nothing is published.
                await MessageCenter.PublishSyncResultAsync(request.ResultEventId, result, cancellationToken);
            }
            return result?.SyncStatus == SyncStatus.成功;

        }

        /// <summary>
        /// 删除站内通知
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        [DisplayName("删除站内通知")]
        [ApiDescriptionSettings(Name = "Delete")]
        [HttpDelete]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null) throw Oops.Oh(ErrorCode.D5000);
            // Deleting an absent row throws with ErrorCode.D5005 rather than returning false, and
            // this also applies to deletes made by SyncAsync.
            if (!await _repository.IsAnyAsync(u => u.Id == request.Id, cancellationToken))
                throw Oops.Oh(ErrorCode.D5005);
            return await _repository.DeleteAsync(u => u.Id == request.Id, cancellationToken);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="request">添加站内通知对象参数</param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        private async Task<(bool, long)> AddAsync(SetNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null) throw Oops.Oh(ErrorCode.D5000);
            var entity = request.Adapt<Notifications>();
            var result = false;
            if (entity.HasVal())
            {
                if (await _repository.InsertAsync(entity, cancellationToken))
                {
                    // The insert counts as done only when the entity ends up with a positive Id.
                    // The tuple then carries that Id, otherwise (false, 0), whether the insert was
                    // skipped or failed.
                    result = entity.Id > 0;
                }
            }
            return (result, result ? entity.Id : 0);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="request">修改站内通知对象参数</param>
        /// <param name="cancellationToken">异步取消令牌</param>
        /// <returns></returns>
        private async Task<bool> UpdateAsync(SetNotificationsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null) throw Oops.Oh(ErrorCode.D5000);
            var entity = request.Adapt<Notifications>();
            var result = false;
            if (entity.HasVal())
            {
                // IgnoreColumns(true) excludes null-valued columns, so properties the request
                // leaves null keep their stored values. The update targets the entity's primary
                // key and succeeds when at least one row is affected.
                result = await _repository.AsUpdateable(entity).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken) > 0;
            }
            return result;
        }
    }
}
