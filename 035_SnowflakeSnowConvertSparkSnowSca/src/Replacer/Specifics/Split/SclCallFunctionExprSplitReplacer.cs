/*
 * Rewrites calls to Spark's functions.split so the pattern argument is wrapped in lit. For
 * example, split(col("a"), "x") becomes split(col("a"), lit("x")). A call that passes a limit, or
 * whose pattern is not a purely alphanumeric literal, is left as it is and is registered as an EWI
 * issue instead. ShouldTransform matches by resolved symbol name, and Transform chooses between
 * the two outcomes through IsSplitWithNotSupportedParam.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Split
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclCallFunctionExprSplitReplacer : SclReplacer<SclCallFunctionExpr, SclCallFunctionExpr>
    {
        /// <summary>
        /// Both overloads are matched, but a call with the Int limit is always flagged in Transform
        /// rather than rewritten.
        /// </summary>
        private static readonly ImmutableHashSet<string> SplitsFullName = ImmutableHashSet.Create(
            "org.apache.spark.sql.functions.split(org.apache.spark.sql.Column,scala.String)",
            "org.apache.spark.sql.functions.split(org.apache.spark.sql.Column,scala.String,scala.Int)");

        /// <summary>
        /// Accepts only one or more ASCII letters or digits: "abc1" passes, while "," or "a b" do
        /// not.
        /// </summary>
        private const string MatchRegularExpression = @"^[A-Za-z0-9]+$";

        public override int Priority => 16;

        protected override bool ShouldTransform(SclCallFunctionExpr node,
            PySclReplacerContext context)
        {
            var nodeSymbol = context.SclSymbolResolver.GetSymbol(node);
            return SplitsFullName.Contains(nodeSymbol?.FullName);
        }

        protected override bool Transform(
            SclCallFunctionExpr node,
            PySclReplacerContext context,
            SclCallFunctionExpr originalNode,
            out SclCallFunctionExpr result)
        {
            // Starting from the original node means the flagged path returns it unchanged, with
            // only the issue recorded.
            result = node;
            if (IsSplitWithNotSupportedParam(node))
            {
                AddEwiMessage(result, context);
                return true;
            }

            result = node.Copy(NewArgumentsNode(node));
            return true;
        }

        private static SclTailCallFunction NewArgumentsNode(SclCallFunctionExpr node)
        {
            // Argument info is read from the inner call, not from the outer expression that
            // ShouldTransform resolved.
            var argsInfo = SclArgsResolver.GetArgsInfo(node.CallFunction);
            var functionPath = SclReplacerUtils.CreateSingleExprPath("lit");
            // The last argument, the pattern, becomes the single argument of lit.
            var argumentsNode = Scl.TailExprArgumentExprs(
                Scl.ParArgumentExprs(
                    Scl.Exprs(
                        Sequence.Create<SclExpr, SclComma>(argsInfo.LastOrDefault()?.Expr))));

            var newLastArgument = Scl.ExprExpr1(Scl.Expr1PostfixExpr(Scl.PostfixExpr(
                Scl.PrefixSimpleExpr(
                    Scl.SimpleExpr(functionPath, new SclTailExpr[] { argumentsNode })), null)),
                null);

            // The new list keeps the first argument, the column, followed by the wrapped pattern.
            // Only two-argument calls reach this point, since three-argument ones are flagged
            // earlier.
            var newArgumentsExpr = Scl.Exprs(
                Sequence.Create<SclExpr, SclComma>(argsInfo.FirstOrDefault()?.Expr, newLastArgument));

            var newArguments = Sequence.Create<SclArgumentExprs>(Scl.ParArgumentExprs(
                newArgumentsExpr));

            // The call name is kept and every argument clause is replaced by the one new list.
            return node.CallFunction.Copy(
                arguments: newArguments
            );
        }

        private static void AddEwiMessage(SclCallFunctionExpr result, IPySclReplacerContext context)
        {
            var issueCode = SclIssueResources.GetInstance().SplitParameterIssueCode;
            // Registers the split parameter issue against this node for the current project, then
            // adds the returned message to the context's EWI collection.
            var message = context.IssueManager.GetAndRegisterIssue(issueCode, context.ProjectId, result, true);
            context.CollectEwi(message);
        }

        private static bool IsSplitWithNotSupportedParam(SclCallFunctionExpr node)
        {
            var argumentsLiteral = SclArgsResolver.GetArgsLiteral(node.CallFunction);
            // Three literal arguments mean a limit was passed, which is never converted.
            if (argumentsLiteral.Length == 3) return true;
            // Fewer than two literals, or a null second entry, means the pattern is unknown and
            // the call is flagged.
            string param = argumentsLiteral.Length >= 2 ? argumentsLiteral[1] : null;
            if (param is null) return true;
            return !Regex.Match(param, MatchRegularExpression).Success;
        }
    }
}
