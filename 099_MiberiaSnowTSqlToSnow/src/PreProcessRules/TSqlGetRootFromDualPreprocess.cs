/*
 * Marks the lone DUAL table source of a select as ignored when the select contains a GETROOT call
 * or a scope resolution on a geography type anywhere among its descendants. Every other select,
 * including one whose FROM clause has several tables or a non-DUAL source, is left untouched.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SelveDor.Lineage;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks as ignored the DUAL source of a selection that calls GetRoot() or resolves a
/// geography type member.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlGetRootFromDualPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    private const string Dual = "DUAL";

    protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // A null FromClause makes the count null, and null != 1 is true, so the method returns
        // before FromClause.Tables is read again.
        if (node.FromClause?.Tables.Count != 1 ||
            node.FromClause.Tables.First is not SqlTableOrQueryFactor source ||
            !source.TableOrQuery.GetName(NameFormat.EscapedUncapped)
                .Equals(Dual, System.StringComparison.OrdinalIgnoreCase) ||
            !SelectsDummyDualValue(node))
        {
            return;
        }

        source.Ignore(ctx.ItemInstance);
    }

    private static bool SelectsDummyDualValue(TSqlSelectBody node)
    {
        // The search covers all descendants, nested subqueries included, and stops at the first
        // match.
        foreach (Compound compound in node.DescendentCompounds())
        {
            if (compound is SqlFunctionExpr function && IsGetRoot(function))
            {
                return true;
            }

            if (compound is TSqlScopeResolution scope && TSqlGeographyScope.IsGeographyType(scope.Left))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsGetRoot(SqlFunctionExpr function)
    {
        // Brackets are stripped and the comparison ignores case, so [GetRoot] and getroot both
        // match.
        string name = function.GetName().GetName(NameFormat.EscapedUncapped);
        Miberia.Snow.Common.CommonUtils.RemoveBrackets(ref name);
        return name.Equals("GETROOT", System.StringComparison.OrdinalIgnoreCase);
    }
}
