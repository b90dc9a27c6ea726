/*
 * Describes BTEQ script files: their kind and two extensions, compared case-insensitively.
 */
using Miberia.Snow.Assessment;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
    public class BteqFileLanguage : FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.BTEQ;

        public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create<string>(
            System.StringComparer.OrdinalIgnoreCase, ".bteq", ".btq");

        /// <summary>
        /// The wildcard pattern matches both .bteq and .btq names.
        /// </summary>
        public override string SearchPattern => "*.bt*q";
    }
}
