using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces
{
    /// <summary>
    /// Convenience extensions for flipping Teradata-specific binding flags on a vanilla
    /// Ansi resolver without first checking the cast. No-op when the host resolver
    /// isn't a <see cref="ITdSymbolResolver"/>.
    /// </summary>
    public static class TdSymbolResolverExtensions
    {
        /// <summary>
        /// Enable cross-database inference for bare column references.
        /// </summary>
        public static void EnableCrossDatabaseColumnResolution(this IAnsiSymbolResolver resolver)
        {
            // A resolver that is not an ITdSymbolResolver is left untouched, so callers can invoke
            // this on any Ansi resolver. Only ever sets the flag to true; nothing here clears it.
            if (resolver is ITdSymbolResolver td)
            {
                td.ResolvesUnboundColumnsAcrossDatabases = true;
            }
        }
    }
}
