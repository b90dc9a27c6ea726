/*
 * Decides when a BIT or BOOLEAN value flows into a character-like slot and, in that case, wraps it
 * in an explicit INT cast. Type facts come from the T-SQL type solver for simple operands. For
 * projected columns, INSERT targets and procedure result sets, they come from table symbols
 * instead. A column looked up across several source tables gets a type only when exactly one table
 * owns it. The Try methods report failure by returning false with a null out list.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

public static class TSqlBitCharacterRendering
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Membership here decides IsCharacter. The set covers binary, XML and text types as well as
    /// the character types, so all of these targets get the INT rendering.
    /// </summary>
    private static readonly HashSet<SqlType> CharacterTypes =
    [
        SqlType.Character, SqlType.CharacterVarying, SqlType.CharacterLargeObject,
        SqlType.NChar, SqlType.NVarchar, SqlType.NText,
        SqlType.Varbinary, SqlType.Varbinary, SqlType.BinaryLargeObject,
        SqlType.BinaryType,
        SqlType.Xml,
        SqlType.Text,
        SqlType.SysName
    ];

    public static bool IsBitValued(SqlExpr source, ISymbolResolverContext ctx)
        => IsStatementScopedOperand(source) && IsBit(ResolveType(source, ctx));

    /// <summary>
    /// Restricts the check to names, literals, casts, or one of these inside any depth of
    /// single-element parentheses. For example, ((x)) qualifies when x is a name. A function call
    /// or an arithmetic expression returns false before any type resolution.
    /// </summary>
    public static bool IsStatementScopedOperand(SqlExpr source)
        => source switch
        {
            SqlExprName or SqlLiteralExpr or SqlCastSpecification => true,
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized => IsStatementScopedOperand(parenthesized.Expr[0]),
            _ => false
        };

    public static bool IsBit(SqlSymbolType? type)
        => type is { Value: SqlType.Bit or SqlType.Boolean };

    public static bool IsCharacter(SqlSymbolType? type)
        => type is not null && CharacterTypes.Contains(type.Value);

    public static bool IsCharacter(ISqlDataType dataType)
        => IsCharacter(TSqlTypeAnalyzer.Instance.CreateType(dataType));

    /// <summary>
    /// Both conditions are needed. A bit source stored into a numeric target, or a character source
    /// into a character target, goes through WrapStoredValue unchanged.
    /// </summary>
    public static bool NeedsDigitRendering(SqlExpr source, SqlSymbolType targetType, TSqlToSnowContext ctx)
        => IsCharacter(targetType) && IsBitValued(source, ctx);

    public static SqlExpr WrapStoredValue(
        SqlExpr transformed,
        SqlExpr source,
        SqlSymbolType targetType,
        TSqlToSnowContext ctx)
        => NeedsDigitRendering(source, targetType, ctx)
            ? AsDigit(transformed)
            : transformed;

    public static SqlSymbolType? ResolveType(SqlExpr source, ISymbolResolverContext ctx)
        => TSqlTypeSolver.Instance.GetType(source, key => ctx.SymbolResolver.GetSymbol(key), null, true);

    /// <summary>
    /// A value traced to a source column is typed through the table symbols. Otherwise only
    /// variables, casts and literals are typed through the solver, and any other expression gives
    /// null.
    /// </summary>
    public static SqlSymbolType? ResolveProjectedType(SqlExpr value, SqlSelect select, TSqlToSnowContext ctx)
    {
        if (TSqlProjectedColumnSource.TryGetSource(value, select, out var columnName, out var sourceTables))
        {
            return ResolveSourceColumnType(columnName, sourceTables, ctx);
        }

        return value is TSqlAtNameExpr or SqlCastSpecification or SqlLiteralExpr
            ? ResolveType(value, ctx)
            : null;
    }

    public static SqlSymbolType? ResolveSourceColumnType(
        string columnName,
        IReadOnlyList<string> sourceTables,
        ISymbolResolverContext ctx)
        => ResolveSourceColumnType(columnName, sourceTables, ctx.SymbolResolver);

    public static SqlSymbolType? ResolveSourceColumnType(
        string columnName,
        IReadOnlyList<string> sourceTables,
        IAnsiSymbolResolver resolver)
    {
        // One key is built and reused for every table probe.
        var key = resolver.KeyFactory.CreateKey(columnName);
        SqlSymbolType? resolved = null;
        var count = 0;
        // Example: a column flag found in tables A and B ends with count 2, so null is returned as
        // ambiguous. If it is found only in B, B's type is returned. A table name that does not
        // resolve ends the search with null at once.
        foreach (var tableName in sourceTables)
        {
            var table = resolver.GetSymbol<ITableSymbol>(tableName);
            if (table is null)
            {
                return null;
            }

            if (table.GetSymbol(key) is IColumnSymbol column)
            {
                resolved = column.Type;
                count++;
            }
        }

        return count == 1 ? resolved : null;
    }

    public static bool TryResolveInsertTargetTypes(
        TSqlInsertIntoBodyStatement insertIntoBody,
        TSqlToSnowContext ctx,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<SqlSymbolType>? targetTypes)
    {
        targetTypes = null;
        // Fails when the target is not a plain named table or its full name does not resolve to a
        // table symbol.
        if (insertIntoBody.InsertionTarget is not SqlInsertionTargetName target
            || ctx.SymbolResolver.GetSymbol<ITableSymbol>(target.InsertionTarget.GetName(NameFormat.FullName)) is not { } table)
        {
            return false;
        }

        var keyFactory = ctx.SymbolResolver.KeyFactory;
        // With an explicit column list, the types follow the list's order, one per listed column,
        // and an empty column name fails the whole call.
        if (insertIntoBody.ColumnList.HasValue)
        {
            var types = new List<SqlSymbolType>();
            foreach (var columnExpression in insertIntoBody.ColumnList.Value.Expr)
            {
                var columnName = CommonUtils.GetExprName(columnExpression, false);
                if (string.IsNullOrEmpty(columnName))
                {
                    return false;
                }

                types.Add(((table.GetSymbol(keyFactory.CreateKey(columnName)) as IColumnSymbol)?.Type)!);
            }

            targetTypes = types;
            return true;
        }

        // Without a column list, the table's declared column order is used, and a table with no
        // declared columns fails.
        if (table.TypeElementNameList is not { Count: > 0 })
        {
            return false;
        }

        var fullTypes = new List<SqlSymbolType>();
        foreach (var columnName in table.TypeElementNameList)
        {
            if (table.GetSymbol(keyFactory.CreateKey(columnName)) is not IColumnSymbol column)
            {
                return false;
            }

            // Identity and timestamp columns are skipped, because an INSERT without a column list
            // supplies no values for them. This keeps the type list aligned with the inserted
            // values.
            if ((column.ConstraintTypes & SqlConstraintType.Identity) == 0
                && column.Type != SqlType.Timestamp)
            {
                fullTypes.Add(column.Type);
            }
        }

        targetTypes = fullTypes;
        return true;
    }

    public static bool TryResolveProcedureResultTypes(
        string? procedureName,
        TSqlToSnowContext ctx,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<SqlSymbolType>? resultTypes)
    {
        resultTypes = null;
        if (string.IsNullOrEmpty(procedureName)
            || ctx.SymbolResolver.GetAnyOverload<ITSqlProcedureSymbol>(procedureName) is not { ResultSetColumnSources.Count: > 0 } procedure)
        {
            return false;
        }

        var types = new List<SqlSymbolType>();
        // Each result column must resolve to exactly one source table column. A single failure
        // discards the whole list.
        foreach (var (columnName, sourceTables) in procedure.ResultSetColumnSources)
        {
            if (ResolveSourceColumnType(columnName, sourceTables, ctx) is not { } projectedType)
            {
                return false;
            }

            types.Add(projectedType);
        }

        resultTypes = types;
        return true;
    }

    public static SqlExpr AsDigit(SqlExpr transformed)
    {
        // Names, parameters, casts, calls, parenthesized expressions and literals are cast as they
        // stand. Anything else, such as a + b, is parenthesized first so the INT cast covers the
        // whole expression.
        var source = transformed is SqlExprName
            or SqlHostParameterName
            or SqlCastSpecification
            or SqlFunctionExpr
            or SqlParenthesizedExpr
            or SqlLiteralExpr
            or SqlExplicitCast
            ? transformed
            : Sql.ParenthesizedExpr(new SqlExpr[] { transformed });

        return Sql.ExplicitCast(source, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int)));
    }
}
