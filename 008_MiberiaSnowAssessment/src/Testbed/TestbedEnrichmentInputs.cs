using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Mining facts exposed to testbed enrichers. This is not a
/// merged symbol table and intentionally contains no AST nodes.
/// </summary>
public sealed record TestbedEnrichmentInputs(
	IReadOnlyDictionary<string, MiningObjectRecord> AllRecords,
	IReadOnlyList<JoinEdgeRecord> OrderedEdges,
	SqlSymbolKeyFactory KeyFactory);
