using Miberia.Snow.Common.ProceduralScope;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Extensions for the Snowflake translation context.
    /// </summary>
    public static class OraToSnowContextExtensions
    {
        /// <summary>
        /// Returns true when inside a named package body that is not an anonymous block.
        /// </summary>
        public static bool IsPackageCursorScope(this Snow.OraToSnow.OraToSnowContext context)
        {
            // All three conditions are needed: an anonymous block is never a package cursor scope,
            // and a package body with no name set is not counted either.
            return !context.IsAnonymousBlock()
                && context.ProceduralContext.Is(ProceduralObjectKind.PackageBody)
                && !string.IsNullOrEmpty(context.CurrentPackageName);
        }
    }
}
