/*
 * Collects mapping-variable definitions from the mapplets used inside a PowerCenter mapping.
 * Extract resolves the runtime scope once and picks the mapping's instances whose transformation
 * type is Mapplet. It looks each one up by cleaned name across all folders, then converts each
 * user-defined variable of the found mapplet into an EtlVariableDefinition. The definitions carry
 * the containing mapping's name in their Id and scope hierarchy, and the namespace returned by the
 * lookup. Failures are caught per variable, so a variable that throws is logged and skipped while
 * the rest are still extracted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts mapplet variable definitions from InfPowerCenter mapping instances.
/// Each Mapplet-type instance references a reusable mapplet defined in global folders;
/// this class resolves those references and extracts their mapping variables.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcMappletVariableDefinitionSource))]
public class InfPcMappletVariableDefinitionSource : IInfPcMappletVariableDefinitionSource
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcMappletVariableDefinitionSource(ILogger logger)
    {
        this.logger = logger;
    }

    /// <summary>
    /// The scope pair comes from the workflow, session, instance name and scope chain, and is
    /// shared by every returned definition. Instances with an empty name or an unresolved mapplet,
    /// and mapplets without variables, add nothing.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> Extract(
        string fileName,
        InfPcWorkflow? workflow,
        InfPcSession? session,
        InfPcMappingRecord mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders,
        string? instanceName = null,
        string[]? scopeChain = null
    )
    {
        var elements = new List<EtlVariableDefinition>();
        var (orchestratorScope, runtimeScopeName) = InfPcVariableDefinitionSourceUtilities.ResolveRuntimeScope(
            workflow,
            session,
            instanceName,
            scopeChain
        );

        // Find Mapplet-type instances in the mapping
        var mappletInstances = mapping.Instances.Where(instance =>
            string.Equals(instance.TransformationType, "Mapplet", StringComparison.OrdinalIgnoreCase)
        );

        foreach (var instance in mappletInstances)
        {
            // A null transformation name is cleaned as an empty string and then skipped.
            var transformationName = InfPcVariableDefinitionSourceUtilities.Clean(instance.TransformationName ?? string.Empty);
            if (string.IsNullOrEmpty(transformationName))
                continue;

            // The lookup receives both the current folder and all folders. The namespace it
            // returns becomes each definition's Namespace.
            var (mapplet, namespaceName) = InfPcAstUtilities.FindMappletByName(allFolders, folder, transformationName);
            if (mapplet?.MappingVariables is null)
                continue;

            foreach (var mappingVariable in mapplet.MappingVariables)
            {
                try
                {
                    // Only an explicit NO, in any case, excludes a variable. A missing UserDefined
                    // attribute yields null, and the variable is kept.
                    var userDefined = mappingVariable.UserDefined.GetValueOrDefault()?.Value.AsString();
                    if (string.Equals(userDefined, "NO", StringComparison.OrdinalIgnoreCase))
                        continue;

                    // DataType and Name are read through .Value directly, unlike the optional
                    // attributes. Anything thrown while reading them is handled by the
                    // per-variable catch.
                    var dataType = InfPcVariableDefinitionSourceUtilities.Clean(mappingVariable.DataType.Value.AsString());
                    var defaultValue = InfPcVariableDefinitionSourceUtilities.GetDefaultValue(
                        mappingVariable.DefaultValue.GetValueOrDefault()?.Value.AsString(),
                        dataType,
                        logger
                    );
                    // The definition's Name is cleaned and has its variable prefix stripped, while
                    // the Id below is built from the raw name.
                    var variableName = InfPcNameUtilities.StripVariablePrefix(
                        InfPcVariableDefinitionSourceUtilities.Clean(mappingVariable.Name.Value.AsString())
                    );

                    // IsParam and IsExpressionVariable count as true only for YES, in any case. A
                    // missing value is treated as empty and therefore false.
                    var isParam = string.Equals(
                        mappingVariable.IsParam.GetValueOrDefault()?.Value.AsString() ?? string.Empty,
                        "YES",
                        StringComparison.OrdinalIgnoreCase
                    );

                    // For expression variables the computed default value doubles as the
                    // expression text, so Expression and Value hold the same string.
                    string? expression = null;
                    if (string.Equals(
                        mappingVariable.IsExpressionVariable.GetValueOrDefault()?.Value.AsString() ?? string.Empty,
                        "YES",
                        StringComparison.OrdinalIgnoreCase))
                    {
                        expression = defaultValue;
                    }

                    // Parameters are marked non-persistent (IsPersistent = !isParam), and the key
                    // shape is always NamespaceName. Date/time types get double-quoted value
                    // rendering. The scope hierarchy is built from the containing mapping's name,
                    // not the mapplet's.
                    elements.Add(
                        new EtlVariableDefinition
                        {
                            Name = variableName,
                            Id = InfPcVariableDefinitionSourceUtilities.BuildMappingVariableId(
                            fileName,
                            workflow,
                            session,
                            mapping.MappingName,
                            mappingVariable.Name.Value.AsString(),
                            instanceName
                        ),
                            DataType = InfPcVariableDefinitionSourceUtilities.TypeMapper.MapToSnowflakeType(dataType),
                            SourceDataType = dataType,
                            Value = defaultValue,
                            RenderValueDoubleQuoted = string.Equals(
                                dataType,
                                "date/time",
                                StringComparison.OrdinalIgnoreCase
                            ),
                            Scope = runtimeScopeName,
                            OrchestratorScope = orchestratorScope,
                            Namespace = namespaceName,
                            Expression = expression,
                            IsParameter = isParam,
                            IsProjectVariable = true,
                            IsPersistent = !isParam,
                            AggregationFunction = mappingVariable.AggFunction.GetValueOrDefault()?.Value.AsString(),
                            ScopeHierarchy = InfPcVariableDefinitionSourceUtilities.BuildMappingScopeHierarchy(mapping.MappingName),
                            KeyShape = EtlVariableKeyShape.NamespaceName,
                        }
                    );
                }
                catch (Exception ex)
                {
                    // Catching inside the inner loop lets later variables and later mapplets
                    // continue after one failure.
                    logger.LogError(
                        ex,
                        "Error extracting mapplet variables: {ErrorMessage}",
                        ex.Message
                    );
                }
            }
        }

        return elements;
    }
}
