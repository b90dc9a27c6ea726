/*
 * Supports rewriting T-SQL OUTPUT clauses into Snowflake statements. TSqlOutputClauseReader finds
 * the OUTPUT clause of an UPDATE or INSERT. It sorts each output item into a literal, a `deleted`
 * column or an `inserted` column, and reads the INTO target with its column names.
 * TSqlOutputCaptureStatementBuilder builds the matching statements: create-or-replace a table from
 * a SELECT, drop a table, and insert from a SELECT. Most readers return null for any shape they do
 * not support, so callers must check before building statements.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlOutputCaptureStatementBuilder
{
    public static ISqlTopLevelStatement CreateTemporaryTableAs(SqlName name, SqlSelect select)
    {
        // No column definitions are given (null); the table's columns come entirely from the
        // subquery, and OR REPLACE lets the same name be reused across runs.
        return SqlEmit.Instance.CreateTable(
            SqlEmit.Instance.CreateTableStart(
                SqlEmit.Instance.OrReplace(),
                SfEmit.Instance.TableScope()),
            name,
            null,
            SqlEmit.Instance.AsSubqueryClause(
                SqlEmit.Instance.SubQuery(select),
                null,
                true));
    }

    public static ISqlTopLevelStatement DropIfExists(SqlName name)
    {
        // The single name is wrapped in a one-element comma sequence because the drop statement
        // takes a list of tables.
        return SqlEmit.Instance.DropTableStatement(
            SqlEmit.Instance.IfNotExists(false),
            Sequence.Create<SqlName, SqlComma>(name));
    }

    public static SqlInsertStatement InsertSelect(SqlName table, List<SqlExpr> columnNames, SqlSelect select)
    {
        SqlInsertColumnList? columns = null;
        // An empty list emits no column list at all, so values then go in by position;
        // TakesEveryValueByPosition is the check that makes this sound.
        if (columnNames.Count > 0)
            columns = SqlEmit.Instance.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(columnNames));

        return SqlEmit.Instance.InsertStatement(
            SqlEmit.Instance.InsertStartKeyword(),
            SqlEmit.Instance.InsertIntoBody(
                SqlEmit.Instance.InsertionTargetName(table),
                true,
                SqlEmit.Instance.InsertValuesSubQuery(select, columns)));
    }
}

public static class TSqlOutputClauseReader
{
    private const string DeletedPseudoTable = "deleted";
    private const string InsertedPseudoTable = "inserted";

    public static TSqlOutputIntoTarget? ReadIntoTarget(SqlOutputClause output)
    {
        // `OUTPUT ... INTO variable` is a TABLE variable.
        if (!output.Into.HasValue || !output.TableVariable.HasValue)
            return null;

        var variable = output.TableVariable.Value;
        // With no separate column list, `INTO t(a, b)` parses as a function call, so its arguments
        // become the column names. A non-regular argument yields a null expression, which IdentOf
        // maps to null, making the whole target null.
        if (variable is SqlFunctionExpr { Name: SqlExprName functionName } function
            && !output.ColumnNameList.HasValue)
        {
            return ReadIntoTarget(
                functionName,
                function.ArgumentList.Arguments.Select(argument =>
                    FunctionArgumentUtils.ToRegularArgument(argument)?.Expr));
        }

        if (variable is SqlExprName name)
        {
            var columnExprs = Enumerable.Empty<SqlExpr>();
            if (output.ColumnNameList.HasValue)
                columnExprs = output.ColumnNameList.Value.ColumnNames.Select(column => column.ToNameExpr());

            return ReadIntoTarget(name, columnExprs);
        }

        return null;
    }

    /// <summary>
    /// Returns true only when positional insertion of valueCount values fits the table. Known
    /// columns must match the count exactly and include no identity column; for example, 3 columns
    /// with one identity and 3 values gives false. A table type falls back to its content count. An
    /// unresolved table is assumed to fit.
    /// </summary>
    public static bool TakesEveryValueByPosition(SqlName table, int valueCount, TSqlToSnowContext ctx)
    {
        var tableSymbol = TSqlTopRewriteUtils.ResolveTableSymbol(table, ctx.SymbolResolver);
        var columns = tableSymbol?
            .Symbols
            .OfType<IColumnSymbol>()
            .ToList();

        if (columns is { Count: > 0 })
        {
            // Every column must be able to receive the matching value.
            return columns.Count == valueCount &&
                   columns.All(column =>
                       !column.ConstraintTypes.HasFlag(SqlConstraintType.Identity));
        }

        if (ctx.SymbolResolver?.GetSymbol<ISqlTypeSymbol>(table)?.Type
                is ISqlMultiTypeCollectionSymbolType { Contents.Count: > 0 } multi)
        {
            return multi.Contents.Count == valueCount;
        }

        return true;
    }

    /// <summary>
    /// Numeric literals count only when their text holds a whole number, so `5` and `5.00` pass but
    /// `5.5` and `1e3` do not. Column references must use the `deleted` or `inserted` prefix,
    /// compared ignoring case, and must pass IsColumnIdentifier. Anything else gives null.
    /// </summary>
    public static TSqlOutputItem? ReadItem(SqlExpr item)
    {
        switch (item)
        {
            case SqlLiteralExpr { Literal.Kind: LiteralKind.Boolean
                or LiteralKind.Null
                or LiteralKind.String
                or LiteralKind.UnicodeString } literal:
                return new TSqlOutputItem(TSqlOutputItemKind.Literal, literal);

            case SqlLiteralExpr { Literal.Kind: LiteralKind.Decimal
                    or LiteralKind.Double
                    or LiteralKind.Integer } literal
                when StoresTheSameInteger(literal.Literal.Text):
                return new TSqlOutputItem(TSqlOutputItemKind.Literal, literal);

            case TSqlQualifiedNameExpr
            {
                Left: TSqlSingleNameExpr pseudoTable,
                Right: not null and var column
            } when IsColumnIdentifier(column.Name.Text):
            {
                var pseudoTableName = pseudoTable.GetName(NameFormat.Standard);
                if (pseudoTableName.Equals(DeletedPseudoTable, StringComparison.OrdinalIgnoreCase))
                    return new TSqlOutputItem(TSqlOutputItemKind.DeletedColumn, column);
                if (pseudoTableName.Equals(InsertedPseudoTable, StringComparison.OrdinalIgnoreCase))
                    return new TSqlOutputItem(TSqlOutputItemKind.InsertedColumn, column);

                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// Recursive: a qualified path converts both its left and right parts and yields null if either
    /// fails. `@` names stay variable names so table variables survive the conversion.
    /// </summary>
    public static SqlName? ToTableName(ISqlName name)
    {
        switch (name)
        {
            case SqlName tableName:
                return tableName;

            case SqlQualifiedNameExprBase path
                when ToTableName(path.GetLeftPart()) is { } database
                && ToTableName(path.GetRightPart()) is { } table:
                return SqlEmit.Instance.DotName(database, table);

            case TSqlAtNameExpr variable:
                return TSqlEmit.Instance.AtName(variable.Name);

            case TSqlSingleNameExpr simpleName:
                return SqlEmit.Instance.SimpleName(simpleName.Name);

            case SqlSingleNameExpr simpleName:
                return SqlEmit.Instance.SimpleName(simpleName.Name);

            default:
                return null;
        }
    }

    /// <summary>
    /// For INSERT, the clause on the body itself wins over one on the nested INTO body. For UPDATE,
    /// only the first output option is used.
    /// </summary>
    public static SqlOutputClause? GetOutputClause(SqlDataManipulationLanguage statement)
    {
        switch (statement)
        {
            case SqlUpdateStatement update:
                return update.UpdateOptions.OfType<TSqlUpdateOutputClauseOption>().FirstOrDefault()?.OutputClause;

            case SqlInsertStatement { Body: TSqlInsertBodyStatement body }:
                if (body.OutputClause.HasValue)
                    return body.OutputClause.Value;
                if (body.IntoBody is TSqlInsertIntoBodyStatement intoBody && intoBody.OutputClause.HasValue)
                    return intoBody.OutputClause.Value;

                return null;
        }

        return null;
    }

    public static SqlIdent? IdentOf(SqlExpr expr) =>
        expr switch
        {
            TSqlSingleNameExpr tSql => tSql.Name,
            SqlSingleNameExpr sql => sql.Name,
            _ => null
        };

    public static bool IsColumnIdentifier(string text)
    {
        // Empty text is rejected first so the index on the next line cannot go out of range.
        if (text.Length == 0)
            return false;

        return text[0] is '_' or '[' or '"' || char.IsLetter(text[0]);
    }

    private static TSqlOutputIntoTarget? ReadIntoTarget(
        SqlExprName name,
        IEnumerable<SqlExpr> columnExprs)
    {
        var table = ToTableName(name);
        if (table == null)
            return null;

        var columns = new List<SqlSimpleName>();
        foreach (var expr in columnExprs)
        {
            var column = IdentOf(expr);
            if (column == null)
                return null;

            columns.Add(SqlEmit.Instance.SimpleName(column));
        }

        return new TSqlOutputIntoTarget(table, columns);
    }

    /// <summary>
    /// Trace `12.00`: the point is at 2, so whole is `12` and fraction is `00`, which gives true. A
    /// lone `.` leaves both parts empty and gives false. A sign such as `-1` fails because `-` is
    /// not a digit.
    /// </summary>
    private static bool StoresTheSameInteger(string text)
    {
        var decimalPoint = text.IndexOf('.');
        if (decimalPoint < 0)
            return text.Length > 0 && text.All(char.IsAsciiDigit);

        var whole = text[..decimalPoint];
        var fraction = text[(decimalPoint + 1)..];

        return (whole.Length > 0 || fraction.Length > 0)
            && whole.All(char.IsAsciiDigit)
            && fraction.All(character => character == '0');
    }
}

/// <summary>
/// Destination of an OUTPUT INTO; an empty Columns list means no explicit column names were given.
/// </summary>
public sealed record TSqlOutputIntoTarget(SqlName Table, List<SqlSimpleName> Columns);

/// <summary>
/// Value holds the literal or the column name, and Kind says how to read it.
/// </summary>
public sealed record TSqlOutputItem(TSqlOutputItemKind Kind, SqlExpr Value);
