/*
 * Exposes create, read, update and delete operations for SMS template rows through a SqlSugar
 * repository, along with a sync entry point that is not exposed as an action. The page and list
 * queries project entities straight into response types. SetAsync and SyncAsync both check whether
 * the id already exists, then hand off to the private AddAsync or UpdateAsync, which map the
 * request onto a new entity with Adapt before writing. SyncAsync can also call DeleteAsync, and it
 * reports its outcome through MessageCenter.
 */
using Furion.DynamicApiController;
using RenneVik.PushMessage.DataEntity;
using RenneVik.DataAccess.SqlSugar;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 短信模板服务类
/// </summary>
[DisplayName("短信模板服务类")]
[Description("短信模板服务类")]
[ApiDescriptionSettings("PushMessage", Module = "pushMsg")]
[ApiExplorerSettings(IgnoreApi = true)]
public class SmsTemplatesService : BaseService, IDynamicApiController, ISmsTemplatesService
{
    /// <summary>
    /// 服务提供者
    /// </summary>
    private readonly IServiceProvider _provider;

    /// <summary>
    /// SqlSugarDb数据仓库
    /// </summary>
    private readonly ISqlSugarRepository<SmsTemplates> _repository;

    /// <summary>
    /// 构造函数注入
    /// </summary>
    /// <param name="provider">服务提供者</param>
    /// <param name="repository">SqlSugarDb数据仓库</param>
    public SmsTemplatesService(IServiceProvider provider, ISqlSugarRepository<SmsTemplates> repository) : base(provider)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    /// 获取短信模板分页列表
    /// </summary>
    /// <param name="request">短信模板分页查询参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>分页列表</returns>
    [DisplayName("获取短信模板分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpPost]
    public virtual async Task<IPagedList<SmsTemplatesItemResponse>> PageAsync(PageSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // Ordering and paging both come from the request, through OrderBuilder and
        // ToPagedListAsync. Each page is projected into SmsTemplatesItemResponse.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<SmsTemplates, SmsTemplatesItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取短信模板列表
    /// </summary>
    /// <param name="request">短信模板列表查询参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>短信模板集合</returns>
    [DisplayName("获取短信模板列表")]
    [ApiDescriptionSettings(Name = "list")]
    [HttpPost]
    public virtual async Task<IEnumerable<SmsTemplatesItemResponse>> GetListAsync(ListSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // The request is not read here, so every row is returned, newest CreateTime first.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.CreateTime)
            .Select<SmsTemplatesItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条短信模板对象实例
    /// </summary>
    /// <param name="request">短信模板查询参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>短信模板</returns>
    [DisplayName("获取单条短信模板对象实例")]
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    public virtual Task<SmsTemplatesResponse> GetAsync([FromQuery] KeySmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // A null request is rejected before the query. Unlike DeleteAsync, an unknown id is not
        // checked here; the query result is returned as is.
        if (request == null) throw Oops.Oh(ErrorCode.参数不正确);

        return _repository.AsQueryable().Where(x => x.Id == request.Id)
            .Select<SmsTemplatesResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置短信模板
    /// </summary>
    /// <param name="request">短信模板参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>操作结果</returns>
    [DisplayName("设置短信模板")]
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    public virtual async Task<bool> SetAsync(SetSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.参数不正确);

        var result = false;
        // An id of 0 or less always inserts. A positive id updates only if that row exists;
        // otherwise it falls through to an insert, so Id = 5 with no row 5 takes the add path.
        if (request.Id > 0)
        {
            if (await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
                result = await UpdateAsync(request, cancellationToken);
            else
                result = (await AddAsync(request, cancellationToken)).Item1; 
        }
        else
        {
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        // Only the success flag is returned; the new id produced by AddAsync is discarded here.
        return result;
    }

    /// <summary>
    /// 同步短信模板
    /// </summary>
    /// <param name="request">短信模板参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>操作结果</returns>
    [NonAction]
    [DisplayName("同步短信模板")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetSmsTemplatesRequest> request, CancellationToken cancellationToken = default)
    {
        // Starts as a failure so that any path that sets nothing reports failure. Examples are a
        // delete request without a BusinessId, or a non-deleted request whose Data has no value.
        SyncResult syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        // The delete path is taken only when a local id is known. A deleted request without a
        // BusinessId changes nothing and fails.
        if (request.IsDeleted && request.BusinessId > 0)
        {
            // DeleteAsync throws 数据不存在 when the row is already gone. That exception is not caught
            // here, so it leaves SyncAsync and nothing is published.
            syncResult = await DeleteAsync(new KeySmsTemplatesRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else
        {
            if (!request.IsDeleted && request.Data.HasVal())
            {
                // A known local BusinessId takes precedence over whatever id the payload carried,
                // so the update targets the local row.
                if (request.BusinessId > 0)
                    request.Data.Id = request.BusinessId;
                // A non-positive Data.Id skips the lookup and goes straight to an insert.
                var any = request.Data.Id > 0 ? await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken) : false;
                if (any)
                {
                    // Writes the resolved local id back onto the request, so the SyncResult built
                    // next carries it.
                    request.BusinessId = request.Data.Id;
                    syncResult = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                else
                {
                    // AddAsync returns (false, 0) on failure. BusinessId is only overwritten on
                    // success; otherwise it keeps its earlier value, which may be 0.
                    var (addSuccess, id) = await AddAsync(request.Data, cancellationToken);
                    if (addSuccess)
                        request.BusinessId = id;
                    syncResult = addSuccess ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
            }
        }
        // The result, success or failure, is published when the sender supplied a ResultEventId;
        // the method returns whether the sync succeeded.
        if (syncResult != null && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await MessageCenter.PublishSyncResultAsync(request.ResultEventId, syncResult, cancellationToken);
        }
        // True only when the final status is 成功. A failed or unpublished result yields false.
        return syncResult?.SyncStatus == SyncStatus.成功;
    }

    /// <summary>
    /// 删除短信模板
    /// </summary>
    /// <param name="request">短信模板参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>操作结果</returns>
    [DisplayName("删除短信模板")]
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeySmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.参数不正确);

        // Checking existence first makes a missing row raise 数据不存在 instead of quietly returning
        // false from the delete.
        if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.数据不存在);

        return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
    }

    /// <summary>
    /// 新增短信模板
    /// </summary>
    /// <param name="request">短信模板参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>操作结果</returns>
    private async Task<(bool, long)> AddAsync(SetSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.参数不正确);

        // Mapster's Adapt copies the request fields onto a new entity.
        var entity = request.Adapt<SmsTemplates>();

        var result = false;
        if (entity.HasVal())
        {
            if (await _repository.InsertAsync(entity, cancellationToken))
            {
                // A successful insert is not enough on its own; the entity's Id must also be
                // positive afterwards for the add to count.
                result = entity.Id > 0;
            }
        }

        // The id is returned only on success. For example, an insert that leaves Id at 0 returns
        // (false, 0).
        return (result, result ? entity.Id : 0);
    }

    /// <summary>
    /// 修改短信模板
    /// </summary>
    /// <param name="request">短信模板参数</param>
    /// <param name="cancellationToken">异步取消令牌</param>
    /// <returns>操作结果</returns>
    private async Task<bool> UpdateAsync(SetSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.参数不正确);

        var entity = request.Adapt<SmsTemplates>();

        var result = false;
        if (entity.HasVal())
        {
            // Null properties are left out of the UPDATE, so any field the request omits keeps its
            // stored value, and null cannot be used to clear a column. The result is true when at
            // least one row is affected.
            result = await _repository.AsUpdateable(entity)
                .IgnoreColumns(ignoreAllNullColumns: true)
                .ExecuteCommandAsync(cancellationToken) > 0;
        }

        return result;
    }
}
