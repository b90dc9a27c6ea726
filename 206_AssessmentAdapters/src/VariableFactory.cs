/*
 * Builds variable definitions and generated statements for an orchestrator's project variables.
 * CreateVariableSet turns component models into definitions through BuildVariables and marks those
 * sourced from the parameter file, producing an OrchestratorVariables. BuildConfigStatements emits
 * statements that load the config, set the scope, clear the variables and initialize them,
 * optionally adding parameter-file steps. The remaining helpers format a single line and create
 * empty project contents.
 */
using App.Resources;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace AssessmentAdapters;

internal static class VariableFactory
{
	internal const string ProjectReferenceId = "553da6562f7d";

	internal static IReadOnlyList<EtlVariableDefinition> BuildVariables(
		string orchestratorScope,
		IEnumerable<(string Name, string Value, string DataType, bool IsParameter)> values)
	{
		// The scope is sanitized once for all variables, while the raw value is kept as
		// OrchestratorScope.
		var scope = SsisNameUtilities.SanitizeName(orchestratorScope);

		// Id and Name are both the supplied name, and every definition is marked as a project
		// variable. Values are double-quoted only when the data type matches the string-table type
		// name, ignoring case.
		return values
			.Select(value => new EtlVariableDefinition
			{
				Id = value.Name,
				Name = value.Name,
				DataType = value.DataType,
				Scope = scope,
				OrchestratorScope = orchestratorScope,
				Value = value.Value,
				IsParameter = value.IsParameter,
				IsProjectVariable = true,
				RenderValueDoubleQuoted = string.Equals(value.DataType, StringTable.GetString239(), StringComparison.OrdinalIgnoreCase),
			})
			.ToList();
	}

	internal static OrchestratorVariables CreateVariableSet(
		string orchestratorScope,
		IReadOnlyList<ComponentModel> components,
		string? parameterFile)
	{
		var variables = BuildVariables(
			orchestratorScope,
			components.Select(component => (component.Name, component.Value, component.DataType, component.IsParameter)));

		// Zip pairs variables and components by position, which relies on BuildVariables keeping
		// their order and count. A component whose Source equals the parameter-file key, compared
		// ordinally, contributes its variable's constant reference.
		var fileParameters = variables
			.Zip(components, (variable, component) => (Reference: variable.ConstantReference, Source: component.Source))
			.Where(pair => string.Equals(pair.Source, StringTable.GetParameterFileKey(), StringComparison.Ordinal))
			.Select(pair => pair.Reference)
			.ToHashSet(StringComparer.Ordinal);

		// The parameter file is dropped when there are no variables, so an empty set never points
		// at a file.
		return new OrchestratorVariables(variables, fileParameters, variables.Count == 0 ? null : parameterFile);
	}

	internal static IReadOnlyList<ISqlStatement> BuildConfigStatements(string scope, bool hasParameterFile, bool loadParameterFile)
	{
		// The base order is config let, scope let, clear, then initialize from config.
		var statements = new List<ISqlStatement>
		{
			VariableCodeGenerationHelper.CreateConfigLetStatement(StringTable.GetString241(), StringTable.GetConfigVariableName()),
			VariableCodeGenerationHelper.CreateScopeLetStatement(scope, StringTable.GetScopeVariableName()),
			VariableCodeGenerationHelper.CreateClearVariablesCall(StringTable.GetScopeVariableName()),
			VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall(StringTable.GetConfigVariableName(), StringTable.GetScopeVariableName()),
		};

		if (hasParameterFile)
		{
			// With a parameter file, the order becomes config let, parameter-file let, scope let,
			// clear, initialize from config, then initialize from the parameter file.
			statements.Insert(1, VariableCodeGenerationHelper.CreateConfigLetStatement(StringTable.GetParameterFileKey(), StringTable.GetParameterFileVariableName()));
			statements.Add(VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall(StringTable.GetParameterFileVariableName(), StringTable.GetScopeVariableName()));
		}

		if (loadParameterFile)
		{
			// The load call is appended after every other statement, with an empty name list and a
			// null final argument.
			statements.Add(VariableCodeGenerationHelper.CreateLoadParameterFileCallFromConfig(Array.Empty<string>(), StringTable.GetScopeVariableName(), null));
		}

		return statements;
	}

	internal static string FormatLine(string value)
	{
		// Wraps the value in the string-table prefix and suffix and ends it with
		// Environment.NewLine.
		return StringTable.GetLinePrefix() + value + StringTable.GetLineSuffix() + Environment.NewLine;
	}

	internal static EtlDbtProjectContents CreateEmptyProjectContents()
	{
		return new EtlDbtProjectContents(Enumerable.Empty<IDbtArtifact>(), StringTable.GetString202(), null);
	}
}
