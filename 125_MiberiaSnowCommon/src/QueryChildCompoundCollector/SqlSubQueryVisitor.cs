/*
 * Stops the search from descending into a subquery's children when the context's
 * SkipChildSubqueries flag is set; when the flag is clear it returns and leaves traversal
 * unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.QueryChildCompoundCollector;

[Export("QueryChildCompoundCollectorContract", typeof(IExtensibleAstDelegate))]
public class SqlSubQueryVisitor : BaseSearchAstDelegate<SqlSubQuery, QueryChildCompoundCollectorContext>
{
    protected override void Visit(SqlSubQuery node, QueryChildCompoundCollectorContext ctx)
    {
        if (!ctx.SkipChildSubqueries)
            return;

        ctx.Visitor.SkipChildren(true);
    }
}
