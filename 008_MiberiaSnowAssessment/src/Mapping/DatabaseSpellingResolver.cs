using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Mapping
{
    /// <summary>
    /// Resolves each code unit's source <c>Source.Database</c> to a single canonical spelling. One
    /// database may be recorded under several spellings (<c>menagerie</c>, <c>Menagerie</c>); those
    /// describe one database, so they must land under one identity.
    /// <para>
    /// Every source unit is claimed before any is stored, so the spelling chosen is run-wide, not
    /// first-file-wins -- batching code units per file decides the same identity one unit decides alone.
    /// The first spelling in claim order claims coverage.
    /// </para>
    /// </summary>
    public sealed class DatabaseSpellingResolver
    {
        private readonly IdentifierNameComparer comparer;
        /// <summary>
        /// Keyed by the comparer's canonical form; the value is the spelling that claimed that key
        /// first. Ordinal keys work because canonicalization has already folded the case.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> databaseSpellings = new(System.StringComparer.Ordinal);

        public DatabaseSpellingResolver(IdentifierNameComparer comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Claims database spellings from the units' own sources. An absent spelling claims nothing.
        /// </summary>
        public void Claim(IEnumerable<CodeUnit> units)
        {
            // A unit with no IsMissing value counts as present, so its spelling sorts ahead of the
            // spellings of missing objects.
            Claim(units.Select(unit => (missing: unit.IsMissing ?? false, database: unit.Source?.Database)));
        }

        /// <summary>
        /// Claims database spellings recorded for missing objects.
        /// </summary>
        public void ClaimMissing(IEnumerable<string> databases)
        {
            // Every database named here is treated as missing, so it claims a spelling only when
            // no present unit spelled the same canonical name.
            Claim(databases.Select(database => (missing: true, database)));
        }

        /// <summary>
        /// Normalizes each unit's source database, schema and name, claims the databases, then folds each
        /// unit's <c>Source.Database</c> onto its canonical spelling.
        /// </summary>
        public void Store(IReadOnlyCollection<CodeUnit> units)
        {
            // Units with a null Source are dropped here, so they are neither normalized nor
            // folded.
            var sources = units.Select(unit => unit.Source).OfType<Source>().ToList();
            foreach (Source source in sources)
            {
                source.Database = SourceNameNormalizer.Normalize(source.Database, comparer);
                source.Schema = SourceNameNormalizer.Normalize(source.Schema, comparer);
                // Name keeps its written value when normalization gives null, so an "N/A" name
                // survives, while Database and Schema become null.
                source.Name = SourceNameNormalizer.Normalize(source.Name, comparer) ?? source.Name;
            }

            // Claiming runs after normalization, so a bracketed spelling and its bare form claim
            // under the same key.
            Claim(units);

            // Folding waits until every unit in this call has claimed, so the spelling picked does
            // not depend on the order the sources are visited.
            foreach (Source source in sources)
            {
                source.Database = SpellingOf(source.Database);
            }
        }

        /// <summary>
        /// TryAdd never overwrites a key, so a spelling claimed by an earlier call outranks any
        /// later one. Call order across batches still counts.
        /// </summary>
        private void Claim(IEnumerable<(bool Missing, string? Database)> spellings)
        {
            // With case folding off, no spelling is ever stored, so SpellingOf returns every
            // database as it is written.
            if (!comparer.FoldsIdentifierCase)
            {
                // Nothing to merge when identifier case is not folded.
                return;
            }

            // ThenBy + Ordinal pins "first" to a spelling, never to whichever worker or directory-listing
            // order produced the instances, so the same input tree always spells a database the same way.
            foreach (var spelling in spellings.Select(spelling => (spelling.Missing, Database: SourceNameNormalizer.Normalize(spelling.Database, this.comparer)))
                .Where(spelling => !string.IsNullOrEmpty(spelling.Database)
                    // Binding tokens never claim a spelling.
                    && !this.comparer.IsBindingToken(spelling.Database!))
                .OrderBy(spelling => spelling.Missing)
                .ThenBy(spelling => spelling.Database, System.StringComparer.Ordinal))
            {
                // Present units sort first (false before true), then Ordinal order, where
                // uppercase comes before lowercase; "Menagerie" and "menagerie" both present means
                // "Menagerie" wins.
                string database = spelling.Database!;
                // First spelling claims coverage.
                databaseSpellings.TryAdd(comparer.Canonicalize(database), database);
            }
        }

        /// <summary>
        /// A name with no claimed key, such as a binding token or an empty value, is returned
        /// unchanged.
        /// </summary>
        private string? SpellingOf(string? database)
        {
            return !string.IsNullOrEmpty(database)
                    // Never spell-fold a binding token -- the claim may have recorded an uppercase
                    // sibling ("${CONST}") and would otherwise rewrite this one's case.
                    && !comparer.IsBindingToken(database)
                    && databaseSpellings.TryGetValue(comparer.Canonicalize(database), out string? canonical)
                ? canonical
                : database;
        }
    }
}
