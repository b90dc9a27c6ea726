/*
 * Collects a task's C# script text: it goes through each script project the task carries, keeps
 * items whose names end in ".cs" in any letter case, and returns their text in project order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Yields the C# files a script task's project items carry as their contents, read from the parsed
/// package.
/// </summary>
[Export(typeof(ISsisScriptTaskSource))]
public sealed class SsisScriptTaskSource : ISsisScriptTaskSource
{
    private const string CSharpExtension = ".cs";

    public IReadOnlyList<string> FilesOf(DtsxControlFlowExecutable task)
    {
        // Items with no name are skipped, and text that reads as null or is blank is dropped, so a
        // task without usable scripts yields an empty list.
        return
        [
            .. task.ObjectData
                .OfType<DtsxScriptProject>()
                .SelectMany(project => project.ProjectItems)
                .Where(item => item.Name.Value?.Value.AsString()
                                      ?.EndsWith(CSharpExtension, System.StringComparison.OrdinalIgnoreCase) == true)
                .Select(item => item.TextContents.Value.AsString())
                .OfType<string>()
                .Where(text => !string.IsNullOrWhiteSpace(text)),
        ];
    }
}
