/*
 * Stores AmsReceivers rows through a SqlSugar repository and exposes paging, listing, single
 * lookup, set and delete as dynamic API endpoints, plus a SyncAsync handler for sync messages.
 * SetAsync and SyncAsync call UpdateAsync when the request's Id names a stored row and AddAsync
 * otherwise. No other field is checked for duplicates, so only the Id decides between update and
 * insert. SyncAsync publishes its outcome through MessageCenter when the sender gives a
 * ResultEventId.
 */
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using RenneVik.CAP;
using RenneVik.DataAccess.SqlSugar;
using RenneVik.Enums;
using RenneVik.PushMessage.DataEntity;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.Request;
using ApiController = Microsoft.AspNetCore.Mvc.ApiControllerAttribute;
using ApiExplorerSettingsAttribute = Microsoft.AspNetCore.Mvc.ApiExplorerSettingsAttribute;
using FromQueryAttribute = Microsoft.AspNetCore.Mvc.FromQueryAttribute;
using HttpDeleteAttribute = Microsoft.AspNetCore.Mvc.HttpDeleteAttribute;
using HttpGetAttribute = Microsoft.AspNetCore.Mvc.HttpGetAttribute;
using HttpPostAttribute = Microsoft.AspNetCore.Mvc.HttpPostAttribute;
using NonActionAttribute = Microsoft.AspNetCore.Mvc.NonActionAttribute;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsReceivers服务类
/// </summary>
[Description("AmsReceivers服务类")]
[DisplayName("AmsReceivers服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings(nameof(PushMessage), Module = "pushMsg")]
public class AmsReceiversService : BaseService, IDynamicApiController, IAmsReceiversService
{
  #region Initialization

  /// <summary>
  /// 服务提供器
  /// </summary>
  private readonly IServiceProvider _provider;

  // <summary>
  /// AmsReceivers仓储
  /// </summary>
  private readonly ISqlSugarRepository<AmsReceivers> _repository;

  /// <summary>
  /// 构造函数
  /// </summary>
  public AmsReceiversService(IServiceProvider provider, ISqlSugarRepository<AmsReceivers> repository) : base(provider)
  {
    _provider = provider;
    _repository = repository;
  }

  #endregion

  #region Query

  /// <summary>
  /// 获取AmsReceivers分页列表
  /// </summary>
  /// <param name="request">分页参数请求对象</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>AmsReceivers返回对象列表</returns>
  [DisplayName("获取AmsReceivers分页列表")]
  [ApiDescriptionSettings(Name = "page")]
  [HttpPost]
  public virtual async Task<IPagedList<AmsReceiversItemResponse>> PageAsync(PageAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    // The request supplies the ordering before paging, and ToPagedListAsync maps each AmsReceivers
    // row to an AmsReceiversItemResponse.
    return await _repository.AsQueryable()
        .OrderBuilder(request)
        .ToPagedListAsync<AmsReceivers, AmsReceiversItemResponse>(request, cancellationToken);
  }

  /// <summary>
  /// 获取AmsReceivers列表
  /// </summary>
  /// <param name="request">列表查询参数请求对象</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>AmsReceivers返回对象列表</returns>
  [DisplayName("获取AmsReceivers列表")]
  [ApiDescriptionSettings(Name = "list")]
  [HttpPost]
  public virtual async Task<IEnumerable<AmsReceiversItemResponse>> GetListAsync(ListAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    // All rows are projected to the item response with no ordering applied, so they come back in
    // whatever order the database returns.
    return await _repository.AsQueryable()
        .Select<AmsReceiversItemResponse>()
        .ToListAsync(cancellationToken);
  }

  /// <summary>
  /// 获取单条AmsReceivers对象实例
  /// </summary>
  /// <param name="request">对象主键请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>AmsReceivers返回对象</returns>
  [ApiDescriptionSettings(Name = "Get")]
  [HttpGet]
  [DisplayName("获取单条AmsReceivers对象实例")]
  public virtual Task<AmsReceiversResponse> GetAsync([FromQuery] KeyAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    // A null request is rejected with D4004; SetAsync, DeleteAsync, AddAsync and UpdateAsync open
    // with the same guard.
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    // SqlSugar's FirstAsync yields null when no row has this Id, so a missing row gives a null
    // response rather than an error.
    return _repository.AsQueryable()
        .Where(x => x.Id == request.Id)
        .Select<AmsReceiversResponse>()
        .FirstAsync(cancellationToken);
  }

  #endregion

  #region  Add  or Update

  /// <summary>
  /// 设置AmsReceivers
  /// </summary>
  /// <param name="request">添加或更新对象请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns></returns>
  [ApiDescriptionSettings(Name = "Set")]
  [HttpPost]
  [DisplayName("设置AmsReceivers")]
  public virtual async Task<bool> SetAsync(SetAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    var result = false;

    // Id 0 and a positive Id with no stored row both go to AddAsync. Example: Id 5 with no row 5
    // inserts a new row instead of failing.
    var hasPrimary = request.Id > 0;
    if (hasPrimary)
      hasPrimary = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

    if (hasPrimary)
      result = await UpdateAsync(request, cancellationToken);
    else
      result = (await AddAsync(request, cancellationToken)).Item1;

    return result;
  }

  /// <summary>
  /// 同步AmsReceivers数据
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [NonAction]
  [DisplayName("同步AmsReceivers")]
  public virtual async Task<bool> SyncAsync(SyncRequest<SetAmsReceiversRequest> request, CancellationToken cancellationToken = default)
  {
    // The result starts as a failure, so a non-deleted message without Data ends with a failed
    // result.
    var result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

    // A delete is applied only when a local key is known; a delete with BusinessId 0 changes nothing
    // and fails.
    if (request.IsDeleted && request.BusinessId > 0)
      result = await DeleteAsync(new KeyAmsReceiversRequest() { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
    else if (!request.IsDeleted && request.Data.HasVal())
    {
      // A known BusinessId overrides Data.Id, so the sync targets the local row the sender already
      // knows about.
      if (request.BusinessId > 0)
        request.Data.Id = request.BusinessId;

      // The sync updates only when the resolved Id names an existing row; otherwise it inserts.
      var hasPrimary = request.Data.Id > 0;
      if (hasPrimary)
        hasPrimary = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);

      if (hasPrimary)
      {
        // The published result reports the Id of the row that was updated.
        request.BusinessId = request.Data.Id;
        result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
      }
      else
      {
        // After a successful insert the new row's Id becomes BusinessId, so the published result
        // carries the local key; after a failed insert BusinessId keeps its incoming value.
        var ( ok, id ) = await AddAsync(request.Data, cancellationToken);
        if (ok)
          request.BusinessId = id;
        result = ok ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
      }
    }

    // The result, success or failure, is published when the sender supplied a ResultEventId;
    // the method returns whether the sync succeeded.
    if (null != result && !string.IsNullOrWhiteSpace(request.ResultEventId))
    {
      await MessageCenter.PublishSyncResultAsync(request.ResultEventId, result, cancellationToken);
    }

    return result?.SyncStatus == SyncStatus.Success;
  }

  #endregion

  #region Delete

  /// <summary>
  /// 删除AmsReceivers
  /// </summary>
  /// <param name="request">对象主键请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns></returns>
  [ApiDescriptionSettings(Name = "Delete")]
  [HttpDelete]
  [DisplayName("删除AmsReceivers")]
  public virtual async Task<bool> DeleteAsync([FromQuery] KeyAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    // A missing row raises D1008 instead of returning false, and inside SyncAsync that exception
    // escapes before any result is published.
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    var isExist = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
    if (!isExist)
      throw Oops.Oh(ErrorCode.D1008);

    return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
  }

  #endregion

  #region Utility

  /// <summary>
  /// 添加AmsReceivers
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  private async Task<(bool, long)> AddAsync(SetAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    // Adapt maps the request onto a new AmsReceivers entity.
    var item = request.Adapt<AmsReceivers>();

    var result = false;
    // Success needs the insert to report true and the entity to carry a positive Id afterwards;
    // any other outcome returns (false, 0).
    if (item.HasVal())
    {
      var isSuccess = await _repository.InsertAsync(item, cancellationToken);
      if (isSuccess)
        result = item.Id > 0;
    }

    return (result, result ? item.Id : 0);
  }

  /// <summary>
  /// 更新AmsReceivers
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  private async Task<bool> UpdateAsync(SetAmsReceiversRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    var entity = request.Adapt<AmsReceivers>();

    var result = false;
    // In SqlSugar the first IgnoreColumns argument skips columns whose value is null, so null
    // request fields leave stored values unchanged. The update counts as done only when at least
    // one row is affected.
    if (entity.HasVal())
      result = (await _repository.AsUpdateable(entity).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken)) > 0;

    return result;
  }

  #endregion
}
