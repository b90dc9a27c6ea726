/*
 * Serializes the variables visible in a conversion context into indented JSON. Definitions whose
 * constant reference is in the excluded set go under a separate parameter-file key. All other
 * definitions go under a main key, ordered by reference.
 */
using App.Resources;
using Newtonsoft.Json;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace AssessmentAdapters;

internal sealed class TaskConfigJsonGenerator : ITaskConfigJsonGenerator
{
	private OrchestratorVariables _variables;

	public TaskConfigJsonGenerator(OrchestratorVariables variables)
	{
		_variables = variables;
	}

	public string? BuildConfigJson(IOrchestrationConversionContext context)
	{
		// The cast throws InvalidCastException when the context does not implement
		// IContextWithVariables. With no definitions at all, the method returns null instead of an
		// empty JSON object.
		var definitions = ((IContextWithVariables)context).AllDefinitions.ToList();
		if (definitions.Count == 0)
		{
			return null;
		}

		var config = new Dictionary<string, object>();
		// SortedDictionary orders entries by the default string comparer, so the output order does
		// not depend on definition order.
		config[StringTable.GetString241()] = new SortedDictionary<string, VariableConfigEntry>(
			ToConfigEntries(definitions.Where(definition => !_variables.ExcludedVariableNames.Contains(definition.ConstantReference))));

		var fileParameters = definitions
			.Where(definition => _variables.ExcludedVariableNames.Contains(definition.ConstantReference))
			.ToList();
		if (fileParameters.Count > 0)
		{
			// This key is written only when at least one definition is excluded from the main
			// section.
			config[StringTable.GetParameterFileKey()] = ToConfigEntries(fileParameters);
		}

		return JsonConvert.SerializeObject(config, Formatting.Indented);
	}

	private static Dictionary<string, VariableConfigEntry> ToConfigEntries(IEnumerable<EtlVariableDefinition> definitions)
	{
		// ToDictionary throws ArgumentException if two definitions share a ConstantReference.
		return definitions.ToDictionary(
			definition => definition.ConstantReference,
			definition => new VariableConfigEntry
			{
				Value = definition.Value,
				Type = definition.DataType,
				IsParameter = definition.IsParameter,
			});
	}
}
