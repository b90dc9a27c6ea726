using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Snowflake.SnowConvert.SsisExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Decorations;

/// <summary>
/// Flags variable accesses found inside control-flow task bodies, stored as decorations on the
/// owning decorable.
/// </summary>
public static class SsisExprDecorations
{
    /// <summary>
    /// Identifies the decoration key for "variable access originates inside a
    /// control-flow task body".
    /// </summary>
    private const long IsVariableInControlFlowTaskKey = 638968024972354271;

    /// <summary>
    /// Mark SSIS expression variable access as used in a control flow task
    /// </summary>
    /// <param name="node">The node to mark</param>
    /// <param name="decorable">The decorable where the flag is stored</param>
    public static void MarkAsVariableInControlFlowTask(
        this SsisExprVariableAccess node,
        IDecorable? decorable)
    {
        // A null decorable or a missing decoration makes this a no-op, so the flag is never
        // recorded in that case.
        var decoration = decorable?.GetDecoration<bool>(IsVariableInControlFlowTaskKey);
        if (decoration == null)
        {
            return;
        }

        decoration.Save(node, true);
    }

    /// <summary>
    /// Check if a variable access expression is used in a control flow task
    /// </summary>
    public static bool IsVariableInControlFlowTask(
        this SsisExprVariableAccess node,
        IDecorable? decorable)
    {
        // Unmarked nodes, or a missing decorable, read as false.
        return DecorationUtils.GetDecoration<bool>(node, decorable, IsVariableInControlFlowTaskKey, false);
    }
}
