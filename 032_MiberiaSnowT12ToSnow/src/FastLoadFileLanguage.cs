/*
 * Describes FastLoad script files: their kind and two extensions, compared case-insensitively.
 */
using Miberia.Snow.Assessment;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
    public class FastLoadFileLanguage : FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.FastLoad;

        public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create<string>(
            System.StringComparer.OrdinalIgnoreCase, ".fl", ".fload");

        /// <summary>
        /// Names whose extension starts with .fl match, covering both .fl and .fload.
        /// </summary>
        public override string SearchPattern => "*.fl***";
    }
}
