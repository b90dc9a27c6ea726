/*
 * Sets which input files Druid migration reads: .sql and .json both map to the Sql extension kind.
 * Sql is the only file kind offered, and two file languages are reported: SQL and the JSON
 * language declared here.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.DrToSnow
{
    public class DruidFileDefinition : FileDefinition
    {
        /// <summary>
        /// Static and shared by every instance, then handed to the base constructor.
        /// </summary>
        private static Dictionary<string, FileExtensions> fileExtensions = new Dictionary<string, FileExtensions>
        {
            { ".sql", FileExtensions.Sql },
            { ".json", FileExtensions.Sql }
        };

        public DruidFileDefinition() : base(fileExtensions)
        {
        }

        public override IEnumerable<FileKind> SupportedFileKinds
        {
            get
            {
                yield return FileKind.Sql;
            }
        }

        public override IEnumerable<IFileLanguage> FileLanguages
        {
            get
            {
                yield return new SqlFileLanguage();
                yield return new JsonFileLanguage();
            }
        }
    }

    /// <summary>
    /// JSON files are classified as the Sql kind, matching the .json entry above. Extensions match
    /// case-insensitively, so .JSON also qualifies.
    /// </summary>
    public class JsonFileLanguage : FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.Sql;

        public override System.Collections.Immutable.ImmutableHashSet<string> Extensions
        {
            get
            {
                // A new set is created on every read of this property.
                return System.Collections.Immutable.ImmutableHashSet.Create<string>(System.StringComparer.OrdinalIgnoreCase, ".json");
            }
        }

        public override string SearchPattern => "*.json";
    }
}
