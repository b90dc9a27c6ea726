/*
 * Writes each extracted SQL query to its own file, one per table name, at the path PbiFileHandler
 * builds from the pbit path, the SQL input folder and the table name.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Miberia.Snow.PowerBIRepointing
{
    public class EmbeddedQueryWriter : IEmbeddedQueryWriter
    {
        private static readonly System.Lazy<EmbeddedQueryWriter> LazyInstance = new (() => new EmbeddedQueryWriter());

        public static EmbeddedQueryWriter Instance => LazyInstance.Value;

        internal void WriteExtractedSqlOnInputFolder(string relativePbitPath, string inputPathForSqlQueries, List<(string tableName, string query)> sqlQueryReadResult)
        {
            foreach (var sqlResult in sqlQueryReadResult)
            {
                var finalFileNameToSave = PbiFileHandler.GetExtractedSqlFileNamePath(relativePbitPath, inputPathForSqlQueries, sqlResult.tableName);
                SaveNewSqlQueryFile(finalFileNameToSave, sqlResult.query);
            }
        }

        private void SaveNewSqlQueryFile(string finalFileNameToSave, string finalQueryToSave)
        {
            // UTF8Encoding(false) writes no byte order mark, and File.WriteAllText replaces any
            // file already at that path.
            File.WriteAllText(finalFileNameToSave, finalQueryToSave, new UTF8Encoding(false));
        }
    }
}
