/*
 * Bundles an orchestrator's variable definitions, the references routed to a parameter file, and
 * that file's path.
 */
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace AssessmentAdapters;

internal sealed record OrchestratorVariables(
	IReadOnlyList<EtlVariableDefinition> Variables,
	IReadOnlySet<string> ExcludedVariableNames,
	string? ParameterFile)
{
	internal static readonly OrchestratorVariables Empty =
		new(Array.Empty<EtlVariableDefinition>(), new HashSet<string>(), null);
}
