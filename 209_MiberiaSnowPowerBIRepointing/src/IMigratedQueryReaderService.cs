/*
 * Contract that returns migrated SQL text for a given request.
 */
namespace Miberia.Snow.PowerBIRepointing;

public interface IMigratedQueryReaderService
{
    string GetMigratedSqlQueries(MigratedQueryRequest request);
}
