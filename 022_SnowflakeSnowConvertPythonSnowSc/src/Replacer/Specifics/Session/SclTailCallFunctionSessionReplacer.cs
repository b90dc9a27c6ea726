/*
 * Rewrites a Scala Spark session builder expression so that it starts from "Session.builder" and
 * calls configFile("connection.properties") first, followed by the remaining chained calls.
 * ShouldTransform accepts two kinds of expression: one whose symbol is the builder() function
 * itself, or one whose symbol is SparkSession and whose first tail resolves to builder().
 * Transform builds the new head, then rebuilds the tail through GetTailList, GetComments and
 * AddCommentsToTails. Calls named config or withExtensions go to the shared
 * SclReplacerUtils.AccToComment, while enableHiveSupport and NullNode calls are dropped. Last,
 * Transform copies a connection.properties resource into the output folder unless a file with that
 * name is already there.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using static Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacerUtils;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Session
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionSessionReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        private const string BuilderFunctionFullName = "org.apache.spark.sql.SparkSession.builder()";
        private const string Config = "config";
        private const string ConfigFile = "configFile";
        private const string ConnectionProperties = "connection.properties";
        private const string EnableHiveSupport = "enableHiveSupport";
        private const string SessionBuilder = "Session.builder";
        private const string SparkSessionFullName = "org.apache.spark.sql.SparkSession";
        private const string SparkSessionBuilder = "SparkSession.builder";
        private const string WithExtensions = "withExtensions";
        private const string NullNodes = "NullNode";

        public override int Priority => 4;

        protected override bool ShouldTransform(SclSimpleExpr node, SmaContext.IPySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
            if (symbol == null)
            {
                return false;
            }
            // For the SparkSession type, the builder() call sits in the first tail, so that tail
            // is resolved on its own.
            if (symbol.FullName.Equals(SparkSessionFullName))
            {
                return IsFirstTailBuilderFunction(node, context);
            }

            // Any other symbol qualifies only if the whole expression resolves to builder().
            return symbol.FullName.Equals(BuilderFunctionFullName);
        }

        protected override bool Transform(SclSimpleExpr node, SmaContext.IPySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            var singleExprPath = GenerateSingleExprPath();
            var tail = GenerateTail(node, context);
            result = GenerateSimpleExpr(singleExprPath, tail);
            // This file side effect runs on every transformed expression; the File.Exists check
            // inside keeps repeated runs from overwriting the file.
            CopyConnectionPropertiesFile(context);
            return true;
        }

        private bool IsFirstTailBuilderFunction(SclSimpleExpr node, SmaContext.IPySclReplacerContext context)
        {
            // Only the first tail is checked, and an expression with no tails is rejected.
            if (node.TailExpr.FirstOrDefault() is not SclTailCallFunction tailCallFunction)
            {
                return false;
            }

            var tailSymbol = context.SclSymbolResolver.GetSymbolWithParent(tailCallFunction, node);
            if (tailSymbol == null)
            {
                return false;
            }
            return tailSymbol.FullName.Equals(BuilderFunctionFullName);
        }

        private SclSimpleExpr GenerateSimpleExpr(SclSingleExprPath singleExprPath, SclTailExpr[] tail) =>
            CreateSimpleExpr(singleExprPath, tail);

        private SclSingleExprPath GenerateSingleExprPath() => CreateSingleExprPath(SessionBuilder);

        private SclTailExpr[] GenerateTail(SclSimpleExpr node, SmaContext.IPySclReplacerContext ctx)
        {
            var currentTailList = GetTailList(node);
            var commentTailList = GetComments(ctx, currentTailList);
            var tailList = AddCommentsToTails(commentTailList);
            return tailList.ToArray();
        }


        /// <summary>
        /// When the node name is already "SparkSession.builder", every tail is kept; otherwise the
        /// first tail is the builder() call, which the new "Session.builder" head replaces, so it
        /// is skipped.
        /// </summary>
        private IList<SclTailExpr> GetTailList(SclSimpleExpr node) =>
            node.GetName() == SparkSessionBuilder ?
                node.TailExpr.ToList() :
                node.TailExpr.Skip(1).ToList();

        private IList<(StringBuilder comment, SclTailExpr tail)> GetComments(
            SmaContext.IPySclReplacerContext context,
            IList<SclTailExpr> currentTailList)
        {
            var acc = new List<(StringBuilder comment, SclTailExpr tail)>();
            // The configFile entry is added first with a null comment while nothing is pending, so
            // it always comes out as the first call of the rebuilt chain.
            var configFileFunctionCall = CreateTailCallFunction(ConfigFile, GetConfigPropertiesArgument());

            acc.Add((null, configFileFunctionCall));
            foreach (var tail in currentTailList)
            {
                // Only call and dot-identifier tails are filtered by name; any other tail is
                // copied unchanged.
                if (tail is SclTailCallFunction or SclTailExprDotId)
                {
                    var name = GetIdNameFromTailExpr(tail);
                    AccToComment(context, name, acc, tail);
                    continue;
                }

                acc.Add((null, tail));
            }
            return acc;
        }

        private void AccToComment(
            SmaContext.IPySclReplacerContext context,
            string name,
            List<(StringBuilder comment, SclTailExpr tail)> acc,
            SclTailExpr tail)
        {
            // Tails listed in the first cases never reach the output as plain entries, and
            // enableHiveSupport and NullNode are dropped without a trace.
            switch (name)
            {
                case WithExtensions:
                case Config:
                    SclReplacerUtils.AccToComment(context, acc, tail);
                    return;
                case NullNodes:
                case EnableHiveSupport:
                    return;
                default:
                    acc.Add((null, tail));
                    break;
            }
        }

        /// <summary>
        /// Text from entries that carry a comment is joined with line breaks and attached as one
        /// block comment above the next entry without a comment, and the commented entries' own
        /// tails are not emitted. For example, [(null, configFile), ("a", t1), ("b", t2), (null,
        /// appName)] yields configFile, then appName with "a\nb" above it. Comments with no later
        /// plain entry are lost.
        /// </summary>
        private IList<SclTailExpr> AddCommentsToTails(IList<(StringBuilder comment, SclTailExpr tail)> commentTailTupleList)
        {
            var tailList = new List<SclTailExpr>();
            var commentBuilder = new StringBuilder();
            foreach (var (comment, tail) in commentTailTupleList)
            {
                if (comment != null)
                {
                    if (commentBuilder.Length != 0)
                    {
                        commentBuilder.AppendLine();
                    }
                    commentBuilder.Append(comment.ToString());
                }
                else if (commentBuilder.Length > 0)
                {
                    var tailWithComments = CommentUtils.AddBlockCommentToNodeAbove(tail, commentBuilder.ToString());
                    tailList.Add(tailWithComments as SclTailExpr);
                    commentBuilder.Clear();
                }
                else
                {
                    tailList.Add(tail);
                }
            }
            return tailList;
        }

        private SclArgumentExprs GetConfigPropertiesArgument()
        {
            // The argument is the file name as a string literal, so the generated call reads
            // configFile("connection.properties").
            var connectionPropertiesLiteral = CreateExprWithLiteral(ConnectionProperties);
            return SclParArgumentExprs(connectionPropertiesLiteral);
        }

        private void CopyConnectionPropertiesFile(SmaContext.IPySclReplacerContext context)
        {
            // The file goes in the root of the output path, next to where the generated code will
            // look for it by name.
            var destinyFilePath = Path.Combine(context.OutputPath, ConnectionProperties);
            if (File.Exists(destinyFilePath))
            {
                return;
            }

            var assemblyName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // The resource is matched by name suffix, and First throws if no embedded resource
            // ends with "connection.properties".
            var resourceFile = Assembly.GetExecutingAssembly().GetManifestResourceNames().First(resource => resource.EndsWith(ConnectionProperties));
            AssembliesHelper.CopyResourceFile(resourceFile, destinyFilePath, assemblyName);
        }
    }
}
