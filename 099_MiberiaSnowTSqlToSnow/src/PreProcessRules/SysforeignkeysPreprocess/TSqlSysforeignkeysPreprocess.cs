/*
 * Handles SELECT bodies whose first FROM source TSqlSysforeignkeysCatalog recognises as the
 * sysforeignkeys view. QueryWithSysforeignkeysLevel is raised around the children of such a body,
 * and a visit marks the named columns and either the WHERE clause or the whole body. The visit
 * also looks in the WHERE clause for an equality between OBJECT_NAME(FKEYID) and a non-empty
 * string literal. On the first match, that literal is recorded as the child table name on the
 * first FROM source.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.TSqlToSnow.TSqlSystemTablesUtilities;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.SysforeignkeysPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysforeignkeysPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// The counter is raised only for applicable bodies and before the base call.
    /// </summary>
    protected override void BeforeChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node))
        {
            return;
        }

        ctx.QueryWithSysforeignkeysLevel++;

        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// The applicability test is repeated so this decrement matches the increment made in
    /// BeforeChildren.
    /// </summary>
    protected override void AfterChildren(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node))
        {
            return;
        }

        ctx.QueryWithSysforeignkeysLevel--;

        base.AfterChildren(node, ctx);
    }

    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!IsApplicableNodeType(node))
        {
            return;
        }
        foreach (var column in node.Columns.Where(column => column is ISqlName))
        {
            TSqlDecorations.SetSysTableSysforeignkeys(column, ctx.ItemInstance);
        }

        if (node.WhereClause is not null)
        {
            TSqlDecorations.SetSysTableSysforeignkeys(node.WhereClause, ctx.ItemInstance);
        }
        else
        {
            TSqlDecorations.SetSysTableSysforeignkeys(node, ctx.ItemInstance);
        }

        // FromClause is non-null here because IsApplicableNodeType has already accepted the body.
        if (node.FromClause.Tables.FirstOrDefault() is SqlTableOrQueryFactor childFactor &&
            TryFindChildTableName(node, out var childTableName))
        {
            TSqlDecorations.SetSysforeignkeysChildTableName(childFactor, childTableName, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Tries each equality in the WHERE clause, in the order Descendants yields them, and stops at
    /// the first readable one. With no WHERE clause or no match, the result is false with an empty
    /// name.
    /// </summary>
    private static bool TryFindChildTableName(SqlSelectBody selectBody, out string tableName)
    {
        tableName = string.Empty;
        if (selectBody.WhereClause is null)
        {
            return false;
        }

        foreach (var equality in selectBody.WhereClause.Descendants()
                     .OfType<SqlEql>())
        {
            if (TryReadChildTableEquality(equality, out tableName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The literal may sit on either side, as in OBJECT_NAME(fkeyid) = 'Orders' or 'Orders' =
    /// OBJECT_NAME(FKEYID), and the right-hand side is tried first.
    /// </summary>
    private static bool TryReadChildTableEquality(SqlEql equality, out string tableName)
    {
        tableName = string.Empty;
        if (TryGetStringLiteral(equality.Right, out var literal) && IsChildTableNameExpr(equality.Left))
        {
            tableName = literal;
            return !string.IsNullOrEmpty(tableName);
        }

        if (TryGetStringLiteral(equality.Left, out literal) && IsChildTableNameExpr(equality.Right))
        {
            tableName = literal;
            return !string.IsNullOrEmpty(tableName);
        }

        return false;
    }

    /// <summary>
    /// OBJECT_NAME(fkeyid, 1) fails the argument count and OBJECT_NAME(rkeyid) fails the argument
    /// text; both name checks ignore case.
    /// </summary>
    private static bool IsChildTableNameExpr(SqlExpr expr)
    {
        if (expr is not SqlFunctionExpr function ||
            string.IsNullOrEmpty(function.GetFunctionName()) ||
            !function.GetFunctionName().Equals("OBJECT_NAME", System.StringComparison.OrdinalIgnoreCase) ||
            function.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        return GetFunctionArgumentText(function, 0)
            .Equals("FKEYID", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Plain and N-prefixed literals are both read through GetLiteral; an empty value, or any other
    /// kind of expression, gives false.
    /// </summary>
    private static bool TryGetStringLiteral(SqlExpr expr, out string value)
    {
        if (expr is SqlLiteralExpr literal)
        {
            value = literal.GetLiteral();
            return !string.IsNullOrEmpty(value);
        }

        if (expr is SqlNLiteralExpr nLiteral)
        {
            value = nLiteral.GetLiteral();
            return !string.IsNullOrEmpty(value);
        }

        value = string.Empty;
        return false;
    }

    private bool IsApplicableNodeType(SqlSelectBody node)
    {
        if (node.FromClause is null ||
            node.FromClause.IsError ||
            node.FromClause.Tables.FirstOrDefault() is not SqlTableOrQueryFactor factor)
        {
            return false;
        }

        // Only the first FROM source is checked, so sysforeignkeys in a later source does not make
        // the body applicable.
        return TSqlSysforeignkeysCatalog.IsSysforeignkeysView(factor.TableOrQuery.GetName());
    }
}
