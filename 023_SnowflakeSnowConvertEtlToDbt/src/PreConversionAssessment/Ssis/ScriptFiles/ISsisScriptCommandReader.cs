using Microsoft.CodeAnalysis;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Reads the command a script runs.
/// </summary>
public interface ISsisScriptCommandReader
{
    /// <summary>
    /// scope supplies the values known at this point in the script.
    /// </summary>
    SsisScriptCommandReadResult Read(SyntaxNode within, Http.SsisScriptSource script, SsisScriptValueScope scope);
}
