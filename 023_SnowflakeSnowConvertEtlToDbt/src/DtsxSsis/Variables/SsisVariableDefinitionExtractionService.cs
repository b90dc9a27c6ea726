/*
 * Collects every variable and parameter definition a DTSX package exposes into one flat list.
 * ExtractAllDefinitions settles the package name once and then gathers three groups, in order:
 * executable variables found by walking the executable tree, package parameters from the root, and
 * project parameters for the package's directory. During the walk, a scope hierarchy array grows
 * by one RefId-derived name for each nested control flow executable, while each variable's Scope
 * holds only the sanitized package name. Names, ids and types pass through CleanString, and data
 * types are then mapped by SsisToSnowflakeTypeMapper.
 */
using System;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Context service for managing SSIS variable definitions.
/// </summary>
[Export("SsisToDbt", typeof(IEtlVariableDefinitionExtractionService))]
public class SsisVariableDefinitionExtractionService : IEtlVariableDefinitionExtractionService
{
    /// <summary>
    /// This is the fallback text for a missing name, id or data type. A missing data type is passed
    /// through the type mapper like any other type string.
    /// </summary>
    private const string UnknownValue = "unknown";
    /// <summary>
    /// Every package parameter is given this namespace, while variables keep the namespace read
    /// from the DTSX.
    /// </summary>
    private const string PackageNamespace = "Package";
    private readonly ILogger logger;
    private readonly IFileSystemService fileSystemService;
    private readonly SsisToSnowflakeTypeMapper typeMapper = new SsisToSnowflakeTypeMapper();
    private readonly ISsisProjectParameterService projectParameterService;
    private readonly ISsisPackageStageNames packageStageNames;

    [ImportingConstructor]
    public SsisVariableDefinitionExtractionService(
        ILogger logger,
        IFileSystemService fileSystemService,
        ISsisProjectParameterService projectParameterService,
        ISsisPackageStageNames packageStageNames)
    {
        // Only the logger is null-checked. A null for any other dependency fails later, when that
        // dependency is first used.
        ArgumentNullException.ThrowIfNull(logger, nameof(logger));
        this.logger = logger;
        this.fileSystemService = fileSystemService;
        this.projectParameterService = projectParameterService;
        this.packageStageNames = packageStageNames;
        logger.LogInformation("Initialized DtsxVariableDefinitionService");
    }

    public IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(Zenletia.Common.AST.IAst sourceAst, string fileName)
    {
        // A null AST also fails this pattern, so it gets the same empty result, and the log shows
        // "null".
        if (sourceAst is not DtsxExecutable dtsxExecutable)
        {
            logger.LogWarning("ExtractAllDefinitions called with non-SSIS AST type: {AstType}", sourceAst?.GetType().Name ?? "null");
            return Array.Empty<EtlVariableDefinition>();
        }

        // Derive package name from filename using same logic as transformation visitors
        // Sandboxed packages are scoped by their stage path so package-level variables and
        // parameters do not collide with the same-named members of other packages in the
        // dbt_project.yml variables: block (SC4030).
        var packageName = SsisNameUtilities.GetPackageNameFromFileName(fileName, fileSystemService);
        // A non-null scoped name replaces the name derived from the file. A null keeps the
        // file-derived name.
        var scopedName = packageStageNames.ScopedNameOf(fileName);
        if (scopedName != null)
        {
            packageName = SsisNameUtilities.ObjectPackageName(scopedName);
        }

        var variableDefinitions = ExtractVariableDefinitionsFromExecutable(dtsxExecutable, packageName);
        var parameterDefinitions = ExtractParameterDefinitionsFromExecutable(dtsxExecutable, packageName);
        // Project parameters are looked up by the directory of the package file and are appended
        // unchanged after the package's own definitions.
        var projectParameters = projectParameterService.ParametersForProjectPath(fileSystemService.GetDirectoryName(fileName));

        return variableDefinitions.Concat(parameterDefinitions).Concat(projectParameters).ToList();
    }

    private IReadOnlyList<EtlVariableDefinition> ExtractVariableDefinitionsFromExecutable(DtsxExecutable executable, string packageName)
    {
        // The walk starts with an empty hierarchy, so variables declared on the root executable
        // are package-level.
        return ExtractFromDtsxExecutable(executable, Array.Empty<string>(), SsisNameUtilities.SanitizeName(packageName));
    }
    
    /// <summary>
    /// Extracts variable definitions from a DTSX executable using the new recursive approach.
    /// Processes the AST directly instead of converting to intermediate types.
    /// </summary>
    /// <param name="executable">The DTSX executable to extract from</param>
    /// <param name="scopeHierarchy">The current scope hierarchy (executable path)</param>
    /// <param name="packageName">The package name to use for variable scope</param>
    /// <returns>List of extracted variable definitions</returns>
    private IReadOnlyList<EtlVariableDefinition> ExtractFromDtsxExecutable(DtsxExecutable executable, string[] scopeHierarchy, string packageName)
    {
        var definitions = new List<EtlVariableDefinition>();
        
        // The executable's name is used only in the debug log, not in the definitions.
        var executableName = GetExecutableName(executable);
        
        // Extract variables directly from the current executable
        definitions.AddRange(ExtractVariablesFromExecutable(executable.Variables, scopeHierarchy, packageName, executableName));
        
        // Recursively extract from event handlers
        foreach (var eventHandler in executable.EventHandlers)
        {
            var eventHandlerDefinitions = ExtractFromEventHandler(eventHandler, scopeHierarchy, packageName);
            definitions.AddRange(eventHandlerDefinitions);
        }
        
        // Recursively handle nested executables through Executables structure
        if (executable.Executables.HasValue)
        {
            foreach (var controlFlowExecutable in executable.Executables.Value.Executables)
            {
                // Each child's own name is appended to the hierarchy before recursing. For
                // example, a root containing a container that resolves to "A", which in turn holds
                // one that resolves to "B", gives A's variables ["A"] and B's variables ["A","B"].
                var controlFlowName = GetControlFlowExecutableName(controlFlowExecutable);
                var newScopeHierarchy = scopeHierarchy.Concat(new[] { controlFlowName }).ToArray();
                
                var nestedDefinitions = ExtractFromControlFlowExecutable(controlFlowExecutable, newScopeHierarchy, packageName);
                definitions.AddRange(nestedDefinitions);
            }
        }
        
        return definitions;
    }
    
    /// <summary>
    /// Extracts variable definitions from a control flow executable (ForLoop, ForEachLoop, etc.)
    /// </summary>
    private IReadOnlyList<EtlVariableDefinition> ExtractFromControlFlowExecutable(DtsxControlFlowExecutable executable, string[] scopeHierarchy, string packageName)
    {
        var definitions = new List<EtlVariableDefinition>();
        
        // Get the name of this control flow executable
        var executableName = GetControlFlowExecutableName(executable);
        
        // Extract variables from this control flow executable
        definitions.AddRange(ExtractVariablesFromExecutable(executable.Variables, scopeHierarchy, packageName, executableName));
        
        // Recursively extract from event handlers
        foreach (var eventHandler in executable.EventHandlers)
        {
            // Event handlers add no hierarchy level of their own. Executables inside a handler on
            // "A" get ["A", childName].
            var eventHandlerDefinitions = ExtractFromEventHandler(eventHandler, scopeHierarchy, packageName);
            definitions.AddRange(eventHandlerDefinitions);
        }
        
        // Recursively handle nested executables through Executables structure
        if (executable.Executables.Count == 1)
        {
            // Single is safe here because the count was just checked to be one.
            var nestedExecutables = executable.Executables.Single(); // Get the single Executables container
            foreach (var nestedExecutable in nestedExecutables.Executables)
            {
                var nestedName = GetControlFlowExecutableName(nestedExecutable);
                var newScopeHierarchy = scopeHierarchy.Concat(new[] { nestedName }).ToArray();
                
                var nestedDefinitions = ExtractFromControlFlowExecutable(nestedExecutable, newScopeHierarchy, packageName);
                definitions.AddRange(nestedDefinitions);
            }
        }
        
        return definitions;
    }

    private IEnumerable<EtlVariableDefinition> ExtractVariablesFromExecutable(IEnumerable<DtsxVariable> variables, string[] scopeHierarchy, string packageName, string executableName)
    {
        // A null or empty variable collection gives an empty sequence, and no debug line is
        // logged.
        if (variables ==  null || !variables.Any())
        {
            return Enumerable.Empty<EtlVariableDefinition>();
        }
        // Each variable's data type and value come from its first VariableValue entry only. Unlike
        // the other fields, Value is not quote-trimmed. IsProjectVariable is true exactly when the
        // variable has no expression, that is, when the expression is null or empty.
        var definitions = variables.Select(currentVar => new EtlVariableDefinition
        {
            Name = CleanString(currentVar.ObjectName.Value?.Value.AsString() ?? UnknownValue),
            DataType = typeMapper.MapToSnowflakeType(CleanString(currentVar.VariableValue?.FirstOrDefault()?.DataType.Value?.Value.AsString() ?? UnknownValue)),
            Value = currentVar.VariableValue?.FirstOrDefault()?.TextContents.Value.AsString() ?? string.Empty,
            Scope = packageName, // Use package name as Scope for consistency with variable references
            Namespace = CleanString(currentVar.Namespace.Value.AsString()),
            Id = CleanString(currentVar.DTSID.Value?.Value.AsString() ?? UnknownValue),
            Expression = currentVar.Expression.Value?.Value.AsString(),
            IsParameter = false,
            IsProjectVariable = string.IsNullOrEmpty(currentVar.Expression.Value?.Value.AsString()),
            IsPersistent = false,
            ScopeHierarchy = scopeHierarchy
        }).ToList();
        // The list was materialized above, so Count here does not re-run the projection.
        // Root-level variables log "package-level" because their hierarchy is empty.
        logger.LogDebug("Extracted {VariableCount} variables from executable {ExecutableName} at scope {Scope}", 
            definitions.Count, executableName, scopeHierarchy.Length > 0 ? string.Join(".", scopeHierarchy) : "package-level");
        return definitions;
    }

    /// <summary>
    /// Parameters are read only from the root executable, so each of them gets an empty scope
    /// hierarchy and an empty expression.
    /// </summary>
    private IReadOnlyList<EtlVariableDefinition> ExtractParameterDefinitionsFromExecutable(
        DtsxExecutable executable, string packageName)
    {
        if (executable == null)
        {
            logger.LogWarning("Cannot extract parameters from null executable");
            return Array.Empty<EtlVariableDefinition>();
        }

        // Normalize package-level parameters into EtlVariableDefinition format
        var normalizedParameters = executable.PackageParameters
            .Select(param => new EtlVariableDefinition
            {
                Name = CleanString(param.ObjectName.Value.AsString()),
                DataType = typeMapper.MapToSnowflakeType(CleanString(param.DataType.Value.AsString())),
                Value = CleanString(param.Property?.FirstOrDefault()?.TextContents.Value.AsString() ?? string.Empty),
                Scope = SsisNameUtilities.SanitizeName(packageName),
                Namespace = PackageNamespace,
                Id = CleanString(param.DTSID.Value?.AsString() ?? UnknownValue),
                Expression = string.Empty,
                IsParameter = true,
                IsProjectVariable = true,
                ScopeHierarchy = Array.Empty<string>()
            }).ToList();
            
        return normalizedParameters;
    }

    private IReadOnlyList<EtlVariableDefinition> ExtractFromEventHandler(DtsxEventHandler eventHandler, string[] scopeHierarchy, string packageName)
    {
        var definitions = new List<EtlVariableDefinition>();
        
        // Recursively handle nested executables through Executables structure
        if (eventHandler.Executables is Option<DtsxExecutables> { HasValue: true } option)
        {
            foreach (var nestedExecutable in option.Value.Executables)
            {
                var nestedName = GetControlFlowExecutableName(nestedExecutable);
                var newScopeHierarchy = scopeHierarchy.Concat(new[] { nestedName }).ToArray();
                
                var nestedDefinitions = ExtractFromControlFlowExecutable(nestedExecutable, newScopeHierarchy, packageName);
                definitions.AddRange(nestedDefinitions);
            }
        }
        
        return definitions;
    }
    
    private string GetExecutableName(DtsxExecutable executable)
    {
        var rawName = executable.ObjectName.Value?.Value?.AsString() ?? UnknownValue;
        return SsisNameUtilities.SanitizeName(rawName);
    }
    
    /// <summary>
    /// The name comes from the RefId, not from ObjectName, and it becomes the segment appended to
    /// the scope hierarchy.
    /// </summary>
    private string GetControlFlowExecutableName(DtsxControlFlowExecutable executable)
    {
        // Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable uses RefId for name extraction
        return SsisNameUtilities.GetComponentNameFromRefId(executable.RefId.Value.AsString());
    }

    /// <summary>
    /// Trim removes every leading and trailing double quote, so a quoted "Count" becomes Count.
    /// Null becomes an empty string, and inner quotes are kept.
    /// </summary>
    private string CleanString(string? input)
    {
        return input?.Trim('"') ?? string.Empty;
    }
}
