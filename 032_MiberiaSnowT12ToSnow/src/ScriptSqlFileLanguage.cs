/*
 * Describes script SQL files: their kind and the .sql extension, compared case-insensitively.
 */
using Miberia.Snow.Assessment;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow
{
    public class ScriptSqlFileLanguage : FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.ScriptSQL;

        public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create<string>(
            System.StringComparer.OrdinalIgnoreCase, ".sql");

        /// <summary>
        /// The search pattern is narrower than the extension set, because it finds only names
        /// ending in .script.sql.
        /// </summary>
        public override string SearchPattern => "*.script.sql";
    }
}
