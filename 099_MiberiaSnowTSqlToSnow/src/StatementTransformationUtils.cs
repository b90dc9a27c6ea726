/*
 * Two readonly structs with get-only properties set once by their constructors: one holds a
 * column's name, data type and option list, the other pairs a table name with a seed expression.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public readonly struct TSqlCheckIdentColumnPlan
{
    public TSqlCheckIdentColumnPlan(
        string name,
        SqlDataType dataType,
        List<ISqlColumnDefinitionOption> options)
    {
        Name = name;
        DataType = dataType;

        // Only the list reference is stored, so later edits to the caller's list show through
        // Options.
        Options = options;
    }

    public string Name { get; }

    public SqlDataType DataType { get; }

    public List<ISqlColumnDefinitionOption> Options { get; }
}

public readonly struct TSqlCheckIdentReseed
{
    public TSqlCheckIdentReseed(
        string tableName,
        SqlExpr seed)
    {
        TableName = tableName;
        Seed = seed;
    }

    public string TableName { get; }

    public SqlExpr Seed { get; }
}
