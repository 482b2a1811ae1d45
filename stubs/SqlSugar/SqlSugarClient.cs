// Stand-in for the SqlSugar ORM (not served): the client, queryable, insertable, updateable and deleteable
// that this project calls, each handing its work to EF Core with the Npgsql provider.
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace SqlSugar;

/// <summary>Entry point to one database.</summary>
public interface ISqlSugarClient
{
    ISugarQueryable<T> Queryable<T>() where T : class;
    IInsertable<T> Insertable<T>(T entity) where T : class;
    IUpdateable<T> Updateable<T>(T entity) where T : class;
    IDeleteable<T> Deleteable<T>() where T : class;
    /// <summary>Creates the tables and indexes of the entity classes that are missing.</summary>
    Task InitTablesAsync(CancellationToken cancellationToken = default);
}

public interface ISugarQueryable<T>
{
    ISugarQueryable<T> Where(Expression<Func<T, bool>> predicate);
    /// <summary>Orders by "Field [asc|desc][, Field [asc|desc]]".</summary>
    ISugarQueryable<T> OrderBy(string orderByFields);
    ISugarQueryable<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector);
    /// <summary>Maps each row to <typeparamref name="TResult"/> by property name.</summary>
    ISugarQueryable<TResult> Select<TResult>() where TResult : new();
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);
    /// <summary>The first row, or the default when there is none.</summary>
    Task<T> FirstAsync(CancellationToken cancellationToken = default);
    Task<List<T>> ToListAsync(CancellationToken cancellationToken = default);
    Task<bool> AnyAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default);
    Task<int> CountAsync(CancellationToken cancellationToken = default);
    Task<List<T>> ToPageListAsync(int pageNumber, int pageSize, CancellationToken cancellationToken = default);
}

public interface IInsertable<T>
{
    /// <summary>Inserts the row under a new key and writes that key into the entity.</summary>
    Task<int> ExecuteCommandIdentityIntoEntityAsync(CancellationToken cancellationToken = default);
}

public interface IUpdateable<T>
{
    IUpdateable<T> IgnoreColumns(bool ignoreAllNullColumns, bool isOffIdentity = false, bool ignoreAllDefaultValue = false);
    Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default);
}

public interface IDeleteable<T>
{
    IDeleteable<T> Where(Expression<Func<T, bool>> predicate);
    Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default);
}

public static class SqlSugarServiceCollectionExtensions
{
    /// <summary>Registers <see cref="ISqlSugarClient"/> over PostgreSQL for the given entity classes.</summary>
    public static IServiceCollection AddSqlSugar(this IServiceCollection services, string connectionString, IEnumerable<Type> entityTypes)
    {
        // The entities keep local DateTime values, as the database columns do.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        services.AddSingleton(new SugarEntityTypes(entityTypes.ToArray()));
        services.AddDbContext<SugarDbContext>(options => options.UseNpgsql(connectionString));
        return services.AddScoped<ISqlSugarClient, SqlSugarClient>();
    }
}

public record SugarEntityTypes(Type[] Types);

public class SugarDbContext(DbContextOptions<SugarDbContext> options, SugarEntityTypes entityTypes) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var type in entityTypes.Types)
        {
            var table = type.GetCustomAttribute<SugarTable>()?.TableName ?? type.Name;
            var entity = modelBuilder.Entity(type).ToTable(table);
            foreach (var index in type.GetCustomAttributes<SugarIndexAttribute>())
                entity.HasIndex(index.Columns).IsUnique(index.IsUnique)
                    .HasDatabaseName(index.IndexName.Contains("{table}") ? index.IndexName.Replace("{table}", table) : $"{table}_{index.IndexName}");
        }
    }
}

public class SqlSugarClient(SugarDbContext db) : ISqlSugarClient
{
    public ISugarQueryable<T> Queryable<T>() where T : class => new SugarQueryable<T>(db.Set<T>().AsNoTracking());

    public IInsertable<T> Insertable<T>(T entity) where T : class => new Insertable<T>(db, entity);

    public IUpdateable<T> Updateable<T>(T entity) where T : class => new Updateable<T>(db, entity);

    public IDeleteable<T> Deleteable<T>() where T : class => new Deleteable<T>(db.Set<T>());

    public Task InitTablesAsync(CancellationToken cancellationToken = default)
    {
        var script = db.Database.GenerateCreateScript()
            .Replace("CREATE TABLE ", "CREATE TABLE IF NOT EXISTS ")
            .Replace("INDEX ", "INDEX IF NOT EXISTS ");
        return db.Database.ExecuteSqlRawAsync(script, cancellationToken);
    }
}

internal class SugarQueryable<T>(IQueryable<T> query) : ISugarQueryable<T>
{
    public ISugarQueryable<T> Where(Expression<Func<T, bool>> predicate) => new SugarQueryable<T>(query.Where(predicate));

    /// <summary>
    /// SqlSugar puts this string into the SQL ORDER BY clause as written, so it can hold column
    /// names or SQL expressions; this stub reads each comma-separated part instead: its first word,
    /// cut after the last dot, must name a property of T (otherwise Expression.Property throws),
    /// and a second word of "desc" in any case sorts descending while any other word or none sorts
    /// ascending. For example, "t.CreateTime desc, Id" becomes OrderByDescending on CreateTime,
    /// then ThenBy on Id.
    /// </summary>
    public ISugarQueryable<T> OrderBy(string orderByFields)
    {
        var ordered = query;
        var first = true;
        foreach (var field in orderByFields.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var words = field.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var parameter = Expression.Parameter(typeof(T));
            var property = Expression.Property(parameter, words[0].Split('.').Last());
            var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
            var method = (first ? "OrderBy" : "ThenBy") + (descending ? "Descending" : "");
            ordered = ordered.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, [typeof(T), property.Type],
                ordered.Expression, Expression.Quote(Expression.Lambda(property, parameter))));
            first = false;
        }
        return new SugarQueryable<T>(ordered);
    }

    public ISugarQueryable<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector) => new SugarQueryable<T>(query.OrderByDescending(keySelector));

    public ISugarQueryable<TResult> Select<TResult>() where TResult : new()
    {
        var parameter = Expression.Parameter(typeof(T));
        var bindings = typeof(TResult).GetProperties().Where(target => target.CanWrite)
            .Select(target => (target, source: typeof(T).GetProperty(target.Name)))
            .Where(pair => pair.source is { CanRead: true } && pair.target.PropertyType.IsAssignableFrom(pair.source.PropertyType))
            .Select(pair => Expression.Bind(pair.target, pair.target.PropertyType == pair.source.PropertyType
                ? Expression.Property(parameter, pair.source)
                : Expression.Convert(Expression.Property(parameter, pair.source), pair.target.PropertyType)));
        var selector = Expression.Lambda<Func<T, TResult>>(Expression.MemberInit(Expression.New(typeof(TResult)), bindings), parameter);
        return new SugarQueryable<TResult>(query.Select(selector));
    }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> selector) => new SugarQueryable<TResult>(query.Select(selector));

    public Task<T> FirstAsync(CancellationToken cancellationToken = default) => query.FirstOrDefaultAsync(cancellationToken);

    public Task<List<T>> ToListAsync(CancellationToken cancellationToken = default) => query.ToListAsync(cancellationToken);

    public Task<bool> AnyAsync(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) => query.AnyAsync(predicate, cancellationToken);

    public Task<int> CountAsync(CancellationToken cancellationToken = default) => query.CountAsync(cancellationToken);

    public Task<List<T>> ToPageListAsync(int pageNumber, int pageSize, CancellationToken cancellationToken = default) =>
        query.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync(cancellationToken);
}

internal class Insertable<T>(DbContext db, T entity) : IInsertable<T> where T : class
{
    public async Task<int> ExecuteCommandIdentityIntoEntityAsync(CancellationToken cancellationToken = default)
    {
        // The key is the database's to give, whatever the entity held.
        foreach (var key in db.Model.FindEntityType(typeof(T))!.FindPrimaryKey()!.Properties)
            key.PropertyInfo!.SetValue(entity, Activator.CreateInstance(key.ClrType));
        db.Add(entity);
        try
        {
            return await db.SaveChangesAsync(cancellationToken);
        }
        finally
        {
            db.ChangeTracker.Clear();
        }
    }
}

internal class Updateable<T>(DbContext db, T entity) : IUpdateable<T> where T : class
{
    private bool _ignoreNull;
    private bool _ignoreDefault;

    public IUpdateable<T> IgnoreColumns(bool ignoreAllNullColumns, bool isOffIdentity = false, bool ignoreAllDefaultValue = false)
    {
        _ignoreNull = ignoreAllNullColumns;
        _ignoreDefault = ignoreAllDefaultValue;
        return this;
    }

    public async Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default)
    {
        var entry = db.Attach(entity);
        foreach (var property in entry.Properties)
        {
            var value = property.CurrentValue;
            var type = property.Metadata.ClrType;
            property.IsModified = !property.Metadata.IsPrimaryKey()
                && property.Metadata.PropertyInfo?.GetCustomAttribute<SugarColumn>()?.IsOnlyIgnoreUpdate != true
                && !(_ignoreNull && value is null)
                && !(_ignoreDefault && Equals(value, type.IsValueType ? Activator.CreateInstance(type) : null));
        }
        try
        {
            return await db.SaveChangesAsync(cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            return 0; // no row under that key
        }
        finally
        {
            db.ChangeTracker.Clear();
        }
    }
}

internal class Deleteable<T>(IQueryable<T> query) : IDeleteable<T>
{
    public IDeleteable<T> Where(Expression<Func<T, bool>> predicate) => new Deleteable<T>(query.Where(predicate));

    public Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default) => query.ExecuteDeleteAsync(cancellationToken);
}
