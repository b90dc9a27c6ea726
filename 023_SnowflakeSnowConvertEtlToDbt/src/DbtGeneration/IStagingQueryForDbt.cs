// Written for this build: the staging query interface that StagingQueryForDbt implements and the dbt
// model factory dispatches on, which the first commit does not hold; its callers read only the
// members of ISqlQueryForDbt.
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Staging query (a `stg_` model of the dbt project).
/// </summary>
public interface IStagingQueryForDbt : ISqlQueryForDbt
{
}
