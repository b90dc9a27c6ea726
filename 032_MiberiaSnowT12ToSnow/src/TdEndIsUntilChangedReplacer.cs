/*
 * Rewrites END calls that carry an END IS predicate of the until-closed or until-changed kind, and
 * acts only when period datatypes are enabled. IsApplicable checks the context flag, the function
 * name and the first post-function. NewNode then branches on the predicate kind. The until-closed
 * form is returned unchanged, with an issue attached. The until-changed form becomes an equality
 * or inequality between a native period-end call and a max-bound literal. When the operand
 * resolves to a derived period, that period is rebuilt as the only argument before the end call is
 * built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlCompositeFunction, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable;


namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdEndIsUntilChangedReplacer : TdSingleReplaceAstDelegate<SqlCompositeFunction, SqlExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Compared case-insensitively against the simple function name, and also returned as
        /// SelectionKey.
        /// </summary>
        private const string EndFunction = "END";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        protected override object SelectionKey => EndFunction;

        protected override bool IsApplicable(SqlCompositeFunction node, T12ToSnowReplacerContext context)
        {
            if (!context.UsePeriodDatatype)
            {
                return false;
            }

            if (!EndFunction.Equals(
                    FunctionArgumentUtils.GetFunctionName(node, NameFormat.Simple),
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Only the first post-function is examined; a node without one fails this type test
            // and is skipped.
            return node.PostFunctions.First is TdEndIsFunction;
        }

        protected override SqlExpr NewNode(
            SqlCompositeFunction node,
            T12ToSnowReplacerContext ctx)
        {
            // The type check is repeated here, so a node that reaches NewNode without the
            // predicate yields null instead of a cast failure.
            var endIsPredicate = node.PostFunctions.First as TdEndIsFunction;

            if (endIsPredicate is null)
            {
                return null;
            }

            string endIsKeyword = endIsPredicate.Keyword.Text;

            // Either the concrete subclass or the keyword text qualifies. This branch is checked
            // before until-changed, so a node that matches both is treated as until-closed.
            if (endIsPredicate is TdEndIsUntilClosedFunction ||
                PeriodConversionUtils.IsUntilClosed(endIsKeyword))
            {
                EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    IssueName.PeriodUntilClosedRequiresIntervalShift);

                // Hands back the same node; only the issue decoration is added.
                return node;
            }

            if (endIsPredicate is TdEndIsUntilChangedFunction ||
                PeriodConversionUtils.IsUntilChanged(endIsKeyword))
            {
                return BuildUntilChangedComparison(node, endIsPredicate, ctx);
            }

            // Neither kind matched, so there is no replacement.
            return null;
        }

        private SqlExpr BuildUntilChangedComparison(
            SqlCompositeFunction node,
            TdEndIsFunction endIsPredicate,
            T12ToSnowReplacerContext ctx)
        {
            var firstArg = node.ArgumentList.Arguments.First;
            // A missing first argument leaves firstExpr null, and that null is passed on to both
            // the resolver and the max-bound helper.
            var firstExpr = firstArg is not null
                ? FunctionArgumentUtils.GetExpression(firstArg)
                : null;
            var derivedPeriod = TdDerivedPeriodUtils.ResolveDerivedPeriod(firstExpr, ctx);
            // Keeps the original arguments unless a derived period resolves; in that case the list
            // becomes a single argument holding the built period.
            var cleanedArgumentList = node.ArgumentList;

            if (derivedPeriod is not null)
            {
                var derivedPeriodConstruct = TdDerivedPeriodUtils.BuildPeriodConstruct(derivedPeriod);
                cleanedArgumentList = Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(derivedPeriodConstruct)
                });
            }

            var nativePeriodEndCall = TdPeriodTypeFunctionsReplacer.BuildNativePeriodEnd(
                node,
                cleanedArgumentList,
                ctx);

            // The literal from the out parameter is used below even when this returns false; that
            // case is flagged instead of aborted.
            bool hasNativeMaxBound = PeriodConversionUtils.TryBuildNativeMaxBoundLiteralForPeriodOperand(
                    firstExpr,
                    ctx,
                    out var nativeMaxBoundLiteral);

            // A NOT in the predicate gives end <> maxBound, and its absence gives end = maxBound.
            SqlExpr comparisonExpression = endIsPredicate.Not.HasValue
                ? Sql.NotEq(nativePeriodEndCall, nativeMaxBoundLiteral)
                : Sql.Eql(nativePeriodEndCall, nativeMaxBoundLiteral);

            // The issue goes on the new comparison rather than on the original node, because the
            // comparison is what replaces it.
            if (!hasNativeMaxBound)
            {
                EwiProcessor.AddEwiDecoration(
                    comparisonExpression,
                    ctx,
                    IssueName.PeriodMaxBoundLiteralNotResolved);
            }

            return comparisonExpression;
        }
    }
}
