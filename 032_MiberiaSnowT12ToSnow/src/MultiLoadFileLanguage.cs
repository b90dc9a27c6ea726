/*
 * Describes MultiLoad script files: their kind and three extensions, compared case-insensitively.
 */
using Miberia.Snow.Assessment;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
    public class MultiLoadFileLanguage : FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.MultiLoad;

        public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create<string>(
            System.StringComparer.OrdinalIgnoreCase, ".ml", ".mload", ".mld");

        /// <summary>
        /// Names whose extension starts with .ml match, covering .ml, .mload and .mld.
        /// </summary>
        public override string SearchPattern => "*.ml***";
    }
}
