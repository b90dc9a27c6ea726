/*
 * Collects dynamic SQL information from T-SQL expressions under the dynamic SQL collector
 * contract. It skips literals, N-literals and concatenations, and it skips plus expressions only
 * when the wrapped context is a TSqlToJSContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExprCollector : SqlExprCollector<CollectDynamicTSqlInfoContext>
    {
        protected override bool IsApplicable(SqlExpr node, CollectDynamicTSqlInfoContext ctx)
        {
            return !IgnoredCollectors.Contains(node.GetType())
                && (!(ctx.Context is TSqlToJSContext) || !(node is SqlPlus));
        }

        protected override HashSet<Type> IgnoredCollectors { get; } = new HashSet<Type>
        {
            typeof(SqlLiteralExpr),
            typeof(SqlConcatenation),
            typeof(SqlNLiteralExpr)
        };
    }
}
