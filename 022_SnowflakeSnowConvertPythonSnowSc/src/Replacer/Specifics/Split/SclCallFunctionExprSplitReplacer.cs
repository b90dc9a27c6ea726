/*
 * Handles Spark's functions.split in Scala code, covering only the two- and three-argument
 * overloads matched by full symbol name. If a limit is passed, or if the pattern is missing or not
 * purely alphanumeric, the node stays unchanged and a split-parameter issue is recorded. Otherwise
 * the call is rebuilt so the pattern argument is wrapped in lit(...). Transform returns true on
 * both paths.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using static Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacerUtils;
using Zenletia.Common.AST;
using static Snowflake.SnowConvert.SparkCommon.Assessment.Utils.CommentUtils;
using System;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Split
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclCallFunctionExprSplitReplacer : SclReplacer<SclCallFunctionExpr, SclCallFunctionExpr>
    {
        /// <summary>
        /// Accepts only one or more ASCII letters or digits: "abc" or "x1" pass, while "," or
        /// "\\s+" or an empty string fail.
        /// </summary>
        private const string MatchRegularExpression = "^[A-Za-z0-9]+$";
        private static readonly ImmutableHashSet<string> SplitsFullName = ImmutableHashSet.Create(
            "org.apache.spark.sql.functions.split(org.apache.spark.sql.Column,scala.String)",
            "org.apache.spark.sql.functions.split(org.apache.spark.sql.Column,scala.String,scala.Int)");

        public override int Priority { get; } = 16;

        protected override bool ShouldTransform(SclCallFunctionExpr node, SmaContext.IPySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node);
            return SplitsFullName.Contains(symbol?.FullName);
        }

        protected override bool Transform(
            SclCallFunctionExpr node,
            SmaContext.IPySclReplacerContext context,
            SclCallFunctionExpr originalNode,
            out SclCallFunctionExpr result)
        {
            result = node;

            // The unsupported check must run first, because NewArgumentsNode keeps only the first
            // and last arguments and would drop a limit.
            if (IsSplitWithNotSupportedParam(node))
            {
                AddEwiMessage(result, context);
                return true;
            }

            result = node.Copy(NewArgumentsNode(node));
            return true;
        }

        /// <summary>
        /// Creates the tail call function with the arguments (first, lit(last))
        /// </summary>
        /// <param name="node">The previous argument list tail call</param>
        /// <returns>The scala tail call expr</returns>
        private static SclTailCallFunction NewArgumentsNode(SclCallFunctionExpr node)
        {
            // For a supported call there are exactly two arguments, so First is the column and
            // Last is the pattern: split(col("a"), "x") becomes split(col("a"), lit("x")).
            var arguments = SclArgsResolver.GetArgsInfo(node.CallFunction);
            var functionPath = SclReplacerUtils.CreateSingleExprPath("lit");

            // Builds the parenthesised argument list "(<pattern>)" that becomes the tail of the
            // lit call.
            var newTail =
                Scl.TailExprArgumentExprs(
                    Scl.ParArgumentExprs(
                        Scl.Exprs(
                            Sequence.Create<SclExpr, SclComma>(arguments.LastOrDefault()?.Expr)
                        )
                    )
                );

            // Wraps lit plus that argument list in the full expression chain so it can sit in an
            // argument slot.
            var currentTail =
                Scl.ExprExpr1(
                    Scl.Expr1PostfixExpr(
                        Scl.PostfixExpr(
                            Scl.PrefixSimpleExpr(
                                Scl.SimpleExpr(
                                    functionPath, new[] { newTail })))), null);

            // Copies the original call node and replaces only its arguments, so the function path
            // is kept.
            return
                node.CallFunction.Copy(
                    arguments: Sequence.Create<SclArgumentExprs>(
                        Scl.ParArgumentExprs(
                            Scl.Exprs(
                                Sequence.Create<SclExpr, SclComma>(
                                    arguments.FirstOrDefault()?.Expr, currentTail)))));
        }

        private static void AddEwiMessage(SclCallFunctionExpr result, SmaContext.IPySclReplacerContext context)
        {
            var issue = PythonSnow.Assessment.IssueResources.SclIssueResources.GetInstance().SplitParameterIssueCode;
            // The issue is attached to the unchanged node, and the returned code is then collected
            // for the current context.
            var ewiCode = context.IssueManager.GetAndRegisterIssue(
                issue, context.ProjectId, result, true);

            context.CollectEwi(ewiCode);
        }

        private static bool IsSplitWithNotSupportedParam(SclCallFunctionExpr node)
        {
            var arguments = SclArgsResolver.GetArgsLiteral(node.CallFunction);
            // Three literals mean a limit was given, which is always flagged, whatever the
            // pattern.
            if (arguments.Length == 3) return true;

            var secondArgument = arguments.Length >= 2 ? arguments[1] : null;
            // A call with fewer than two literal entries, or a null second entry, is flagged as
            // unsupported.
            if (secondArgument == null) return true;

            var match = Regex.Match(secondArgument, MatchRegularExpression);
            return !match.Success;
        }
    }
}
