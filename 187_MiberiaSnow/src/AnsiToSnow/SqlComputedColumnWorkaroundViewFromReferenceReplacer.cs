/*
 * Repoints a FROM-clause table reference to its workaround view when the referenced table has an
 * entry in ctx.ComputedColumnWorkaroundViewMappings. IsApplicable runs three checks in order,
 * cheapest first, and NewNode swaps in a factor named by
 * SqlUnsupportedComputedColumnHelper.BuildViewName.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Replaces table references in FROM clauses to point to workaround views
/// instead of the original tables with unsupported computed columns.
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlComputedColumnWorkaroundViewFromReferenceReplacer : SingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, ToSnowContext>
{
    protected override bool IsApplicable(SqlTableOrQueryFactor node, ToSnowContext ctx)
    {
        // With no mappings recorded, the symbol lookup and the helper check are skipped entirely.
        if (ctx.ComputedColumnWorkaroundViewMappings.Count == 0)
        {
            return false;
        }

        if (!IsTableChangeByView(node, ctx))
        {
            return false;
        }

        if(!SqlUnsupportedComputedColumnHelper.ShouldRepointToWorkaroundView(node.TableOrQuery, ctx))
        {
            return false;
        }
        

        return true;
    }

    protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, ToSnowContext ctx)
    {
        var viewName = SqlUnsupportedComputedColumnHelper.BuildViewName(node.TableOrQuery);

        // The original factor's Options are carried over unchanged onto the new view reference.
        return Sql.TableOrQueryFactor(viewName, node.Options);
    }

    private static bool IsTableChangeByView(SqlTableOrQueryFactor node, ToSnowContext ctx)
    {
        var tableName = node.TableOrQuery.GetName(NameFormat.SimpleQualified);
        // A reference with a null or empty name cannot be resolved and is never repointed.
        if (string.IsNullOrEmpty(tableName))
        {
            return false;
        }
        var tableSymbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
        // The match uses the resolved table symbol's Key rather than the name as written, and an
        // unresolved table counts as no match.
        return tableSymbol != null && ctx.ComputedColumnWorkaroundViewMappings.Contains(tableSymbol.Key);
    }
}
