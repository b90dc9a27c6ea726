/*
 * Gathers Informatica PowerCenter variable definitions by handing each workflow, session, worklet
 * and mapping to one of four injected sources and concatenating what they return, in traversal
 * order. For each workflow it adds the workflow's own definitions, then those of each session
 * whose mapping resolves (direct sessions and reusable ones reached through task instances), then
 * those of its worklets. Resolved session mappings are recorded in a case-insensitive set, and the
 * later pass over the folder's mappings reads that set, so the workflow loop must finish first.
 * The single-AST overload handles only workflows and mappings, and logs a warning and returns an
 * empty list for any other type.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts variable definitions from Informatica PowerCenter AST trees (workflows, mappings)
/// and registers them into the ETL variable definition repository.
/// Implements the Vertical Slice pattern for Informatica target platform.
/// This is a service for Informatica variable definition extraction that can be shared across
/// different features (Scripting, ExecutableHandler, etc.).
/// This is a pure extraction service that does NOT convert AST to files or generate code -
/// it only extracts, transforms, and registers variable definitions.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcVariableDefinitionExtractionService))]
public class InfPcVariableDefinitionExtractionService :
    IInfPcVariableDefinitionExtractionService
{
    /// <summary>
    /// Every extraction path writes to this logger and to the four sources below; the class keeps
    /// no other state between calls.
    /// </summary>
    private readonly ILogger logger;
    private readonly IInfPcWorkflowVariableDefinitionSource workflowSource;
    private readonly IInfPcWorkletVariableDefinitionSource workletSource;
    private readonly IInfPcSessionMappingVariableDefinitionSource sessionMappingSource;
    private readonly IInfPcMappletVariableDefinitionSource mappletSource;

    [ImportingConstructor]
    public InfPcVariableDefinitionExtractionService(
        ILogger logger,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcWorkflowVariableDefinitionSource workflowSource,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcWorkletVariableDefinitionSource workletSource,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcSessionMappingVariableDefinitionSource sessionMappingSource,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcMappletVariableDefinitionSource mappletSource)
    {
        // This check runs before the informational log at the end of the constructor, which needs
        // a non-null logger.
        ArgumentNullException.ThrowIfNull(logger, nameof(logger));

        this.logger = logger;
        this.workflowSource = workflowSource;
        this.workletSource = workletSource;
        this.sessionMappingSource = sessionMappingSource;
        this.mappletSource = mappletSource;
        this.logger.LogInformation("Initialized InfPcVariableDefinitionExtractionService");
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(
        Zenletia.Common.AST.IAst sourceAst,
        string fileName)
    {
        // A workflow or mapping here gets only its own variables, without the session, worklet and
        // mapplet traversal that the folder overloads perform.
        return sourceAst switch
        {
            InfPcWorkflow workflow => ExtractWorkflowVariables(workflow, fileName),
            InfPcMapping mapping => ExtractMappingVariables(mapping, fileName),
            _ => LogUnsupportedAstType(sourceAst, nameof(ExtractAllDefinitions))
        };
    }

    public IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(
        InfPcFolder folder,
        string fileName,
        IEnumerable<InfPcFolder> allFolders)
    {
        // The empty repository name is passed on to mapping resolution and to the worklet source.
        return ExtractAllDefinitions(string.Empty, folder, fileName, allFolders);
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(
        string repositoryName,
        InfPcFolder folder,
        string fileName,
        IEnumerable<InfPcFolder> allFolders)
    {
        var allDefinitions = new List<EtlVariableDefinition>();
        // Shared by every workflow in the folder and filled only by ExtractSession; both sides
        // store names through Clean so entries compare equal.
        var sessionCoveredMappings = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Extract from all workflows in this folder
        foreach (var workflow in folder.Workflows)
        {
            allDefinitions.AddRange(workflowSource.Extract(workflow, fileName));
            // Must run before the mapping loop below, because it fills the set that decides which
            // mappings count as standalone.
            ExtractWorkflowSessions(repositoryName, folder, allFolders, fileName, workflow, allDefinitions, sessionCoveredMappings);
            // Worklet extraction never receives the set, so a mapping reached only through a
            // worklet is still extracted again by the standalone pass.
            ExtractWorkflowWorklets(repositoryName, folder, allFolders, fileName, workflow, allDefinitions);
        }

        // Extract from mappings that are NOT referenced by any session (standalone mappings only).
        // Mappings referenced by sessions are skipped here to prevent the scope-path problem:
        // without this guard, the same mapping would be processed twice — once with a session-derived
        // ScopeHierarchy (correct) and once with pure mapping-derived hierarchy (wrong).
        foreach (var mapping in folder.Mappings)
        {
            // Cleaned the same way as the name added in ExtractSession, so the lookup matches
            // regardless of case.
            string name = InfPcVariableDefinitionSourceUtilities.Clean(mapping.Name.Value.AsString());
            if (!sessionCoveredMappings.Contains(name))
            {
                allDefinitions.AddRange(sessionMappingSource.Extract(mapping, fileName));

                // Extract MappletParams and MappletVars directly from the mapping itself,
                // right after the mapping's own variables.
                var mappingRecord = InfPcMappingRecordExtractor.ExtractVariablesOnly(mapping);
                // The null workflow, session and instance arguments mark a mapping that runs
                // without any session context.
                allDefinitions.AddRange(mappletSource.Extract(fileName, null, null, mappingRecord, folder, allFolders, null, null));
            }
        }

        // The order is per workflow (workflow, sessions, worklets), followed by the standalone
        // mappings.
        return allDefinitions;
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> ExtractWorkflowVariables(
        InfPcWorkflow workflow,
        string fileName)
    {
        return workflowSource.Extract(workflow, fileName);
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> ExtractMappingVariables(
        InfPcMapping mapping,
        string fileName,
        InfPcWorkflow workflow = null,
        InfPcSession session = null,
        string instanceName = null,
        string[] scopeChain = null)
    {
        // The optional arguments default to null, so a bare call extracts the mapping without any
        // workflow or session context.
        return sessionMappingSource.Extract(
            mapping,
            fileName,
            workflow,
            session,
            instanceName,
            scopeChain);
    }

    private void ExtractWorkflowSessions(
        string repositoryName, 
        InfPcFolder folder, 
        IEnumerable<InfPcFolder> allFolders, 
        string fileName, 
        InfPcWorkflow workflow, 
        List<EtlVariableDefinition> definitions, 
        ISet<string> sessionCoveredMappings)
    {
        // 1. Usages directs a Workflow.Sessions
        HashSet<string> visitedSessions = new(StringComparer.OrdinalIgnoreCase);
        // A null Sessions collection counts as empty.
        foreach (InfPcSession session in workflow.Sessions ?? Enumerable.Empty<InfPcSession>())
        {
            // Recorded first so the task-instance pass below skips this session; for example, a
            // direct session "s_Load" and a reusable instance with TaskName "S_LOAD" lead to only
            // one extraction.
            visitedSessions.Add(InfPcVariableDefinitionSourceUtilities.Clean(session.Name.Value.AsString()));
            // A direct session has no instance name, hence the null.
            ExtractSession(repositoryName, folder, allFolders, fileName, workflow, session, null, definitions, sessionCoveredMappings);
        }

        // 2. Usages indirectos via TaskInstances (Session Reusable)
        foreach (InfPcTaskInstance taskInstance in workflow.TaskInstances ?? Enumerable.Empty<InfPcTaskInstance>())
        {
            // Missing attributes become empty strings, which fail both comparisons below, so the
            // instance is ignored.
            string taskType = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.TaskType?.Value?.AsString() ?? string.Empty);
            string reusable = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.Reusable?.Value?.AsString() ?? string.Empty);
            
            // Si es un Session Task Instance y reusable=YES, busca en el Folder la definición de la sesión
            if (string.Equals(taskType, "Session", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(reusable, "YES", StringComparison.OrdinalIgnoreCase))
            {
                string taskName = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.TaskName?.Value?.AsString() ?? string.Empty);
                if (visitedSessions.Contains(taskName))
                {
                    // The visited set is not updated in this loop, so two instances of the same
                    // reusable session are both extracted, each under its own instance name.
                    continue;
                }
            
                // A null Sessions collection or a name with no match yields null and the instance
                // is skipped; if several names match, the first one wins.
                InfPcSession reusableSession = folder.Sessions?.FirstOrDefault(s => 
                    string.Equals(InfPcVariableDefinitionSourceUtilities.Clean(s.Name?.Value?.AsString() ?? string.Empty), taskName, StringComparison.OrdinalIgnoreCase));

                if (reusableSession != null)
                {
                    // The instance name is what distinguishes this usage from other instances of
                    // the same reusable session.
                    string instanceName = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.Name?.Value?.AsString() ?? string.Empty);
                    ExtractSession(repositoryName, folder, allFolders, fileName, workflow, reusableSession, instanceName, definitions, sessionCoveredMappings);
                }
            }
        }
    }

    private void ExtractSession(
        string repositoryName, 
        InfPcFolder folder, 
        IEnumerable<InfPcFolder> allFolders, 
        string fileName, 
        InfPcWorkflow workflow, 
        InfPcSession session, 
        string instanceName, 
        List<EtlVariableDefinition> definitions, 
        ISet<string> sessionCoveredMappings)
    {
        var mappingRecord = sessionMappingSource.ResolveMapping(repositoryName, session, folder);
        // An unresolved mapping adds nothing and is not marked, so the standalone pass may still
        // extract it.
        if (mappingRecord == null) return;

        // Mark this mapping as covered by a session so ExtractAllDefinitions skips it
        sessionCoveredMappings.Add(InfPcVariableDefinitionSourceUtilities.Clean(mappingRecord.MappingName));

        // The mapping's own definitions come before its mapplets'.
        definitions.AddRange(sessionMappingSource.Extract(mappingRecord, fileName, workflow, session, instanceName));
        definitions.AddRange(mappletSource.Extract(fileName, workflow, session, mappingRecord, folder, allFolders, instanceName));
    }

    private void ExtractWorkflowWorklets(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders,
        string fileName,
        InfPcWorkflow workflow,
        List<EtlVariableDefinition> definitions)
    {
        // The workflow name serves both as the worklet's scope name and as the first element of
        // its scope chain.
        string workflowScopeName = InfPcVariableDefinitionSourceUtilities.Clean(workflow.Name.Value.AsString());
        foreach (InfPcTaskInstance taskInstance in workflow.TaskInstances ?? Enumerable.Empty<InfPcTaskInstance>())
        {
            string taskType = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.TaskType?.Value?.AsString() ?? string.Empty);
            if (!string.Equals(taskType, "Worklet", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            string taskName = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.TaskName?.Value?.AsString() ?? string.Empty);
            // A worklet instance whose definition is not found in the folder is skipped without
            // logging.
            InfPcWorklet worklet = InfPcVariableDefinitionSourceUtilities.FindWorkletByName(folder, taskName);
            if (worklet == null)
            {
                continue;
            }

            string instanceName = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.Name?.Value?.AsString() ?? string.Empty);
            // The scope chain pairs the workflow with this instance, for example ["wf_Main",
            // "wkl_Load1"], so two instances of one worklet get separate scopes.
            definitions.AddRange(workletSource.Extract(
                worklet,
                fileName,
                workflowScopeName,
                [workflowScopeName, instanceName],
                folder,
                allFolders,
                repositoryName));
        }
    }


    private IReadOnlyList<EtlVariableDefinition> LogUnsupportedAstType(Zenletia.Common.AST.IAst sourceAst, string methodName)
    {
        logger.LogWarning(
            "{MethodName} called with unsupported AST type for Informatica: {AstType}",
            methodName,
            sourceAst.GetType().Name);
        // Returning an empty list instead of throwing lets the caller go on with the other files.
        return [];
    }
}
