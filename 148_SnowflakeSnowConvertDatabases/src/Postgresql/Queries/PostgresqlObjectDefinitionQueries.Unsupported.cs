using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Postgresql.Queries;

/// <summary>
/// Definition queries for the object kinds PostgresqlMetadataQueries does not list (sequences,
/// triggers, user types): none of them is ever selected for extraction from PostgreSQL.
/// </summary>
public partial class PostgresqlObjectDefinitionQueries
{
    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Sequence extraction is not supported for PostgreSQL.");
    }

    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Trigger extraction is not supported for PostgreSQL.");
    }

    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("User type extraction is not supported for PostgreSQL.");
    }
}
