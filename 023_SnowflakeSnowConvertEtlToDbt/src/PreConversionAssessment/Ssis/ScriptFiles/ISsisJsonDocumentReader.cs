using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Reads a JSON document the script works with.
/// </summary>
public interface ISsisJsonDocumentReader
{
    /// <summary>
    /// Only nodes inside within and outside excluded are read.
    /// </summary>
    SsisJsonDocument Read(
        Http.SsisScriptTrees trees,
        IReadOnlyList<SyntaxNode> within,
        IReadOnlyList<SyntaxNode> excluded);
}
