/*
 * Replaces a T-SQL IF by the single statement in its ELSE branch when the IF has no ELSE IF
 * branches and its condition passes the database-mirroring EXISTS check. IsApplicable runs that
 * test through IsUnwrappable. ReplaceTopLevel then drops the condition and the THEN branch and
 * passes the ELSE statement through NormalizeTopLevelStatement, which turns a single-row INSERT
 * ... VALUES into INSERT ... SELECT.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Unwraps an <c>IF</c> that has no <c>ELSE IF</c> branches, whose condition is the
/// database-mirroring <c>EXISTS</c> predicate and whose <c>ELSE</c> holds exactly one
/// statement: the whole <c>IF</c> is replaced by that statement. A single-row
/// <c>INSERT ... VALUES</c> in that position is rewritten to a SELECT-source INSERT.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlDatabaseMirroringIfExistsReplacer
    : TopLevelUnitReplaceAstDelegate<SqlBaseIf, SqlStat, TSqlToSnowContext>
{
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseMirroringIfExistsReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Important;

    protected override bool IsApplicable(
        SqlBaseIf node,
        TSqlToSnowContext context)
    {
        return IsUnwrappable(node, context.SymbolResolver, systemCatalogMapper);
    }

    protected override bool ReplaceTopLevel(
        SqlBaseIf node,
        TSqlToSnowContext ctx,
        out SqlStat result)
    {
        // The out value is set on every path: the node itself is the fallback when no ELSE
        // statement is found, and true is reported either way.
        result = node;
        if (TryGetElseStatement(node, out var body))
        {
            result = NormalizeTopLevelStatement(body, ctx);
        }

        return true;
    }

    public static bool IsUnwrappable(
        SqlBaseIf node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        // All three conditions must hold, and the structural checks come first, so the catalog
        // lookup is skipped for an IF with ELSE IF branches or whose ELSE is missing or has more
        // than one statement.
        return node.ElseIf.Count == 0
            && TryGetElseStatement(node, out _)
            && TSqlDatabaseMirroringCatalog.IsDatabaseMirroringExistsPredicate(
                node.ConditionalExpression, symbolResolver, systemCatalogMapper);
    }

    /// <summary>
    /// Rewrites the unwrapped T-SQL statement: a single-row <c>INSERT ... VALUES</c> becomes an
    /// <c>INSERT ... SELECT</c>; every other statement is kept as it is.
    /// </summary>
    private static SqlStat NormalizeTopLevelStatement(SqlStat statement, TSqlToSnowContext ctx)
    {
        if (statement is not TSqlStat tsqlStatement)
        {
            return statement;
        }

        var replaced = RewriteSingleRowValuesInsert(tsqlStatement.Stat, ctx);
        // The inner statement is rewrapped with semicolon: false even when
        // RewriteSingleRowValuesInsert returned it unchanged.
        return TSql.Stat(replaced, semicolon: false);
    }

    private static ISqlStatement RewriteSingleRowValuesInsert(
        ISqlStatement statement,
        TSqlToSnowContext ctx)
    {
        // Every link of the pattern must match, ending in exactly one parenthesized VALUES row; a
        // multi-row VALUES such as (1, 2), (3, 4) falls through unchanged.
        if (statement is not SqlInsertStatement insert
            || insert.Body is not TSqlInsertBodyStatement insertBody
            || insertBody.IntoBody is not TSqlInsertIntoBodyStatement insertIntoBody
            || insertIntoBody.InsertBody.Value is not TSqlInsertIntoValues values
            || values.RowList.Count != 1
            || values.RowList.FirstOrDefault() is not SqlParenthesizedExpr row)
        {
            return statement;
        }

        // The row's expressions become the select list, so VALUES (1, 'a') turns into SELECT 1,
        // 'a'.
        var selectSource = Sql.Select(
            Sql.SelectBody(null, row.Expr.ToList(), null),
            null,
            null,
            null);

        // Copies are built from the innermost body outward, each taking the context as
        // trackerTokenSource, so only the VALUES source is swapped.
        var selectInsertIntoBody = insertIntoBody.Copy(
            insertBody: Sql.InsertValuesSubQuery(selectSource),
            trackerTokenSource: ctx);

        var selectInsertBody = insertBody.Copy(intoBody: selectInsertIntoBody, trackerTokenSource: ctx);
        return insert.Copy(body: selectInsertBody, trackerTokenSource: ctx);
    }

    private static bool TryGetElseStatement(
        SqlBaseIf node,
        out SqlStat statement)
    {
        // The out value defaults to the IF itself. An ELSE with no statements or several, or whose
        // one statement is not an SqlStat, gives false.
        statement = node;
        if (node.Else.HasValue
            && node.Else.Value.Statements.Count == 1
            && node.Else.Value.Statements[0] is SqlStat body)
        {
            statement = body;
            return true;
        }

        return false;
    }
}
