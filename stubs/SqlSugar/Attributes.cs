// Stand-in for the SqlSugar ORM (not served): the mapping attributes and functions the entities and services name.
namespace SqlSugar;

/// <summary>Sort direction of an index column.</summary>
public enum OrderByType { Asc, Desc }

/// <summary>Names the table of an entity.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class SugarTable(string tableName, string tableDescription = null) : Attribute
{
    public string TableName { get; } = tableName;
    public string TableDescription { get; } = tableDescription;
}

/// <summary>Describes a column; <see cref="IsOnlyIgnoreUpdate"/> keeps it out of every update.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class SugarColumn : Attribute
{
    public string ColumnDescription { get; set; }
    public bool IsPrimaryKey { get; set; }
    public string DefaultValue { get; set; }
    public int Length { get; set; }
    public int DecimalDigits { get; set; }
    public bool IsOnlyIgnoreUpdate { get; set; }
}

/// <summary>An index: name ("{table}" stands for the table), then column name and order pairs, then whether it is unique.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class SugarIndexAttribute(string indexName, params object[] columnsAndUnique) : Attribute
{
    public string IndexName { get; } = indexName;
    public string[] Columns { get; } = columnsAndUnique.OfType<string>().ToArray();
    public bool IsUnique { get; } = columnsAndUnique.LastOrDefault() is true;
}

/// <summary>Functions usable inside queries.</summary>
public static class SqlFunc
{
    public static int ToInt32(object value) => Convert.ToInt32(value);
}
