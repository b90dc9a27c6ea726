using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Classification of a named Oracle collation into one of the three treatments this transform
    /// applies.
    /// </summary>
    internal enum OraCollationKind
    {
        /// <summary>
        /// A binary collation with no case or accent sensitivity declared. The clause is dropped.
        /// </summary>
        Strip,

        /// <summary>
        /// A collation with no Snowflake equivalent: a binary collation that declares a case or
        /// accent insensitivity, or a linguistic collation with no recognizable locale.
        /// </summary>
        Unsupported,

        /// <summary>
        /// A linguistic collation that maps to a Snowflake collation specification.
        /// </summary>
        Mapped
    }

    /// <summary>
    /// Classifies named Oracle <c>COLLATE</c>/<c>DEFAULT COLLATION</c> values and derives the
    /// equivalent Snowflake collation specification.
    /// </summary>
    internal static class OraCollationMapper
    {
        private const string CaseInsensitive = "ci";
        private const string AccentInsensitive = "ai";

        /// <summary>
        /// The binary base names of Oracle. A collation of this base with no case or accent
        /// insensitivity is stripped; with one of them it is unsupported.
        /// </summary>
        private static readonly string[] BinaryBases =
            { "BINARY", "USING_NLS_COMP", "USING_NLS_SORT" };

        /// <summary>
        /// The Snowflake collation modifiers. A language mapping that names one of them is not
        /// taken as a locale.
        /// </summary>
        private static readonly string[] ReservedModifiers =
            { "ci", "cs", "ai", "as", "pi", "ps", "fl", "fu" };

        /// <summary>
        /// Locale codes whose Oracle spelling differs from the one Snowflake accepts.
        /// </summary>
        private static readonly Dictionary<string, string> LocaleCorrections =
            new(StringComparer.Ordinal)
            {
                { "sp", "es" },
                { "no", "nb" }
            };

        /// <summary>
        /// Classifies a collation name into one of the three handlings, and for a mapped
        /// collation produces the Snowflake specification. The name is trimmed, unquoted and
        /// matched case insensitively.
        /// </summary>
        /// <param name="collationName">Name exactly as it appears in the source script.</param>
        /// <param name="specification">The Snowflake specification, set only when the kind is
        /// <see cref="OraCollationKind.Mapped"/>.</param>
        internal static OraCollationKind Classify(string collationName, out string specification)
        {
            specification = string.Empty;

            // Quotes are trimmed after whitespace, so a name like " \"binary_ci\" " becomes
            // BINARY_CI before suffixes are peeled.
            var baseName = collationName.Trim().Trim('"').ToUpperInvariant();
            var caseInsensitive = false;
            var accentInsensitive = false;

            // Suffixes are peeled before the base lookup, so BINARY_AI_CI reaches the binary check
            // as BINARY with both flags set.
            PeelSensitivitySuffixes(ref baseName, ref caseInsensitive, ref accentInsensitive);

            // The comparison is exact and ordinal, which is correct only because baseName was
            // upper cased above.
            if (Array.Exists(BinaryBases, b => b == baseName))
            {
                // A binary base with an insensitivity flag cannot simply be dropped, because that
                // would silently change the comparison semantics.
                if (caseInsensitive || accentInsensitive)
                {
                    return OraCollationKind.Unsupported;
                }

                return OraCollationKind.Strip;
            }

            // Any base missing from the language mapping is unsupported, even when it has a valid
            // shape.
            if (!TryGetLocale(baseName, out var locale))
            {
                return OraCollationKind.Unsupported;
            }

            specification = BuildSpecification(locale, caseInsensitive, accentInsensitive);
            return OraCollationKind.Mapped;
        }

        /// <summary>
        /// Peels the sensitivity suffixes off the end of an Oracle name. A name can carry more than
        /// one; every <c>_CI</c> found sets the case flag and every <c>_AI</c> both flags, while <c>_CS</c>
        /// and <c>_AS</c> are only removed.
        /// </summary>
        private static void PeelSensitivitySuffixes(
            ref string baseName,
            ref bool caseInsensitive,
            ref bool accentInsensitive)
        {
            var peeled = true;
            // The loop repeats until no suffix matches, so GENERIC_M_CI_AS is peeled to GENERIC_M
            // and sets only the case flag.
            while (peeled)
            {
                peeled = false;

                if (baseName.EndsWith("_CI", StringComparison.Ordinal))
                {
                    caseInsensitive = true;
                    peeled = true;
                }
                else if (baseName.EndsWith("_AI", StringComparison.Ordinal))
                {
                    // Oracle's accent-insensitive collations are case-insensitive too.
                    accentInsensitive = true;
                    caseInsensitive = true;
                    peeled = true;
                }
                else if (baseName.EndsWith("_CS", StringComparison.Ordinal)
                    || baseName.EndsWith("_AS", StringComparison.Ordinal))
                {
                    // The case and accent sensitive defaults state nothing, but the suffix is
                    // still peeled so that it cannot hide an insensitive suffix behind it.
                    peeled = true;
                }

                if (peeled)
                {
                    // Each suffix is exactly three characters long; the name only shrinks, so the
                    // loop always terminates.
                    baseName = baseName[..^3];
                }
            }
        }

        /// <summary>
        /// Resolves the base of an Oracle collation name to a locale that Snowflake recognizes,
        /// applying the corrections where the two catalogues label the same language differently.
        /// </summary>
        private static bool TryGetLocale(string baseName, out string locale)
        {
            locale = string.Empty;

            // The lookup uses the upper cased base name, so the keys of LanguageMapping must match
            // that casing.
            if (!NlssortToCollate.LanguageMapping.TryGetValue(baseName, out var collate))
            {
                return false;
            }

            // A mapping that is itself a collation modifier is not a locale.
            if (Array.Exists(ReservedModifiers, m =>
                    string.Equals(m, collate, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            // For example, a mapping of sp becomes es and no becomes nb; any other code passes
            // through unchanged.
            if (LocaleCorrections.TryGetValue(collate, out var corrected))
            {
                collate = corrected;
            }

            locale = collate;
            return true;
        }

        /// <summary>
        /// Assembles the specification in the dash separated form, for instance
        /// <c>es-ci-ai</c>.
        /// </summary>
        private static string BuildSpecification(string locale, bool caseInsensitive, bool accentInsensitive)
        {
            // The locale always comes first and the modifiers follow in a fixed order: locale, ci,
            // then ai.
            var parts = new List<string> { locale };

            if (caseInsensitive)
            {
                parts.Add(CaseInsensitive);
            }

            if (accentInsensitive)
            {
                parts.Add(AccentInsensitive);
            }

            return string.Join("-", parts);
        }
    }
}
