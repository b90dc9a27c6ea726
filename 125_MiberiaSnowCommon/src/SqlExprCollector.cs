/*
 * Base for dynamic SQL collectors that record each applicable expression as an interpolated
 * expression and skip its children, so an expression nested in a recorded one is not recorded
 * again. Literals and concatenations are not recorded, so the walk descends into a concatenation's
 * operands.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using Miberia.Common.Contracts;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common
{

    public abstract class SqlExprCollector<TContext> : BaseSearchAstDelegate<SqlExpr, TContext>
        where TContext : CollectDynamicSqlInfoContext
    {
        protected override void BeforeChildren(SqlExpr node, TContext ctx)
        {
            if (IsApplicable(node, ctx))
            {
                ctx.AddInterpolatedExpression(node);
                ctx.Visitor.SkipChildren(true);
            }

            base.BeforeChildren(node, ctx);
        }

        protected virtual bool IsApplicable(SqlExpr node, TContext ctx)
        {
            // Matching uses the exact runtime type, so a subclass of an ignored type is still
            // collected.
            return !IgnoredCollectors.Contains(node.GetType());
        }

        protected virtual HashSet<Type> IgnoredCollectors { get; } = new() {
            typeof(SqlLiteralExpr),
            typeof(SqlConcatenation)
        };
    }
}
