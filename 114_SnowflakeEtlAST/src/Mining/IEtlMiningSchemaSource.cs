/*
 * Describes a schema source and supplies a default port binding: the declared table wins, then the
 * embedded query, and otherwise there is none.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningSchemaSource : IEtlCompound
{
	EtlMiningSourceKind GetMiningSourceKind();

	IEnumerable<IEtlMiningPort> GetMiningSchemaColumns();

	string? GetMiningDeclaredTable();

	string? GetMiningEmbeddedQuery();

	string? GetMiningComponentName();

	EtlMiningPortBinding? GetMiningPortBinding(IEtlMiningPort port)
	{
		var portName = port.GetMiningPortName();
		// A blank or whitespace port name never gets a binding.
		if (string.IsNullOrWhiteSpace(portName))
		{
			return null;
		}

		var declaredTable = GetMiningDeclaredTable();
		if (!string.IsNullOrWhiteSpace(declaredTable))
		{
			return new EtlMiningPortBinding(declaredTable, Query: null, portName);
		}

		// Reached only when the declared table is blank, so the binding has a null Table and
		// carries the query instead.
		var embeddedQuery = GetMiningEmbeddedQuery();
		if (!string.IsNullOrWhiteSpace(embeddedQuery))
		{
			return new EtlMiningPortBinding(Table: null, embeddedQuery, portName);
		}

		return null;
	}
}
