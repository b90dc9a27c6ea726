/*
 * Replaces at-name expressions with a literal when decorations prove their value. Fetch-status or
 * error session globals proved zero become 0, and a fetch status proved to be at end of result
 * becomes -1. IsApplicable and NewNode call the same predicates, so the chosen replacement follows
 * from which of them hold. An error reference marked zero only unless raised still becomes 0 but
 * carries an EWI warning.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSProvenZeroGlobalReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
    {
        private const int ProvenValue = 0;
        /// <summary>
        /// Negated in NewNode, so the end-of-result literal is -1.
        /// </summary>
        private const int EndOfResultMagnitude = 1;

        public override PriorityLevel SCPriority => PriorityLevel.Low - 3;

        /// <summary>
        /// Any one of the three proofs is enough to replace the node.
        /// </summary>
        protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
            => IsProvenFetchStatus(node, context)
                || IsProvenError(node, context)
                || IsErrorMarkedZeroUnlessRaised(node, context);

        protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // The 0 literal is built first so the EWI decoration can be attached to it.
            var replacement = Sql.LiteralExpr(Sql.Literal(ProvenValue));
            // The warning is added only when the error is not also proved zero outright.
            if (!IsProvenError(node, ctx) && IsErrorMarkedZeroUnlessRaised(node, ctx))
                EwiProcessor.AddEwiDecoration(
                    replacement,
                    ctx,
                    IssueName.XPGSS0093_SOURCE_ERROR_CODE_MAY_HAVE_CHANGED_SINCE_THE_LAST_STATEMENT);

            // An end-of-result proof replaces the default 0 with the literal -1.
            if (IsProvenFetchStatus(node, ctx) && TSqlDecorations.IsFetchStatusProvablyEndOfResult(node, ctx.ItemInstance))
                return Sql.Negate(Sql.LiteralExpr(Sql.Literal(EndOfResultMagnitude)));

            return replacement;
        }

        /// <summary>
        /// All four conditions must hold: binding as a scripting name, fetch status,
        /// session-global, and either proof.
        /// </summary>
        private static bool IsProvenFetchStatus(TSqlAtNameExpr node, TSqlToSnowContext context)
            => TSqlToSSAtNameBinding.BindsAsScriptingName(node, context)
                && TSqlToSSAtNameBinding.IsFetchStatus(node)
                && TSqlSystemVariableUtils.IsSessionGlobal(node, context)
                && (TSqlDecorations.IsFetchStatusProvablyZero(node, context.ItemInstance)
                    || TSqlDecorations.IsFetchStatusProvablyEndOfResult(node, context.ItemInstance));

        private static bool IsProvenError(TSqlAtNameExpr node, TSqlToSnowContext context)
        {
            if (!context.ShouldMigrateToSnowScript || !TSqlToSSAtNameBinding.IsError(node) || !TSqlSystemVariableUtils.IsSessionGlobal(node, context))
                return false;

            // A mark on context.OriginalNode counts even when the current node carries none.
            if (context.OriginalNode is TSqlAtNameExpr originalAtName && IsErrorMarkedZero(originalAtName, context))
                return true;

            return IsErrorMarkedZero(node, context);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the goto-label restriction applies only to the
        /// returning-catch rule; a provably-zero mark counts in any case.
        /// </summary>
        private static bool IsErrorMarkedZero(TSqlAtNameExpr node, TSqlToSnowContext context)
            => TSqlDecorations.IsErrorProvablyZero(node, context.ItemInstance)
                || TSqlDecorations.IsErrorZeroAfterReturningCatch(node, context.ItemInstance)
                    && !context.IsInsideProcedureWithGotoLabel;

        private static bool IsErrorMarkedZeroUnlessRaised(TSqlAtNameExpr node, TSqlToSnowContext context)
        {
            // The same gating as IsProvenError: Snow Script migration, an error reference, and
            // session-global scope.
            if (!context.ShouldMigrateToSnowScript || !TSqlToSSAtNameBinding.IsError(node) || !TSqlSystemVariableUtils.IsSessionGlobal(node, context))
                return false;

            if (context.OriginalNode is TSqlAtNameExpr originalAtName && TSqlDecorations.IsErrorZeroUnlessRaised(originalAtName, context.ItemInstance))
                return true;

            return TSqlDecorations.IsErrorZeroUnlessRaised(node, context.ItemInstance);
        }
    }
}
