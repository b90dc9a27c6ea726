using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transforms <see cref="SqlElse" /> nodes
/// </summary>
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdElseTransformer : TdBaseTransformAstDelegate<SqlElse, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlElse node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // All else handling is delegated to the if-statement transformer, so else output stays
        // consistent with the if branch it belongs to.
        IfStatementTransformer.TransformElse(node, target, ctx);
    }
}
