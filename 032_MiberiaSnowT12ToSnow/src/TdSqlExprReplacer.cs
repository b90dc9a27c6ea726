/*
 * Routes each SQL expression to the highest-priority imported handler that accepts it during the
 * T12-to-Snow conversion. Handlers are sorted once, on first use. IsApplicable asks whether any
 * handler accepts the node. NewNode then asks the handlers again in sorted order, so the first
 * match builds the replacement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Interfaces;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSqlExprReplacer : TdSingleReplaceAstDelegate<SqlExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly List<ITdSqlExprHandler> handlers;
        private List<ITdSqlExprHandler> sortedHandlers;

        [ImportingConstructor]
        public TdSqlExprReplacer([ImportMany] IEnumerable<ITdSqlExprHandler> handlers)
        {
            this.handlers = handlers.ToList();
        }

        /// <summary>
        /// The sorted list is built on first access and cached. OrderByDescending is stable, so
        /// handlers that share a priority keep the order they were imported in.
        /// </summary>
        private List<ITdSqlExprHandler> SortedHandlers => 
            sortedHandlers ?? (sortedHandlers = handlers.OrderByDescending(h => h.SCPriority).ToList());

        public override PriorityLevel SCPriority => PriorityLevel.Special;

        protected override bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context) => 
            SortedHandlers.Any(h => h.IsApplicable(node, context));

        protected override SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext ctx)
        {
            foreach (var h in SortedHandlers)
            {
                if (h.IsApplicable(node, ctx)) return h.NewNode(node, ctx);
            }
            // When no handler accepts the node, the node is returned unchanged.
            return node; 
        }
    }
}
