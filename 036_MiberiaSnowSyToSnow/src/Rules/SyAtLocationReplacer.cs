using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Ast Delegate to handle the AT location clause replacement from Sybase to Snowflake.
    /// Adds an EWI message as this feature is not supported directly.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyAtLocationReplacer: SingleReplaceAstDelegate<SyAtLocation, SyAtLocation, SyToSnowContext>
    {
        /// <summary>
        /// Replaces the AT location node with the same node but marked with an issue/EWI.
        /// </summary>
        /// <param name="node">The original AT location node.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>The node with an EWI comment attached.</returns>
        protected override SyAtLocation NewNode(SyAtLocation node, SyToSnowContext ctx)
        {
            // The clause has no direct equivalent, so the node is kept as it is and only gets a
            // warning decoration.
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.AtLocationNotSupported);
            // Returning the same instance leaves the source text unchanged apart from the attached
            // warning.
            return node;
        }
    }
}
