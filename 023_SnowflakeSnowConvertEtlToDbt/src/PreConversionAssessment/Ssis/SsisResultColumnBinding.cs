using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// A result column bound to a variable, with the variable scopes the binding sees.
/// </summary>
public sealed record SsisResultColumnBinding(
    string Column,
    string Variable,
    IReadOnlyList<IEnumerable<DtsxVariable>> Scopes);
