/*
 * Turns a mapping's variables into EtlVariableDefinition entries and resolves which mapping a
 * session runs. The AST overload first reduces the mapping to a variables-only record, then hands
 * it to the record overload. That overload skips variables marked non-user-defined, cleans names
 * and types, and computes defaults and scope. It also picks the key shape from the consolidation
 * setting of the migration data service. ResolveMapping looks in the session's own folder first
 * and follows shortcut origins only when an optional migration registry was imported. It returns
 * null whenever a step cannot resolve.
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
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts mapping variable definitions from InfPowerCenter mapping AST nodes.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcSessionMappingVariableDefinitionSource))]
public class InfPcSessionMappingVariableDefinitionSource
    : IInfPcSessionMappingVariableDefinitionSource
{
    private readonly ILogger logger;
    /// <summary>
    /// Optional import: when it is absent, ResolveMapping cannot follow shortcuts and returns null
    /// for any mapping outside the session's folder.
    /// </summary>
    private readonly IInfPcMigrationRegistry? migrationRegistry;
    /// <summary>
    /// Read for every variable through ResolveKeyShape, so the setting in effect at extraction time
    /// decides the key shape.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public InfPcSessionMappingVariableDefinitionSource(
        ILogger logger,
        IMigrationDataService migrationDataService,
        [Import(AllowDefault = true)]
        IInfPcMigrationRegistry? migrationRegistry = null)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.migrationRegistry = migrationRegistry;
    }

    /// <summary>
    /// Extracts variable definitions from an InfPowerCenter mapping.
    /// </summary>
    /// <param name="mapping">The mapping to extract variables from.</param>
    /// <param name="fileName">The source file name.</param>
    /// <param name="workflow">The workflow for scope resolution.</param>
    /// <param name="session">The session containing the mapping instance.</param>
    /// <param name="instanceName">The session instance name.</param>
    /// <param name="scopeChain">The scope chain used to resolve the runtime scope.</param>
    /// <returns>Collection of variable definitions as EtlVariableDefinition.</returns>
    public IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcMapping mapping,
        string fileName,
        InfPcWorkflow? workflow = null,
        InfPcSession? session = null,
        string? instanceName = null,
        string[]? scopeChain = null
    )
    {
        // Only this overload checks for null; the record overload below does not.
        if (mapping == null)
        {
            logger.LogWarning("Cannot extract mapping elements from null mapping");
            return [];
        }

        // Converts the AST mapping to a variables-only record and delegates, so both overloads
        // share one conversion path.
        return Extract(
            InfPcMappingRecordExtractor.ExtractVariablesOnly(mapping),
            fileName,
            workflow,
            session,
            instanceName,
            scopeChain
        );
    }

    public IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcMappingRecord mapping,
        string fileName,
        InfPcWorkflow? workflow = null,
        InfPcSession? session = null,
        string? instanceName = null,
        string[]? scopeChain = null
    )
    {
        var elements = new List<EtlVariableDefinition>();
        // A single try wraps the whole loop, so an exception on one variable stops the remaining
        // ones. Definitions already added are still returned and counted in the debug log.
        try
        {
            foreach (var mappingVariable in mapping.MappingVariables)
            {
                // Only an explicit NO, in any case, excludes a variable. A null UserDefined value
                // keeps it.
                if (!string.Equals(
                    mappingVariable.UserDefined,
                    "NO",
                    StringComparison.OrdinalIgnoreCase))
                {
                    var dataType = InfPcVariableDefinitionSourceUtilities.Clean(mappingVariable.DataType);
                    var defaultValue = InfPcVariableDefinitionSourceUtilities.GetDefaultValue(
                        mappingVariable.DefaultValue,
                        dataType,
                        logger
                    );
                    // Name is the cleaned name with its variable prefix stripped; the Id below
                    // uses the raw mappingVariable.Name.
                    var variableName = InfPcNameUtilities.StripVariablePrefix(
                        InfPcVariableDefinitionSourceUtilities.Clean(mappingVariable.Name)
                    );
                    // Resolved inside the loop but always with the same inputs, so every
                    // definition gets the same scope pair.
                    var (orchestratorScope, runtimeScopeName) =
                        InfPcVariableDefinitionSourceUtilities.ResolveRuntimeScope(
                            workflow,
                            session,
                            instanceName,
                            scopeChain
                        );

                    // YES in any case counts as true; null is treated as empty and therefore
                    // false.
                    var isParam = string.Equals(
                        mappingVariable.IsParam ?? string.Empty,
                        "YES",
                        StringComparison.OrdinalIgnoreCase
                    );

                    // Expression variables reuse the computed default value as their expression
                    // text.
                    string? expression = null;
                    if (string.Equals(
                        mappingVariable.IsExpressionVariable ?? string.Empty,
                        "YES",
                        StringComparison.OrdinalIgnoreCase))
                    {
                        expression = defaultValue;
                    }

                    // Unlike mapplet definitions, these have an empty Namespace and stay
                    // persistent even when they are parameters. Date/time types get double-quoted
                    // value rendering.
                    elements.Add(
                        new EtlVariableDefinition
                        {
                            Name = variableName,
                            Id = InfPcVariableDefinitionSourceUtilities.BuildMappingVariableId(
                                fileName,
                                workflow,
                                session,
                                mapping.MappingName,
                                mappingVariable.Name,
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
                            Namespace = string.Empty,
                            KeyShape = ResolveKeyShape(),
                            Expression = expression,
                            IsParameter = isParam,
                            IsProjectVariable = true,
                            IsPersistent = true,
                            AggregationFunction = mappingVariable.AggFunction,
                            ScopeHierarchy = InfPcVariableDefinitionSourceUtilities.BuildMappingScopeHierarchy(mapping.MappingName),
                        }
                    );
                }
            }
        }
        catch (Exception ex)
        {
            // Logs the failure and falls through, so the caller still gets the partial list.
            logger.LogError(ex, "Error extracting mapping elements from mapping: {ErrorMessage}", ex.Message);
        }

        logger.LogDebug("Extracted {Count} mapping elements from mapping", elements.Count);
        return elements;
    }

    /// <summary>
    /// Selects the variable key shape: scoped names when dbt projects are consolidated,
    /// unscoped names otherwise.
    /// </summary>
    private EtlVariableKeyShape ResolveKeyShape() =>
        migrationDataService.ConsolidateDbtProjects
            ? EtlVariableKeyShape.ScopedNamespaceName
            : EtlVariableKeyShape.NamespaceName;

    /// <summary>
    /// Resolves a session's mapping to its mapping record.
    /// Handles both native mappings in the session's folder and mappings
    /// shortcut from another folder or repository.
    /// </summary>
    /// <param name="repositoryName">The repository name</param>
    /// <param name="session">The session whose mapping to resolve</param>
    /// <param name="folder">The folder containing the session</param>
    /// <returns>The mapping record, or null when the mapping cannot be resolved</returns>
    public InfPcMappingRecord? ResolveMapping(
        string repositoryName,
        InfPcSession session,
        InfPcFolder folder
    )
    {
        // A missing name at any level, or one that is blank after trimming, returns null before
        // any lookup.
        var sessionMappingName =
            session.MappingName?.Value?.AsString()?.Trim() ?? string.Empty;

        if (string.IsNullOrEmpty(sessionMappingName))
        {
            return null;
        }

        // Native mapping defined in the session's own folder
        var nativeMapping = folder.Mappings.FirstOrDefault(mapping =>
            string.Equals(
                mapping.Name?.SanitizeElementName() ?? string.Empty,
                sessionMappingName,
                StringComparison.OrdinalIgnoreCase
            )
        );
        // Folder mappings are compared by sanitized name, case-insensitively, against the trimmed
        // session name. The first match wins and is reduced to a variables-only record.
        if (nativeMapping != null)
        {
            return InfPcMappingRecordExtractor.ExtractVariablesOnly(nativeMapping);
        }

        // Mapping from a shortcut folder or another repository
        if (migrationRegistry == null)
        {
            return null;
        }

        // The shortcut resolver gives the origin repository and folder. A null or whitespace
        // repository, or a null or empty folder, means no origin, and null is returned.
        var (originRepository, originFolder) =
            InfPcShortcutResolver.ResolveMappingOrigin(folder, sessionMappingName);
        if (string.IsNullOrWhiteSpace(originRepository) ||
            string.IsNullOrEmpty(originFolder))
        {
            return null;
        }

        // The registry lookup takes both the current repository name and the origin pair; a failed
        // lookup becomes null.
        return migrationRegistry.TryGetMapping(
            repositoryName,
            originRepository,
            originFolder,
            out var mappingRecord
        )
            ? mappingRecord
            : null;
    }

}
