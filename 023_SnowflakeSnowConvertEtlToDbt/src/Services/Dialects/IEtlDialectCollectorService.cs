/*
 * Collects the SQL dialects found during conversion into a read-only set, and maps a database type
 * name to a dialect, optionally with an ODBC connection name.
 */
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Dialects;

public interface IEtlDialectCollectorService
{
    void RegisterDialect(SourceLanguage dialect);
    IReadOnlySet<SourceLanguage> GetCollectedDialects();
    SourceLanguage MapDatabaseTypeToDialect(string databaseType, string? odbcConnectionName = null);
    bool HasSqlDialect(string databaseType);
}
