/*
 * Runs the Scala-to-Snow orchestrator on one source tree, using a bare context that carries only
 * the injected transformation visitors. The orchestrator may replace the tree through the ref
 * parameter, and its bool result is returned unchanged.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    public class TransformLogic
    {
        private readonly TransformationVisitors transformationVisitors;
        public TransformLogic(TransformationVisitors transformationVisitors)
        {
            this.transformationVisitors = transformationVisitors;
        }
        public bool ScalaToSnow(ref IAstSource root, AstSource source)
        {
            var context = new PySclReplacerContext();
            context.TransformationVisitors = transformationVisitors;
            // The logger is set to null explicitly, so this path runs with no logger even if the
            // context defines a default.
            context.Logger = null;
            ScalaToSnowOrchestrator transformOrchestrator = new(context);
            return transformOrchestrator.Execute(ref root, source);
        }
    }
}
