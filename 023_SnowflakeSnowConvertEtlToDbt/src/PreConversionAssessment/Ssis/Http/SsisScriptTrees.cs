using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>The syntax trees parsed from one task's script sources, kept so they are analyzed once.</summary>
public sealed record SsisScriptTrees(IReadOnlyList<CompilationUnitSyntax> Roots);
