using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Finds the row class a payload copy is deserialized into.
/// </summary>
public interface ISsisDeserializedRowsTrace
{
    /// <summary>
    /// Null when no row class can be traced for the copy.
    /// </summary>
    TypeSyntax? RowClass(SsisScriptTrees trees, string copy);
}
