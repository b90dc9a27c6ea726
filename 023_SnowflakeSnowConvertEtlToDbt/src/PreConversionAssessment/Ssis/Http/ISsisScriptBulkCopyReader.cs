using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Reads the bulk copies a script performs.
/// </summary>
public interface ISsisScriptBulkCopyReader
{
    /// <summary>
    /// terms splits an expression into script terms. Callers supply it so term resolution stays
    /// consistent with other readers.
    /// </summary>
    IReadOnlyList<SsisScriptBulkCopy> Read(
        SsisScriptTrees trees,
        System.Func<ExpressionSyntax, IReadOnlyList<SsisScriptTerm>> terms);
}
