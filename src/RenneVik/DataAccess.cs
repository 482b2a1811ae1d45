using System.Linq.Expressions;
using RenneVik.Request;
using SqlSugar;

namespace RenneVik.DataAccess.SqlSugar;

/// <summary>
/// 仓储接口
/// </summary>
public interface ISqlSugarRepository<T> where T : class, new()
{
    ISugarQueryable<T> AsQueryable();

    Task<bool> IsAnyAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default);

    /// <summary>新增一行，并把新主键写回实体</summary>
    Task<bool> InsertAsync(T entity, CancellationToken cancellationToken = default);

    IUpdateable<T> AsUpdateable(T entity);
}

/// <summary>
/// 仓储实现
/// </summary>
public class SqlSugarRepository<T>(ISqlSugarClient context) : ISqlSugarRepository<T> where T : class, new()
{
    public ISugarQueryable<T> AsQueryable() => context.Queryable<T>();

    public Task<bool> IsAnyAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default) =>
        context.Queryable<T>().AnyAsync(whereExpression, cancellationToken);

    public async Task<bool> DeleteAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default) =>
        await context.Deleteable<T>().Where(whereExpression).ExecuteCommandAsync(cancellationToken) > 0;

    public async Task<bool> InsertAsync(T entity, CancellationToken cancellationToken = default) =>
        await context.Insertable(entity).ExecuteCommandIdentityIntoEntityAsync(cancellationToken) > 0;

    public IUpdateable<T> AsUpdateable(T entity) => context.Updateable(entity);
}

/// <summary>
/// 分页结果
/// </summary>
public interface IPagedList<T>
{
    int Page { get; }
    int PageSize { get; }
    int Total { get; }
    int TotalPages { get; }
    IEnumerable<T> Items { get; }
    bool HasPrevPages { get; }
    bool HasNextPages { get; }
}

public class PagedList<T> : IPagedList<T>
{
    public int Page { get; init; }
    public int PageSize { get; init; }
    public int Total { get; init; }
    public int TotalPages => (Total + PageSize - 1) / PageSize;
    public IEnumerable<T> Items { get; init; }
    public bool HasPrevPages => Page > 1;
    public bool HasNextPages => Page < TotalPages;
}

/// <summary>
/// 查询扩展
/// </summary>
public static class SugarQueryableExtensions
{
    /// <summary>
    /// 按请求的排序字段排序；请求未指定字段时按默认字段排序（descSort 为 true 时倒序）
    /// </summary>
    public static ISugarQueryable<T> OrderBuilder<T>(this ISugarQueryable<T> queryable, BasePageRequest request, string prefix = "", string defaultSortField = "Id", bool descSort = true)
    {
        if (string.IsNullOrWhiteSpace(request?.Field))
            return queryable.OrderBy($"{prefix}{defaultSortField} {(descSort ? "desc" : "asc")}");

        var desc = request.Order?.StartsWith("desc", StringComparison.OrdinalIgnoreCase) == true;
        return queryable.OrderBy($"{prefix}{request.Field} {(desc ? "desc" : "asc")}");
    }

    /// <summary>
    /// 取请求指定的一页，并映射为 <typeparamref name="TResult"/>
    /// </summary>
    public static async Task<IPagedList<TResult>> ToPagedListAsync<TEntity, TResult>(this ISugarQueryable<TEntity> queryable, BasePageRequest request, CancellationToken cancellationToken = default) where TResult : new()
    {
        var page = Math.Max(1, request?.Page ?? 1);
        var pageSize = Math.Max(1, request?.PageSize ?? 20);
        var total = await queryable.CountAsync(cancellationToken);
        var items = await queryable.Select<TResult>().ToPageListAsync(page, pageSize, cancellationToken);
        return new PagedList<TResult> { Page = page, PageSize = pageSize, Total = total, Items = items };
    }
}
