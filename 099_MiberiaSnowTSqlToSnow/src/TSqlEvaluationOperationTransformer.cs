/*
 * Converts a T-SQL comparison to JavaScript output, with a special case for comparing xact_state
 * or @@trancount against the literal 0. When either side names one of those and either side is the
 * literal "0", ctx.ZeroInCurrentTransaction is set to true. In that case any operator other than
 * equal or different is replaced by a different comparison on the same operands. The possibly
 * rebuilt node is then passed to EvaluationOperationTransformer, and AfterChildren resets the flag
 * to false.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlEvaluationOperationTransformer : TSqlBaseTransformer<SqlEvaluationOperation, TSqlToJSContext>
    {
        private const string ZeroNumber = "0";

        private static readonly HashSet<string> MappedCurrentTransactions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "xact_state",
            "@@trancount",
        };

        protected override void Transform(
            SqlEvaluationOperation node,
            IBuilderSlot target,
            TSqlToJSContext ctx)
        {
            // Passed by ref so that a rebuilt node, not the original, reaches
            // EvaluationOperationTransformer below.
            CheckCurrentTransaction(ref node, ctx);

            var moduleProvider = new EvaluationOperationTransformer();
            moduleProvider.TransformEvaluationOperation(node, target, ctx);
        }

        protected override void AfterChildren(SqlEvaluationOperation node, TSqlToJSContext ctx)
        {
            ctx.ZeroInCurrentTransaction = false;
        }

        private void CheckCurrentTransaction(ref SqlEvaluationOperation node, TSqlToJSContext ctx)
        {
            if (IsExpressionMapped(node.Left) || IsExpressionMapped(node.Right))
            {
                IsCurrentTransaction(ref node, ctx);
            }
        }

        private bool IsExpressionMapped(SqlExpr expr)
        {
            if (expr is TSqlAtNameExpr atName)
            {
                // For an @-name the raw text is looked up; for a function call, its name in Ascii
                // format.
                return MappedCurrentTransactions.Contains(atName.Name.Text);
            }
            if (expr is SqlFunctionExpr function)
            {
                return MappedCurrentTransactions.Contains(FunctionArgumentUtils.GetFunctionName(function, Miberia.AnsiSql.AST.NameFormat.Ascii));
            }
            return false;
        }

        private void IsCurrentTransaction(ref SqlEvaluationOperation node, TSqlToJSContext ctx)
        {
            if (ThereIsZeroLiteral(node))
            {
                ctx.ZeroInCurrentTransaction = true;
                // Example: @@trancount > 0 is rebuilt as a SqlDifferent with the same two
                // operands, whereas SqlEql and SqlDifferent keep their operator but still set the
                // flag.
                if (!(node is SqlDifferent) && !(node is SqlEql))
                {
                    ToDifferentOperator(ref node);
                }
            }
        }

        private bool ThereIsZeroLiteral(SqlEvaluationOperation node)
        {
            var leftLiteral = node.Left as SqlLiteralExpr;
            // Only a literal whose text is exactly "0" counts, so "00" or "0.0" do not. A side
            // that is not a literal gives false through the null-conditional.
            var isLeftZeroNumber = leftLiteral?.Literal.Text.Equals(ZeroNumber) ?? false;
            var rightLiteral = node.Right as SqlLiteralExpr;
            var isRightZeroNumber = rightLiteral?.Literal.Text.Equals(ZeroNumber) ?? false;
            return isLeftZeroNumber || isRightZeroNumber;
        }

        private void ToDifferentOperator(ref SqlEvaluationOperation node)
        {
            // Rebuilt from the same Left and Right, with a fresh empty Comments instance.
            node = SqlEmit.Instance.Different(node.Left, node.Right, null, new Comments());
        }
    }
}
