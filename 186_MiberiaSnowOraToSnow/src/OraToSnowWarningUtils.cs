/*
 * Marks a node as supported or not on the context's item instance and, only when the warning text
 * is non-empty, also records that warning.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow
{
    public static class OraToSnowWarningUtils
    {
        public static void DecorateNodeWithWarningAndSupport(ICompound node, OraToSnowContext context, string warning, bool supported)
        {
            if (!string.IsNullOrEmpty(warning))
            {
                OraDecorations.SetDecorationWarning(node, context.ItemInstance, warning);
            }

            OraDecorations.SetDecorationSupported(node, context.ItemInstance, supported);
        }
    }
}
