/*
 * Rewrites an IN predicate that sits under a POSITION call so that its right-hand side is
 * parenthesized, keeping NOT when the original had it. IsApplicable reads the parent chain from
 * the search context and checks the entry at index 2. NewNode builds a fresh predicate from the
 * original operands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Functions.Position
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdPositionArgumentReplacer : TdSingleReplaceAstDelegate<SqlInPredicate,SqlInPredicate, T12ToSnowReplacerContext>
    {
        
        private const string Position = "POSITION";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlInPredicate node, T12ToSnowReplacerContext context)
        {
            // The context must be a SearchState; any other context type throws
            // InvalidCastException here.
            var searchState = (SearchState)context;
            var parents = searchState.GetParents();
            var offsetIndex = 2;
            // At least three parents are needed before index 2 is read, so a list of two entries
            // returns false.
            if(parents.Count < offsetIndex+1)
                return false;
            if(parents[offsetIndex] is not SqlFunctionExpr func)
                return false;
            return func.GetFunctionName().Equals(Position,StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlInPredicate NewNode(SqlInPredicate node, T12ToSnowReplacerContext ctx)
        {
            var rightExpr = node.InPredicateValue;
            // A value that is already parenthesized or is a subquery is kept as is; anything else,
            // such as a bare column x, becomes (x).
            if (rightExpr is not SqlParenthesizedExpr && rightExpr is not SqlSubQuery)
            {
                rightExpr = Sql.ParenthesizedExpr(new List<SqlExpr>
                {
                    rightExpr
                });
            }

            // Only whether Not has a value is used, so a fresh NOT keyword is emitted instead of
            // the original token.
            return Sql.InPredicate(node.RowValuePredicand, rightExpr, 
                node.Not.HasValue ? SqlEmit.Instance.NotKeyword() : null);
        }
    }
}
