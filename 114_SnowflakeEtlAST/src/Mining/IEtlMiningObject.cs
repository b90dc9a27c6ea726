namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A node that is mined as an object of its own (037 DtsxExecutable: a package or task), as opposed to
/// a data-flow component (IEtlMiningComponent); the ETL assessment (023 EtlMiningObjectRegistrar)
/// registers both kinds.
/// </summary>
public interface IEtlMiningObject
{
}
