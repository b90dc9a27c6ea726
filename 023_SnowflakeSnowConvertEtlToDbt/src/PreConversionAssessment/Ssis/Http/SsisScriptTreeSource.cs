/*
 * Parses a task's C# script files into syntax roots and caches the result per task object, so
 * later callers for the same task get the same SsisScriptTrees. The cache holds tasks weakly, so
 * an entry lasts only as long as its task.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Parses each script task's source once, so every reader shares the same analysis.
/// </summary>
[Export(typeof(ISsisScriptTreeSource))]
public sealed class SsisScriptTreeSource : ISsisScriptTreeSource
{
    private static readonly CSharpParseOptions Options =
        CSharpParseOptions.Default.WithLanguageVersion(LanguageVersion.Latest);

    private readonly ISsisScriptTaskSource files;
    private readonly ConditionalWeakTable<DtsxControlFlowExecutable, SsisScriptTrees> parsed = new();

    [ImportingConstructor]
    public SsisScriptTreeSource(ISsisScriptTaskSource files)
    {
        this.files = files;
    }

    public SsisScriptTrees Of(DtsxControlFlowExecutable task)
    {
        var sources = files.FilesOf(task);
        // The files are read again on every call, even when a cached result exists. A task with no
        // files returns null and is never cached.
        if (sources.Count == 0)
        {
            return null;
        }

        return parsed.GetValue(task, _ => new SsisScriptTrees(
        [
            .. sources.Select(source => CSharpSyntaxTree.ParseText(source, Options).GetCompilationUnitRoot()),
        ]));
    }
}
