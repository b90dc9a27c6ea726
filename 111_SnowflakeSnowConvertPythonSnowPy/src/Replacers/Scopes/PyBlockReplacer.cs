/*
 * Inserts session-setup statements into a block whose statements create a configuration, session
 * or context. ShouldTransform runs the three SessionBuilderHelper checks once on the incoming
 * statements. Transform checks again before each insertion, and each insertion replaces node with
 * a copy. So every later check sees the statements the earlier steps added.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform blocks
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyBlockReplacer : PyReplacerBase<PyBlock, PyBlock>
    {
        /// <summary>
        /// Full symbol name that ShouldTransform's configuration check looks for.
        /// </summary>
        private const string SparkConf = "pyspark.conf.SparkConf";

        public override int Priority => 30;
        public override bool ShouldTransform(PyBlock node, IPySclReplacerContext ctx)
        {
            bool hasSparkConf = SessionBuilderHelper.HasSparkConf(node.Stats, ctx, SparkConf);
            bool hasSparkSession = SessionBuilderHelper.HasSparkSession(node.Stats, ctx);
            bool hasSparkContext = SessionBuilderHelper.HasSparkContext(node.Stats, ctx, hasSparkSession);
            return hasSparkConf || hasSparkSession || hasSparkContext;
        }
        public override bool Transform(PyBlock node, IPySclReplacerContext ctx, PyBlock originalNode, out PyBlock result)
        {
            // This check looks for a different full name than ShouldTransform's SparkConf
            // constant, so the two results can differ.
            if (SessionBuilderHelper.HasSparkConf(node.Stats, ctx, "_SpecialErrorPackage.Session.builder.configs.getOrCreate"))
            {
                node = node.Copy(SessionBuilderHelper.InsertReadConfigParameterStats(node.Stats, ctx).ToList());
            }
            var hasSparkSession = SessionBuilderHelper.HasSparkSession(node.Stats, ctx);
            // Computed on the statements as they stand after the configuration step, and passed on
            // to the context check below.
            if (hasSparkSession)
            {
                node = node.Copy(SessionBuilderHelper.InsertNewTaggingStat(node.Stats, ctx).ToList());
            }
            if (SessionBuilderHelper.HasSparkContext(node.Stats, ctx, hasSparkSession))
            {
                // When both the configuration branch and this branch hold, read-config statements
                // are inserted twice, each time into the latest list.
                node = node.Copy(SessionBuilderHelper.InsertReadConfigParameterStats(node.Stats, ctx).ToList());
            }
            result = node;
            return true;
        }
    }
}
