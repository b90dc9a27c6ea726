/*
 * Bundles what one Scala parser run needs: a time limit, a file-system abstraction, a logger and a
 * function that rewrites the parsing error messages.
 */
using System;
using System.Collections.Immutable;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Scala.Parser;

public interface IScalaParserParams
{
    public TimeSpan Timeout { get; }
    
    public IFileSystem FileSystem { get; }
    
    public ILogger Logger { get; }
    
    public Func<ImmutableArray<string>, ImmutableArray<string>> ParsingErrorCustomization { get; }
}
