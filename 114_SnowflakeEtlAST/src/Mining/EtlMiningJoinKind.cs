namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// How a join combines its inputs.
/// </summary>
public enum EtlMiningJoinKind
{
	Flows,
	Lookup,
	Query,
	Fragment,
	// Joins the SSIS package model (037 DtsxComponent) names: a source's own SQL command, and a merge
	// join pairing two sorted inputs.
	Source,
	Pairwise,
	// Joins the PowerCenter model (150 InfPcTransformation) names: a lookup's reference, a Joiner, a Source
	// Qualifier's SQL query and its user-defined join.
	Reference,
	Joiner,
	FilteredQuery,
	UserDefined
}
