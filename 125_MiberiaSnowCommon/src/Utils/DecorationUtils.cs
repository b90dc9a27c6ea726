/*
 * Extension helpers that read and write a per-node value in a keyed decoration of a decorable
 * instance; with a null instance or no decoration under the key, reads return the default and
 * writes do nothing.
 */
#nullable disable
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Utils
{
    public static class DecorationUtils
    {
        public static T GetDecoration<T>(this ICompound node, IDecorable instance, long decorationKey, T defaultValue)
        {
            WritableDecoration<T> decoration = instance?.GetDecoration<T>(decorationKey);
            return decoration is not null && decoration.TryGetValue(node, out T value) ? value : defaultValue;
        }

        public static void SetDecoration<T>(this ICompound node, IDecorable instance, long decorationKey, T value)
        {
            WritableDecoration<T> decoration = instance?.GetDecoration<T>(decorationKey);
            if (decoration == null) return;

            decoration.Save(node, value);
        }
    }
}
