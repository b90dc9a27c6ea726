/*
 * Base for collectors of compound Python nodes that form a scope. Opening and closing the scope
 * for a node is passed straight to the context's OpenScope and CloseScope for that same node.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors;

public abstract class PyCollectorScopeBase<TNode> : CollectorScopeBase<TNode, IPySclCollectorContextBase>
    where TNode : class, IPyCompound
{
    /// <inheritdoc/>
    protected override void OpenScope(TNode node, IPySclCollectorContextBase ctx) => ctx.OpenScope(node);

    /// <inheritdoc/>
    protected override void CloseScope(TNode node, IPySclCollectorContextBase ctx) => ctx.CloseScope(node);
}
