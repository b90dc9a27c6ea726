/*
 * Data migration operations for PostgreSQL, inheriting every default behavior unchanged.
 */
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Postgresql.Operations;

public class PostgresqlDataMigrationOperations : DefaultDataMigrationOperations
{
}
