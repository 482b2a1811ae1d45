/*
 * Stores account-client relation rows through a SqlSugar repository and exposes paging, listing,
 * single lookup, set (insert or update) and delete as dynamic API endpoints, plus a SyncAsync
 * handler for sync messages. SetAsync and SyncAsync both resolve a target Id from the request and
 * from any row matching the AppType, ClientType and PersonnelId triple. They then call UpdateAsync
 * when that Id names a stored row and AddAsync otherwise. AddAsync and UpdateAsync each refuse to
 * leave two rows with the same triple and throw D1018. SyncAsync reports its outcome through
 * MessageCenter.
 */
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
/// 用户账号客户端关系服务类
/// </summary>
[Description("用户账号客户端关系服务类")]
[DisplayName("用户账号客户端关系服务类")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiDescriptionSettings(nameof(PushMessage), Module = "pushMsg")]
public class AccountClientService : BaseService, IDynamicApiController, IAccountClientService
{
  #region Initialization

  /// <summary>
  /// 服务提供器
  /// </summary>
  private readonly IServiceProvider _provider;

  // <summary>
  /// 用户账号客户端关系仓储
  /// </summary>
  private readonly ISqlSugarRepository<AccountClient> _repository;

  /// <summary>
  /// 构造函数
  /// </summary>
  public AccountClientService(IServiceProvider provider, ISqlSugarRepository<AccountClient> repository) : base(provider)
  {
    _provider = provider;
    _repository = repository;
  }

  #endregion

  #region Query

  /// <summary>
  /// 获取用户账号客户端关系分页列表
  /// </summary>
  /// <param name="request">分页参数请求对象</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>用户账号客户端关系返回对象列表</returns>
  [DisplayName("获取用户账号客户端关系分页列表")]
  [ApiDescriptionSettings(Name = "page")]
  [HttpPost]
  public virtual async Task<IPagedList<AccountClientItemResponse>> PageAsync(PageAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    // The request supplies the ordering before paging, and ToPagedListAsync maps each
    // AccountClient to an AccountClientItemResponse.
    return await _repository.AsQueryable()
        .OrderBuilder(request)
        .ToPagedListAsync<AccountClient, AccountClientItemResponse>(request, cancellationToken);
  }

  /// <summary>
  /// 获取用户账号客户端关系列表
  /// </summary>
  /// <param name="request">列表查询参数请求对象</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>用户账号客户端关系返回对象列表</returns>
  [DisplayName("获取用户账号客户端关系列表")]
  [ApiDescriptionSettings(Name = "list")]
  [HttpPost]
  public virtual async Task<IEnumerable<AccountClientItemResponse>> GetListAsync(ListAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    // Rows come back newest CreateTime first and are projected straight to the item response.
    return await _repository.AsQueryable()
       .OrderByDescending(x => x.CreateTime)
        .Select<AccountClientItemResponse>()
        .ToListAsync(cancellationToken);
  }

  /// <summary>
  /// 获取单条用户账号客户端关系对象实例
  /// </summary>
  /// <param name="request">对象主键请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns>用户账号客户端关系返回对象</returns>
  [ApiDescriptionSettings(Name = "Get")]
  [HttpGet]
  [DisplayName("获取单条用户账号客户端关系对象实例")]
  public virtual Task<AccountClientResponse> GetAsync([FromQuery] KeyAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    // A null request is rejected with D4004 before any query; GetAsync, SetAsync, DeleteAsync,
    // AddAsync and UpdateAsync all open with this guard.
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    // SqlSugar's FirstAsync yields null when no row has this Id, so a missing row gives a null
    // response rather than an error.
    return _repository.AsQueryable()
        .Where(x => x.Id == request.Id)
        .Select<AccountClientResponse>()
        .FirstAsync(cancellationToken);
  }

  #endregion

  #region  Add  or Update

  /// <summary>
  /// 设置用户账号客户端关系
  /// </summary>
  /// <param name="request">添加或更新对象请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns></returns>
  [ApiDescriptionSettings(Name = "Set")]
  [HttpPost]
  [DisplayName("设置用户账号客户端关系")]
  public virtual async Task<bool> SetAsync(SetAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    var result = false;

    //unique index insert for three fields：app_type ,client_type ,personnel_id
    if (0 == request.Id && request.AppType.HasVal() && request.ClientType.HasVal() && request.PersonnelId.HasVal())
      request.Id = await _repository.AsQueryable().Where(x => x.AppType == request.AppType && x.ClientType == request.ClientType && x.PersonnelId == request.PersonnelId).Select(x => x.Id).FirstAsync(cancellationToken);

    // When the caller sent Id 0 with the full triple, the lookup above replaces it with the
    // matching row's Id, or 0 if none matches. Example: Id 0 with a triple stored as row 42
    // becomes Id 42, passes the existence check and goes to UpdateAsync; with no match the Id
    // stays 0 and the request goes to AddAsync.
    var hasPrimary = request.Id > 0;
    if (hasPrimary)
      hasPrimary = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

    // A positive Id with no stored row is not an error; it falls to AddAsync instead of being
    // updated.
    if (hasPrimary)
      result = await UpdateAsync(request, cancellationToken);
    else
      result = (await AddAsync(request, cancellationToken)).Item1;

    return result;
  }

  /// <summary>
  /// 同步AccountClient数据
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [NonAction]
  [DisplayName("同步用户账号客户端关系")]
  public virtual async Task<bool> SyncAsync(SyncRequest<SetAccountClientRequest> request, CancellationToken cancellationToken = default)
  {
    // The result starts as a failure, so a message that is neither a keyed delete nor a
    // non-deleted message with Data still ends with a failed result.
    var result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

    if (request.IsDeleted && request.BusinessId > 0)
      result = await DeleteAsync(new KeyAccountClientRequest() { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
    else if (!request.IsDeleted && request.Data.HasVal())
    {
      // A known BusinessId becomes the target key, but the triple lookup below can still replace
      // it.
      if (request.BusinessId > 0)
        request.Data.Id = request.BusinessId;

      //unique index check：app_type ,client_type ,personnel_id
      var hasUniqueIndex = request.Data.AppType.HasVal() && request.Data.ClientType.HasVal() && request.Data.PersonnelId.HasVal();
      // The triple takes precedence over BusinessId: if a row already holds this AppType,
      // ClientType and PersonnelId, its Id becomes both Data.Id and BusinessId. Example:
      // BusinessId 7 with a triple stored as row 9 updates row 9 and reports BusinessId 9.
      if (hasUniqueIndex)
        hasUniqueIndex = await _repository.IsAnyAsync(x => x.AppType == request.Data.AppType && x.ClientType == request.Data.ClientType && x.PersonnelId == request.Data.PersonnelId, cancellationToken);
      if (hasUniqueIndex)
      {
        request.Data.Id = await _repository.AsQueryable().Where(x => x.AppType == request.Data.AppType && x.ClientType == request.Data.ClientType && x.PersonnelId == request.Data.PersonnelId).Select(x => x.Id).FirstAsync(cancellationToken);
        if (request.Data.Id > 0)
          request.BusinessId = request.Data.Id;
      }

      // The sync updates only when the resolved Id names an existing row; otherwise it inserts.
      var hasPrimary = request.Data.Id > 0;
      if (hasPrimary)
        hasPrimary = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);

      if (hasPrimary)
      {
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
    // the method returns whether the sync succeeded. A missing row on delete throws from
    // DeleteAsync instead of returning a failed result.
    if (null != result && !string.IsNullOrWhiteSpace(request.ResultEventId))
    {
      await MessageCenter.PublishSyncResultAsync(request.ResultEventId, result, cancellationToken);
    }

    return result?.SyncStatus == SyncStatus.Success;
  }

  #endregion

  #region Delete

  /// <summary>
  /// 删除用户账号客户端关系
  /// </summary>
  /// <param name="request">对象主键请求类</param>
  /// <param name="cancellationToken">异步取消令牌</param>
  /// <returns></returns>
  [ApiDescriptionSettings(Name = "Delete")]
  [HttpDelete]
  [DisplayName("删除用户账号客户端关系")]
  public virtual async Task<bool> DeleteAsync([FromQuery] KeyAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    // A missing row raises D1008 instead of returning false, so false comes only from the
    // repository delete itself.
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
  /// 添加用户账号客户端关系
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  private async Task<(bool, long)> AddAsync(SetAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    // A second row with the same AppType, ClientType and PersonnelId is refused with D1018.
    // SetAsync and SyncAsync send a request whose full triple matches a stored row to UpdateAsync
    // before reaching this point.
    var isExist = await _repository.IsAnyAsync(x => x.AppType == request.AppType && x.ClientType == request.ClientType && x.PersonnelId == request.PersonnelId, cancellationToken);
    if (isExist)
      throw Oops.Oh(ErrorCode.D1018);

    // Adapt maps the request onto a new AccountClient entity.
    var item = request.Adapt<AccountClient>();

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
  /// 更新用户账号客户端关系
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  private async Task<bool> UpdateAsync(SetAccountClientRequest request, CancellationToken cancellationToken = default)
  {
    if (request is null)
      throw Oops.Oh(ErrorCode.D4004);

    // The duplicate check leaves out the row being updated. A row saved with its own unchanged
    // triple passes, while moving it onto another row's triple throws D1018.
    var isExist = await _repository.IsAnyAsync(x => x.AppType == request.AppType && x.ClientType == request.ClientType && x.PersonnelId == request.PersonnelId && x.Id != request.Id, cancellationToken);
    if (isExist)
      throw Oops.Oh(ErrorCode.D1018);

    var entity = request.Adapt<AccountClient>();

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
