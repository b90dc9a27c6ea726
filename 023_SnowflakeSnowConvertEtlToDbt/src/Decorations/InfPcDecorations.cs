using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Decorations;

/// <summary>
/// Indicates that a compound or identifier was already processed as part of a mapplet
/// </summary>
public static class InfPcDecorations
{
    /// <summary>
    /// Identifies the decoration key for "this mapplet was already processed".
    /// </summary>
    private const long IsProcessedMappletKey = 638968024972354272L;

    /// <summary>
    /// Marks a compound or identifier as already processed as part of a mapplet
    /// </summary>
    /// <param name="node">Node to be marked</param>
    /// <param name="decorable">Node's owner to check for registered decorations</param>
    public static void MarkAsProcessedMapplet(this InfPcMapplet node, IDecorable? decorable)
    {
        // With no decorable, or no registered decoration for this key, marking is silently
        // skipped.
        var decoration = decorable?.GetDecoration<bool>(IsProcessedMappletKey);
        if (decoration == null)
        {
            return;
        }

        decoration.Save(node, true);
    }

    /// <summary>
    /// Verifies if a compound or identifier was already processed as part of a mapplet
    /// </summary>
    /// <param name="node">Node to be verified</param>
    /// <param name="decorable">Node's owner to check for the registered decoration</param>
    /// <returns>If a node was already processed as part of a mapplet</returns>
    public static bool IsProcessedMapplet(this InfPcMapplet node, IDecorable? decorable)
    {
        // Reads false when the node was never marked or no decoration is available.
        return DecorationUtils.GetDecoration<bool>(node, decorable, IsProcessedMappletKey, false);
    }
}
