using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// SqlLabeledStat Transformer (java script transformer) 
/// </summary>
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraLabeledStatTransformer : OraBaseTransformAstDelegate<OraLabeledStat, OraToJsContext>
{
    /// <summary>
    /// Priority level of the transformer
    /// </summary>
    public override PriorityLevel SCPriority
    {
        // Medium priority, so this transformer is chosen ahead of low-priority delegates for the
        // same node type.
        get { return PriorityLevel.Medium; }
    }

    /// <summary>
    /// Gets the default value.
    /// </summary>
    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    /// <summary>
    /// Actions before children.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void BeforeChildren(OraLabeledStat node, OraToJsContext ctx)
    {

        // Records the labels on the inner statement before its children are transformed, so that
        // statement's transformer can find them; the first statement is assumed to wrap an
        // OraStat, otherwise the cast throws.
        OraDecorations.SetDecorationStatementLabelsNodes(
            ((OraStat)node.Statement.First).Stat, ctx.ItemInstance, node.Labels);
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="context">The context.</param>
    /// <param name="postfixResult"> The result of transforming children nodes</param>
    /// <param name="result">The result.</param>
    protected override bool Transform(OraLabeledStat node,
        ref PostfixResult postfixResult,
        OraToJsContext context,
        out ICompound result)
    {
        // The label itself emits nothing: the result is just the transformed inner statement,
        // taken as the first child result.
        result = postfixResult[0];
        return true;
    }
}
