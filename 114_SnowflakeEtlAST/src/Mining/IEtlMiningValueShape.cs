/*
 * A value shape is a tree node: a kind, an optional name, child arguments, an optional wrapped
 * shape, read ports, call sites and a rendered string.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningValueShape
{
	EtlMiningValueKind GetMiningValueKind();

	string? GetMiningValueName();

	IReadOnlyList<IEtlMiningValueShape> GetMiningValueArguments();
	IEtlMiningValueShape? GetMiningValueWrapped();

	IReadOnlyList<string> GetMiningReadPorts();

	IEnumerable<IEtlMiningValueShape> GetMiningCallSites();

	string RenderMiningValue();
}

public enum EtlMiningValueKind
{
	Opaque,
	Column,
	Literal,
	Parameter,
	Call,
	CallSite
}
