using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Orchestrator configurator for SSIS ForEach File Enumerator Container.
/// This configurator creates SsisForEachFileEnumeratorContainerTask instances
/// for ForEach containers that enumerate over files in a folder.
/// Inherits ForEach pattern (TaskType = "STOCK:FOREACHLOOP") using CRTP-like pattern
/// with abstract CreateForEachTask method.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisForEachFileEnumeratorContainerConfigurator : SsisForEachLoopContainerConfiguratorBase
{
    private readonly SsisFileTaskLandPaths landPaths = new SsisFileTaskLandPaths();
    [ImportingConstructor]
    public SsisForEachFileEnumeratorContainerConfigurator() { }

    /// <summary>
    /// Higher priority than the base default since this supports only FileEnumerator.
    /// </summary>
    public override PriorityLevel Priority => PriorityLevel.EtlDerivedConfigurator;

    /// <summary>
    /// Determines if this configurator should handle the given ForEach container.
    /// Only handles FileEnumerator type.
    /// </summary>
    public override bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // The supported-set check is redundant with the equality test but keeps this configurator
        // from ever claiming a type the base does not list.
        var enumeratorType = DetectEnumeratorType(pipelineElement);
        return IsSupportedEnumerator(enumeratorType) &&
               enumeratorType == ForEachEnumeratorType.FileEnumerator;
    }

    /// <summary>
    /// Creates the ForEach File Enumerator task.
    /// </summary>
    protected override IOrchestratorTask CreateForEachTask(
        string name,
        string refId,
        DtsxControlFlowExecutable containerAst,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings,
        bool isDisabled,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string packageName,
        SsisControlFlowDagProjectionContext context)
    {
        // Extraction throws when the enumerator or its file properties are missing, so a malformed
        // container fails task creation rather than yielding a task with no folder.
        var fileEnumeratorProperties = ExtractFileEnumeratorProperties(containerAst);
        var task = new SsisForEachFileEnumeratorContainerTask(
            name, refId, containerAst,
            propertyExpressions, variables, variableMappings,
            fileEnumeratorProperties, packageName, isDisabled, eventHandlerTasks);
        // The scoped package name wins when set; the stage path is keyed by package, project scope
        // taken from the input file name, and the normalized folder, so two containers on the same
        // folder in one package share a path.
        task.LandStagePath = landPaths.ForEachFolder(context.ScopedPackageName ?? context.PackageName, SsisFlatFileConnectionManagerReader.ExtractProjectScope(context.InputFileName), fileEnumeratorProperties.Folder);
        return task;

    }

    /// <summary>
    /// Extracts FileEnumerator properties from the container AST.
    /// Maps SSIS Recurse and FileNameRetrievalType properties to dbt-convert equivalents.
    /// </summary>
    internal static FileEnumeratorProperties ExtractFileEnumeratorProperties(DtsxControlFlowExecutable pipelineElement)
    {
        var forEachEnumerator = pipelineElement.ForEachEnumerator.FirstOrDefault();
        if (forEachEnumerator == null)
        {
            throw new System.InvalidOperationException($"ForEachEnumerator not found in container '{pipelineElement.GetName()}'");
        }

        // Defaults apply to any property the package omits: no folder, all files, no recursion,
        // fully qualified names.
        string folder = string.Empty;
        string fileSpec = "*.*";
        bool recurse = false;
        RetrieveFileNameMode retrieveFileNameMode = RetrieveFileNameMode.FullyQualified;

        var objectData = forEachEnumerator.ObjectData;

        if (objectData.ForeachElement.HasValue &&
            objectData.ForeachElement.Value is DtsxForEachFileEnumeratorProperties fileProperties)
        {
            // Each property entry carries one setting, so the else-if chain takes the first
            // present field per entry; a repeated setting is overwritten by the later entry.
            foreach (var property in fileProperties.Properties)
            {
                if (property.Folder.HasValue)
                {
                    // Normalizing here means the stage path and the task see the same form, e.g.
                    // "C:\Data\In\" becomes "C:/Data/In".
                    folder = NormalizeFolderPath(property.Folder.Value.Value.AsString());
                }
                else if (property.FileSpec.HasValue)
                {
                    fileSpec = property.FileSpec.Value.Value.AsString();
                }
                else if (property.Recurse.HasValue)
                {
                    recurse = ConvertSsisBoolean(property.Recurse.Value.Value.AsString());
                }
                else if (property.FileNameRetrievalType.HasValue)
                {
                    retrieveFileNameMode = MapRetrieveFileNameMode(property.FileNameRetrievalType.Value.Value.AsString());
                }
            }
        }
        else
        {
            throw new System.InvalidOperationException($"File enumerator properties not found in container '{pipelineElement.GetName()}'");
        }

        return new FileEnumeratorProperties(folder, fileSpec, recurse, retrieveFileNameMode);
    }

    /// <summary>
    /// Normalizes SSIS folder paths to cross-platform paths.
    /// Converts backslashes to forward slashes and trims trailing slashes.
    /// </summary>
    private static string NormalizeFolderPath(string? folderPath)
    {
        // Blank or whitespace-only folders collapse to empty so no path of only spaces reaches the
        // stage path.
        if (string.IsNullOrWhiteSpace(folderPath))
        {
            return string.Empty;
        }

        // TrimEnd removes every trailing slash, so "a\\b\\\\" gives "a/b"; a bare "\" gives an
        // empty string.
        return folderPath.Replace('\\', '/').TrimEnd('/');
    }

    /// <summary>
    /// Converts SSIS boolean representation (-1, 0) to bool.
    /// </summary>
    private static bool ConvertSsisBoolean(string ssisValue)
    {
        // Any value other than "-1", including "0", empty or "true", reads as false.
        return ssisValue == "-1";
    }

    /// <summary>
    /// Maps SSIS RetrieveFileNameMode values to dbt-convert enum.
    /// </summary>
    /// <param name="retrievalTypeValue">SSIS FileNameRetrievalType value: "0", "1", or "2"</param>
    private static RetrieveFileNameMode MapRetrieveFileNameMode(string? retrievalTypeValue)
    {
        // Unrecognized, null or "0" values fall back to fully qualified names.
        return retrievalTypeValue switch
        {
            "1" => RetrieveFileNameMode.NameAndExtension,
            "2" => RetrieveFileNameMode.NameOnly,
            _ => RetrieveFileNameMode.FullyQualified
        };
    }
}
