/*
 * Turns the parameters of a DSX job's ROOT record into variable definitions, one per named
 * parameter that is not a connection object. Each definition is a job-scoped string parameter
 * whose value is the normalized Default, and a job with no ROOT record yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Extracts static variable definitions from DataStage DSX jobs.
/// </summary>
[Export(typeof(IDsxVariableDefinitionExtractionService))]
public class DsxVariableDefinitionExtractionService : IDsxVariableDefinitionExtractionService
{
    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> ExtractDefinitions(DsxJob job, string jobName)
    {
        // Only the first record whose Identifier equals ROOT, compared case-sensitively, is read;
        // any later ROOT records are ignored.
        var rootSubRecord = job.Content.OfType<DsxRecord>()
            .FirstOrDefault(@record => @record.Property("Identifier")?.Equals("ROOT") == true);

        if (rootSubRecord is null)
        {
            return Array.Empty<EtlVariableDefinition>();
        }

        var definitions = new List<EtlVariableDefinition>();

        foreach (var section in rootSubRecord.Section("Parameters", "CParameters"))
        {
            var name = section.Property("Name");
            // Rows without a Name are skipped, but whitespace-only names pass this check and still
            // become definitions.
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            // ParamType 13 is a connection object, not a real variable.
            if (section.Property("ParamType") == "13")
            {
                continue;
            }

            // Id and Name both take the parameter name, every DataType is STRING whatever the
            // ParamType, and a Default that normalizes to null becomes an empty string.
            definitions.Add(new EtlVariableDefinition
            {
                Id = name,
                Name = name,
                DataType = "STRING",
                Scope = jobName,
                ScopeHierarchy = new[] { jobName },
                Value = DsxJobParameterResolver.NormalizeResolvedValue(section.Property("Default")) ?? string.Empty,
                IsProjectVariable = true,
                IsParameter = true,
                KeyShape = EtlVariableKeyShape.NamespaceName
            });
        }

        return definitions;
    }
}
