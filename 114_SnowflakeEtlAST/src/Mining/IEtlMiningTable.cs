namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// The name depends on the purpose asked for.
/// </summary>
public interface IEtlMiningTable : IEtlCompound
{
	string GetMiningTableName(EtlMiningTablePurpose purpose);
}
