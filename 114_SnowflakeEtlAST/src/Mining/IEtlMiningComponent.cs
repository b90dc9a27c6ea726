namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A component of a data flow: the owner of the ports a mining link connects (EtlMiningLink.Owner),
/// as listed by IEtlMiningFlow.GetMiningComponents; its roles are given by the mining interfaces it
/// also implements (IEtlMiningFlowComponent, IEtlMiningDestination, IEtlMiningLineageComponent ...).
/// </summary>
public interface IEtlMiningComponent : IEtlCompound
{
}
