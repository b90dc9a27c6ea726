/*
 * For each derived table with an AS correlation name, this stores that name as the query name of
 * the inner query for the current item instance. The inner query can be a select, a CTE query, or
 * the left select of a set operation. Traversal then continues into the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlSelectNameLoader : SearchAstDelegate<SqlDerivedTableFactor, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void EnterNode(SqlDerivedTableFactor node, SqlSymbolLoaderContext ctx)
    {
        if (IsApplicable(node, out var child))
        {
            var name = node.GetName().GetName(NameFormat.SimpleQualified);
            child.SetQueryName(ctx.ItemInstance, name);
        }

        // The base call runs whether or not the node was named, so nested derived tables are still
        // visited.
        base.EnterNode(node, ctx);
    }

    private bool IsApplicable(SqlDerivedTableFactor node, out ISqlQuery? child)
    {
        child = null;
        if (!node.HasOptionType<SqlAsCorrelationName>())
        {
            return false;
        }

        if (node.DerivedTable is SqlSubQuery subQuery)
        {
            // For a set operation, only the left select receives the name.
            child = subQuery.QueryExpression switch
            {
                SqlSelect select => select,
                SqlWithCte withCte => withCte,
                SqlSetOperation { Left: SqlSelect left } => left,
                _ => null
            };
        }

        return child is not null;
    }
}
