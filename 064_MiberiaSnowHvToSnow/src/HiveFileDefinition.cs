/*
 * Tells the assessment which source files belong to Hive. The constructor hands the base class a
 * map from ".sql" and ".hql" to their FileExtensions values. SupportedFileKinds and FileLanguages
 * report the matching kinds and language objects, both in Sql-then-Hql order.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment;

using static Miberia.Snow.Assessment.FileKind;
using static Miberia.Snow.Assessment.FileExtensions;


namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Hive language configuration for how to handle
    /// elements in the SourceCode Repo.
    /// </summary>
    public class HiveFileDefinition : FileDefinition
    {
        /// <summary>
        /// The static map is filled in before any instance constructor runs, so the base class
        /// already receives both entries.
        /// </summary>
        public HiveFileDefinition() :
            base(fileExtensions)
        { }

        public override IEnumerable<FileKind> SupportedFileKinds
        {
            get
            {
                yield return FileKind.Sql;
                yield return FileKind.Hql;
            }
        }

        public override IEnumerable<IFileLanguage> FileLanguages
        {
            get
            {
                // Each enumeration creates new language objects, so two passes over FileLanguages
                // give distinct instances.
                yield return new SqlFileLanguage();
                yield return new HqlFileLanguage();
            }
        }

        /// <summary>
        /// Adds the Hive extensions, recognized string extensions.
        /// </summary>
        private static Dictionary<string, FileExtensions> fileExtensions =
          new Dictionary<string, FileExtensions>
          {
              {".sql", FileExtensions.Sql},
              {".hql", FileExtensions.Hql},
          };
    }
}
