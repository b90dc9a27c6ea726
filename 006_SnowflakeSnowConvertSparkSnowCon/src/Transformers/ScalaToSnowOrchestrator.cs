/*
 * Runs the 'Scala->Snow' replacer over a source tree in pre-order and hands back the rebuilt tree
 * through the ref root.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers
{
    public class ScalaToSnowOrchestrator : IToSnowOrchestrator
    {
        private readonly PySclReplacerContext ctx;
        public ScalaToSnowOrchestrator(PySclReplacerContext ctx)
        {
            this.ctx = ctx;
        }

        public bool Execute(ref IAstSource root, AstSource sourceInstance, IContextItem parentContext = null)
        {
            ctx.TransformationVisitors.GetReplacer<IPySclReplacerContext>("Scala->Snow",
                                    Traversal.PreOrder)
                                    .Execute(sourceInstance.ToBuilder(), ctx, true);
            // Reads the result from the shared context's current item, so ctx must be a
            // ReplaceContext. If the build does not yield an AstSource, root becomes null and
            // Execute returns false.
            root = ((ReplaceContext)ctx).CurrentItem.SourceBuilder.Build() as AstSource;

            return root != null;
        }
    }
}
