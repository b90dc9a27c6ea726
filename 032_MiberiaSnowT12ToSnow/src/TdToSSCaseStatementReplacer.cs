/*
 * Rewrites a CASE statement that has a value to match. The value is wrapped in a parenthesized
 * boolean value expression, and each WHEN arm, plus the ELSE arm when present, goes through
 * EmptyBranchGuard. The result is a copy of the node built from these rewritten parts.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSCaseStatementReplacer : TdSingleReplaceAstDelegate<SqlCaseStatement, SqlCaseStatement, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCaseStatement node, T12ToSnowReplacerContext context)
        {
            // Cases without a match value are left alone, and already-parenthesized values are
            // skipped, so the wrapper that NewNode adds is never wrapped a second time.
            return node.ValueToMatch.HasValue &&
                   node.ValueToMatch.Value is not SqlParenthesizedExpr &&
                   node.ValueToMatch.Value is not SqlParenthesizedBooleanValueExpression;
        }

        protected override SqlCaseStatement NewNode(SqlCaseStatement node, T12ToSnowReplacerContext ctx)
        {
            var translatedWhenCases = new List<SqlCaseWhenStatement>();

            foreach (var when in node.WhenCases)
            {
                translatedWhenCases.Add(EmptyBranchGuard
                                              .GuardWhenArm(when, ctx.ItemInstance, ctx));
            }

            // ElseCase is optional; an absent else passes through to the copy unchanged.
            var translatedElseCase = node.ElseCase;
            if (translatedElseCase.HasValue)
            {
                translatedElseCase = EmptyBranchGuard
                                              .GuardElseArm(translatedElseCase.Value, ctx.ItemInstance, ctx);
            }

            // ValueToMatch.Value depends on IsApplicable having required HasValue; ctx also serves
            // as the tracker token source for the copied node.
            var newNode = node.Copy(valueToMatch: SqlEmit.Instance.ParenthesizedBooleanValueExpression(node.ValueToMatch.Value),
                                    whenCases: translatedWhenCases.ToSeq(),
                                    elseCase: translatedElseCase,
                                    trackerTokenSource: ctx);

            return newNode;
        }
    }
}
