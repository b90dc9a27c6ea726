using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;


namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Reads a system view or table column that has no Snowflake object behind
/// it, but whose value is a key of one structured column of a mapped catalog.
/// The computed value is PARSE_JSON(column):key cast to VARCHAR, projected
/// under the source name, with an optional fallback to a sibling column.
/// </summary>
public static class SystemCatalogJsonKeyColumn
{

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static SfEmit Sf { get => SfEmit.Instance; }
    private const string ClientApplicationIdColumn = "CLIENT_APPLICATION_ID";

    private readonly record struct JsonKeyRewrite(string Key, string FallbackColumn);

    /// <summary>
    /// The json key read for each rewritten column, by source object: PROGRAM_NAME
    /// on SYS.DM_EXEC_SESSIONS is the APPLICATION key, falling back to
    /// CLIENT_APPLICATION_ID.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, JsonKeyRewrite>> JsonKeyColumns = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SYS.DM_EXEC_SESSIONS"] = new(StringComparer.OrdinalIgnoreCase)
        {
            ["PROGRAM_NAME"] = new("APPLICATION", ClientApplicationIdColumn)
        }
    };

    /// <summary>
    /// Whether the source column renders as a rewritten json access, for the
    /// callers that hold the column name but not the object's symbol.
    /// </summary>
    public static bool IsJsonKey(string sourceObjectName, string sourceColumnName)
        => TryGetRewrite(sourceObjectName, sourceColumnName, out _);

    /// <summary>
    /// Whether the column of this builtin catalog object renders as a
    /// rewritten json access.
    /// </summary>
    public static bool IsJsonKey(ISystemCatalogMapper mapper, IDdlSymbol? owner, string sourceColumnName)
        => owner is not null
            && mapper.IsBuiltinViewOrTable(owner)
            && mapper.TryToMapColumn(owner, sourceColumnName, out var sourceObjectName, out _)
            && IsJsonKey(sourceObjectName, sourceColumnName);

    public static SqlExpr Build(SqlExpr targetColumn, string sourceObjectName, string sourceColumnName, TSqlToSnowContext ctx)
    {
        // The result is not checked, so callers must first confirm the column with IsJsonKey;
        // otherwise rewrite is default and its null Key is read below.
        TryGetRewrite(sourceObjectName, sourceColumnName, out var rewrite);

        // PARSE_JSON turns the text column into a variant so the key can be read with the colon
        // path access.
        SqlExpr access = Sf.SemiStructuredAccessExpression(
            Sql.FunctionExpr(
                Sql.SingleNameExpr("PARSE_JSON"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(targetColumn) })),
            Sql.SimpleName(rewrite.Key));

        // The key read yields a variant; casting to VARCHAR gives the column text, as it has in
        // the source.
        SqlExpr result = Sql.ExplicitCast(access, Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null));

        // An empty or null fallback column means the key read alone is the answer.
        if (!string.IsNullOrEmpty(rewrite.FallbackColumn))
        {
            // When the json has no such key the cast yields NULL, and COALESCE then takes the
            // sibling column instead.
            result = Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(result),
                    Sql.Argument(SiblingColumn(targetColumn, rewrite.FallbackColumn, ctx))
                }));
        }

        // Projected under the source column name so the query result keeps the name it had.
        return SystemColumnProjectedName.KeepWhenProjected(result, sourceColumnName, ctx);
    }

    private static bool TryGetRewrite(string? sourceObjectName, string sourceColumnName, out JsonKeyRewrite rewrite)
    {
        rewrite = default;
        // Object names match ignoring case through the dictionaries' comparers; column names also
        // lose their delimiters, so [program_name] still matches.
        if (string.IsNullOrEmpty(sourceObjectName)
            || !JsonKeyColumns.TryGetValue(sourceObjectName, out var columns)
            || !columns.TryGetValue(CommonUtils.StripIdentifierDelimiters(sourceColumnName), out var hit))
        {
            return false;
        }

        rewrite = hit;
        return true;
    }

    private static SqlExpr SiblingColumn(SqlExpr targetColumn, string columnName, TSqlToSnowContext ctx)
    {
        // A qualified target keeps its qualifier on the sibling, so the fallback reads the same
        // source's column.
        if (targetColumn is TSqlQualifiedNameExpr qualified)
        {
            return qualified.Copy(null, null, TSqlEmit.Instance.SingleNameExpr(Sql.Ident(columnName)), ctx);
        }

        // An unqualified target gives an unqualified sibling, resolved like the target itself.
        return TSqlEmit.Instance.SingleNameExpr(Sql.Ident(columnName));
    }
}
