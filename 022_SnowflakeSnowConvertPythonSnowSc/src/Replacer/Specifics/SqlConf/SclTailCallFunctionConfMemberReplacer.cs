/*
 * Checks Scala calls to SparkSession.conf.get and conf.set and never alters them. ShouldTransform
 * resolves the tail call against the first SclSimpleExprBase in context.Parents and matches its
 * full name. When the first argument is a string literal containing any listed key fragment,
 * regardless of case, Transform registers one SqlSparkSessionConfKeyNotSupported issue carrying
 * the argument text.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.SqlConf
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionConfMemberReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private static readonly HashSet<string> SparkConf = new()
        {
            "org.apache.spark.sql.SparkSession.conf.get",
            "org.apache.spark.sql.SparkSession.conf.set"
        };

        /// <summary>
        /// Using the strict mode, as in the execution, the simulation of the conf is not supported,
        /// only enough for the conversion of the code.
        /// </summary>
        private static readonly HashSet<string> SqlConfKeysNotSupported = new()
        {
            "spark",
            "yarn",
            "hadoop",
            "dfs",
            "livy",
            "hive",
            "zookeeper"
        };

        public override int Priority { get; } = 5;

        protected override bool ShouldTransform(SclTailCallFunction node, SmaContext.IPySclReplacerContext context)
        {
            // A tail call's symbol depends on the expression it hangs from, so a parent is needed
            // to resolve it.
            var parent = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
            if (symbol == null)
            {
                return false;
            }
            return SparkConf.Contains(symbol.FullName);
        }

        protected override bool Transform(SclTailCallFunction node, SmaContext.IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            var statementStringLiteral = SclArgsResolver.GetArgLiteral(node, 0);
            // A non-literal first argument, such as a variable, cannot be inspected and never
            // raises the issue.
            if (statementStringLiteral != null)
            {
                // Matching is by substring: "spark.sql.shuffle.partitions" hits "spark", and so
                // would any key merely containing a fragment, while "mykey" hits none.
                foreach (var sqlConfKeyNotSupported in SqlConfKeysNotSupported)
                {
                    // Kew keyword use case insensitive.
                    if (statementStringLiteral.IndexOf(sqlConfKeyNotSupported, StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        continue;
                    }
                    // If a key is found, then an issue is added and stops searching.
                    AddIssueSparkSessionConfKeyNotSupported(originalNode, context);
                    // The break keeps it to one issue per call even when several fragments match,
                    // as in "spark.hadoop.x".
                    break;
                }
            }

            // The node is returned as is; only the recorded issue marks the call.
            result = node;
            return true;
        }

        /// <summary>
        /// First throws on a call with no arguments, but this runs only after a literal was found
        /// at index 0.
        /// </summary>
        private SclExpr GetFormatArgumentExpr(SclTailCallFunction node) => SclReplacerUtils.GetTailCallFunctionArguments(node).First();

        private void AddIssueSparkSessionConfKeyNotSupported(SclTailCallFunction node, SmaContext.IPySclReplacerContext context)
        {
            string argumentExpression = SclReplacerUtils.ToString(GetFormatArgumentExpr(node));
            var issue = PythonSnow.Assessment.IssueResources.SclIssueResources.GetInstance().SqlSparkSessionConfKeyNotSupported;
            // The issue is tied to the original node, and the argument text is passed as the
            // message parameter.
            var ewiCode = context.IssueManager.GetAndRegisterIssue(issue, context.ProjectId, node, context.ShouldAddEwiToInventory, argumentExpression);
            context.CollectEwi(ewiCode);
        }
    }

}
