/*
 * Runs a transformation over a source tree, possibly replacing the root through ref, optionally
 * under a parent context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

public interface IToSnowOrchestrator
{
    bool Execute(ref IAstSource root, AstSource sourceInstance, IContextItem parentContext = null);
}
