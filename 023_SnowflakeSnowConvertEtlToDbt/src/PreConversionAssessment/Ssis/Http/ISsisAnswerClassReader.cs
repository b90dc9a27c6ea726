using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Reads the class a payload copy is deserialized into.
/// </summary>
public interface ISsisAnswerClassReader
{
    /// <summary>
    /// copy identifies the payload copy whose target class is read.
    /// </summary>
    SsisAnswerClass Read(SsisScriptTrees trees, string copy);
}
