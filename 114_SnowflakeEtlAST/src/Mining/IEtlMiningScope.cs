namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A node whose subtree forms a mining scope: the ETL assessment (023 EtlMiningScopeCollector) enters
/// the scope before visiting the node's children and leaves it after them; IEtlMiningDefinitionScope
/// is the kind that declares definitions.
/// </summary>
public interface IEtlMiningScope : IEtlCompound
{
}
