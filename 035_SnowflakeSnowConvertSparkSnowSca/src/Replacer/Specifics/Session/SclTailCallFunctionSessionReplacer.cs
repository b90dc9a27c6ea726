/*
 * Replaces a Spark session builder chain with a chain rooted at Session.builder. ShouldTransform
 * accepts an expression that resolves to builder() itself, or one resolving to SparkSession whose
 * first tail call is builder(). Transform builds a new expression: the Session.builder path, then
 * a leading configFile("connection.properties") call, then the original tails filtered by name.
 * Tails named master, config, appName or withExtensions go to SclReplacerUtils.AccToComment, and
 * any entries it adds with comment text become a block comment above the next plain tail.
 * getOrCreate becomes create, and enableHiveSupport is dropped. Transform also copies an embedded
 * connection.properties resource into the output directory unless that file already exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Session
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionSessionReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        private const string BuilderFunctionFullName = "org.apache.spark.sql.SparkSession.builder()";
        private const string AppName = "appName";
        private const string Create = "create";
        private const string Config = "config";
        private const string ConfigFile = "configFile";
        private const string ConnectionProperties = "connection.properties";
        private const string EnableHiveSupport = "enableHiveSupport";
        private const string GetOrCreate = "getOrCreate";
        private const string Master = "master";
        /// <summary>
        /// Path placed in front of the rewritten tail chain in place of the original receiver.
        /// </summary>
        private const string SessionBuilder = "Session.builder";
        private const string SparkSessionFullName = "org.apache.spark.sql.SparkSession";
        private const string SparkSessionBuilder = "SparkSession.builder";
        private const string WithExtensions = "withExtensions";
        /// <summary>
        /// A tail whose name equals this value is dropped, the same as enableHiveSupport.
        /// </summary>
        private const string NullNodes = "NullNode";

        public override int Priority => 4;

        protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
        {
            var nodeSymbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
            if (nodeSymbol is null) return false;

            // For a SparkSession-rooted expression the decision rests on its first tail; any other
            // symbol qualifies only if it is builder() itself.
            if (nodeSymbol.FullName.Equals(SparkSessionFullName)) return IsFirstTailBuilderFunction(node, context);

            return nodeSymbol.FullName.Equals(BuilderFunctionFullName);
        }

        protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context,
            SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            var newSingleExprPath = GenerateSingleExprPath();
            var newTail = GenerateTail(node, context);
            result = GenerateSimpleExpr(newSingleExprPath, newTail);

            // Runs after the result is built and on every successful transform, but it returns
            // early once the file exists in the output directory.
            CopyConnectionPropertiesFile(context);

            return true;
        }

        private bool IsFirstTailBuilderFunction(SclSimpleExpr node, IPySclReplacerContext context)
        {
            // Only a call-function tail can be builder(); a dot-id or other first tail makes the
            // expression ineligible.
            var firstTail = node.TailExpr.First() as SclTailCallFunction;
            if (firstTail is null) return false;

            var firstTailSymbol = context.SclSymbolResolver.GetSymbolWithParent(firstTail, node);
            if (firstTailSymbol is null) return false;

            return firstTailSymbol.FullName.Equals(BuilderFunctionFullName);
        }

        private SclSimpleExpr GenerateSimpleExpr(
            SclSingleExprPath singleExprPath, SclTailExpr[] tail)
        {
            return SclReplacerUtils.CreateSimpleExpr(
                singleExprPath, tail);
        }

        private SclSingleExprPath GenerateSingleExprPath()
        {
            return SclReplacerUtils.CreateSingleExprPath(SessionBuilder);
        }

        private SclTailExpr[] GenerateTail(SclSimpleExpr node, IPySclReplacerContext ctx)
        {
            var currentTailList = GetTailList(node);
            var commentTailTupleList = GetComments(ctx, currentTailList);
            return AddCommentsToTails(commentTailTupleList).ToArray();
        }

        private IList<SclTailExpr> GetTailList(
            SclSimpleExpr node)
        {
            // Unless the expression's name is exactly SparkSession.builder, the first tail is
            // skipped. For a SparkSession-rooted match, that tail is the builder() call checked in
            // IsFirstTailBuilderFunction.
            if (node.GetName() != SparkSessionBuilder)
                return node.TailExpr.Skip(1).ToList();

            return node.TailExpr.ToList();
        }

        private IList<(StringBuilder, SclTailExpr)> GetComments(
            IPySclReplacerContext context,
            IList<SclTailExpr> currentTailList)
        {
            // Each entry pairs optional comment text with a tail; a null comment means the tail is
            // emitted as a node.
            var acc = new List<(StringBuilder, SclTailExpr)>();
            var connectionProperties =
                SclReplacerUtils.CreateTailCallFunction(ConfigFile,
                    GetConfigPropertiesArgument(), hasDot: true);
            // Added first so configFile always directly follows Session.builder in the result.
            acc.Add((null, connectionProperties));

            foreach (var tail in currentTailList)
                if (tail is SclTailCallFunction or SclTailExprDotId)
                {
                    var name = SclReplacerUtils.GetIdNameFromTailExpr(tail);
                    AccToComment(context, name, acc, tail);
                }
                else
                {
                    acc.Add((null, tail));
                }

            return acc;
        }

        private void AccToComment(
            IPySclReplacerContext context,
            string name,
            List<(StringBuilder, SclTailExpr)> acc,
            SclTailExpr tail)
        {
            switch (name)
            {
                case Master:
                case Config:
                case AppName:
                case WithExtensions:
                    SclReplacerUtils.AccToComment(context, acc, tail);
                    break;
                case GetOrCreate:
                    // The replacement is a dot-id with no argument list, so ".getOrCreate()" turns
                    // into ".create".
                    acc.Add((null, Scl.TailExprDotId(Scl.Ident(Create))));
                    break;
                case NullNodes:
                case EnableHiveSupport:
                    // These tails produce neither a node nor a comment.
                    break;
                default:
                    // Tails with unlisted names, for example other builder options, are kept
                    // unchanged.
                    acc.Add((null, tail));
                    break;
            }
        }

        private IList<SclTailExpr> AddCommentsToTails(
            IList<(StringBuilder Comment, SclTailExpr Tail)> commentTailTupleList)
        {
            var newNodesList = new List<SclTailExpr>();
            // Text from consecutive comment entries accumulates here, one per line, until the next
            // entry without a comment receives it.
            var accComment = new StringBuilder();

            foreach (var (comment, tail) in commentTailTupleList)
            {
                if (comment is not null)
                {
                    if (accComment.Length != 0) accComment.AppendLine();

                    accComment.Append(comment.ToString());
                }
                else if (accComment.Length > 0)
                {
                    // The gathered text is attached as a block comment above this tail, then
                    // cleared so it is not repeated on later tails.
                    var tailWithComment = CommentUtils.AddBlockCommentToNodeAbove(
                        tail, accComment.ToString()) as SclTailExpr;
                    newNodesList.Add(tailWithComment);
                    accComment.Clear();
                }
                else
                {
                    newNodesList.Add(tail);
                }
            }

            return newNodesList;
        }

        private SclArgumentExprs GetConfigPropertiesArgument()
        {
            // The argument is the string literal "connection.properties", the same name used for
            // the copied file.
            var argumentExpr = SclReplacerUtils.CreateExprWithLiteral(ConnectionProperties);
            return SclReplacerUtils.SclParArgumentExprs(argumentExpr);
        }

        /// <summary>
        /// Copies the connection properties file to the output directory if it does not already exist there.
        /// </summary>
        /// <param name="context">Replacer context</param>
        private void CopyConnectionPropertiesFile(IPySclReplacerContext context)
        {
            var connectionPropertiesFilePath =
                Path.Combine(context.OutputPath, ConnectionProperties);
            // An existing file in the output directory is left as is and not overwritten.
            if (File.Exists(connectionPropertiesFilePath)) return;

            var assemblyName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // The resource is found by a name suffix, so the first manifest resource ending in
            // "connection.properties" is used.
            var resourceName = Assembly.GetExecutingAssembly().GetManifestResourceNames()
                .First(resource => resource.EndsWith(ConnectionProperties));
            AssembliesHelper.CopyResourceFile(resourceName, connectionPropertiesFilePath,
                assemblyName);
        }
    }
}
