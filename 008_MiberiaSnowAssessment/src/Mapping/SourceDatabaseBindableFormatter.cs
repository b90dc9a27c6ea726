using System;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Mapping
{
    /// <summary>
    /// Renders a source database name as a bindable reference (<c>${NAME}</c>) so host-variable
    /// substitutions apply to it. Only enabled formatters bind, and only when the canonical name is a bare
    /// identifier -- already-braced or other names pass through unchanged.
    /// </summary>
    public sealed class SourceDatabaseBindableFormatter
    {
        /// <summary>
        /// ASCII letters, digits and underscore only. A canonical name holding a dot, space or
        /// non-ASCII letter is left unbound.
        /// </summary>
        private static readonly Regex BareIdentifierRegex = new(@"^[a-zA-Z0-9_]+$", RegexOptions.Compiled);

        private readonly bool enabled;
        private readonly IdentifierNameComparer comparer;

        /// <summary>
        /// The comparer's canonical form names the variable, so differently cased spellings bind to
        /// the same ${...} reference.
        /// </summary>
        public SourceDatabaseBindableFormatter(bool enabled, IdentifierNameComparer comparer)
        {
            this.enabled = enabled;
            this.comparer = comparer;
        }

        /// <summary>Returns <c>${name}</c> when the name is a bare identifier, else the name unchanged.</summary>
        public string? Format(string? sourceDatabase)
        {
            if (!enabled || string.IsNullOrWhiteSpace(sourceDatabase))
            {
                return sourceDatabase;
            }

            // A name that already starts with "${" is taken as bound and never wrapped twice.
            if (sourceDatabase.StartsWith("${", StringComparison.Ordinal))
            {
                return sourceDatabase;
            }

            // The match runs on the canonical form, yet on a miss the original spelling comes
            // back, not the canonical one.
            string canonical = comparer.Canonicalize(sourceDatabase);
            return BareIdentifierRegex.IsMatch(canonical)
                ? $"${{{canonical}}}"
                : sourceDatabase;
        }
    }
}
