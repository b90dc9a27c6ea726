/*
 * Rewrites single-argument ARRAY_AGG and ARRAY_CONCAT_AGG calls into Snowflake-style array
 * expressions. NewNode first renames ARRAY_CONCAT_AGG to ARRAY_AGG. It then moves any ORDER BY
 * found inside the argument into a WITHIN GROUP clause and any LIMIT into an ARRAY_SLICE wrapper.
 * Last, it wraps concat aggregates in ARRAY_FLATTEN. For example, ARRAY_CONCAT_AGG(x ORDER BY y
 * LIMIT 3) becomes ARRAY_FLATTEN(ARRAY_SLICE(ARRAY_AGG(x) WITHIN GROUP (ORDER BY y), 0, 3)).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArrayAggReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        /// <summary>
        /// Start index passed to ARRAY_SLICE, so LIMIT n keeps the first n elements.
        /// </summary>
        private const int ArraySliceStartPosition = 0;

        protected override object[] GetSelectionKeys()
        {
            return [ "ARRAY_CONCAT_AGG","ARRAY_AGG"];
        }

        /// <summary>
        /// Calls with any other argument count are left untouched.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var newFunction = GetNewFunction(node, ctx);

            // Only a composite argument can carry ORDER BY or LIMIT; a plain argument passes
            // through with just the rename.
            if (node.ArgumentList.Arguments[0] is SqlCompositeArgument compositeArg)
            {
                // The copy gets an empty third list, because the ORDER BY and LIMIT read below are
                // placed outside the call instead of inside it.
                var newArgument = compositeArg.Copy(null, null, [], ctx);
                    
                newFunction = newFunction.Copy(null, Sql.ArgumentList([newArgument]), ctx);

                var orderBy = compositeArg.PostArguments
                    .OfType<SqlOrderBy>()
                    .FirstOrDefault();
                var limit = compositeArg.PostArguments
                    .OfType<SqlLimitClause>()
                    .FirstOrDefault();

                // ORDER BY is applied before LIMIT, so the slice takes the first elements of the
                // already sorted array.
                if (orderBy != null)
                {
                    newFunction = CreateArrayAggWithOrderBy(orderBy, newFunction);
                }

                if (limit != null)
                {
                    newFunction = CreateArrayAggWithLimit(limit, newFunction);
                }
            }
            
            // The check reads the original node, because newFunction may already be renamed to
            // ARRAY_AGG by this point.
            if (IsArrayConcatAgg(node))
            {
                newFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident( "ARRAY_FLATTEN")), Sql.ArgumentList([Sql.Argument(newFunction)]));

            }

            return newFunction;
        }

        private static SqlFunctionExpr CreateArrayAggWithOrderBy(SqlOrderBy orderBy, SqlFunctionExpr newFunction)
        {
            var withinGroup = Sql.WithinGroup(within: true, group: true, orderBy);
            return Sql.CompositeFunction(
                Sql.SingleNameExpr(Sql.Ident( "ARRAY_AGG")),
                newFunction.ArgumentList,
                [withinGroup]);
        }

        /// <summary>
        /// Wraps the aggregate as ARRAY_SLICE(agg, 0, limit), reusing the LIMIT expression as the
        /// slice end.
        /// </summary>
        private static SqlFunctionExpr CreateArrayAggWithLimit(SqlLimitClause limit, SqlFunctionExpr newFunction)
        {
            var sliceArguments = new List<SqlArgumentBase>
           {
               Sql.Argument(newFunction),
               Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(ArraySliceStartPosition))),
               Sql.Argument(limit.LimitValue)
           };

            return Sql.FunctionExpr( Sql.SingleNameExpr(Sql.Ident("ARRAY_SLICE")),Sql.ArgumentList(sliceArguments));
        }

        /// <summary>
        /// Matches the name case-insensitively, so array_concat_agg is also recognised.
        /// </summary>
        private static bool IsArrayConcatAgg(SqlFunctionExpr node)
        {
            var functionName = node.GetFunctionName();
            return functionName.Equals("ARRAY_CONCAT_AGG", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// ARRAY_AGG calls are returned as they are. ARRAY_CONCAT_AGG is renamed to ARRAY_AGG so
        /// that it collects the input arrays, which NewNode later merges with ARRAY_FLATTEN.
        /// </summary>
        private static SqlFunctionExpr GetNewFunction(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            if (!IsArrayConcatAgg(node))
            {
                return node;
            }

            return node.Copy(
                Sql.SingleNameExpr(Sql.Ident("ARRAY_AGG")),
                argumentList: null,
                ctx);
        }
    }
}
