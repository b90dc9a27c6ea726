using System;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Python.Parser;

/// <summary>
/// Parameters that adjust how the parser reports errors.
/// </summary>
public interface IPythonParserParams
{
    /// <summary>
    /// Function to customize the encountered errors while parsing.
    /// </summary>
    Func<ImmutableArray<string>, ImmutableArray<string>> ParsingErrorCustomization { get; }
}
