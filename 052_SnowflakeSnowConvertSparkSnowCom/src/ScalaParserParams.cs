using System.ComponentModel.Composition;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkSnow.Common;

/// <summary>
///     Scala params used to configure the parser
/// </summary>
[Export(typeof(IScalaParserParams))]
public class ScalaParserParams : IScalaParserParams
{
    /// <summary>
    ///     Imports the required params
    /// </summary>
    /// <param name="customExecutionParams">The custom tasks params</param>
    /// <param name="logger">Logger instance</param>
    [ImportingConstructor]
    public ScalaParserParams(ICustomExecutionParams customExecutionParams, ILogger logger)
    {
        // The setting is read as milliseconds; for example 60000 gives a one minute parser
        // timeout.
        Timeout = TimeSpan.FromMilliseconds(customExecutionParams.SclParserTimeout);
        // A real file system is always created here rather than imported, so the parser reads the
        // actual disk.
        FileSystem = new FileSystem();
        Logger = logger;
    }

    /// <summary>
    ///     The timeout used for the parser
    /// </summary>
    public TimeSpan Timeout { get; }

    /// <summary>
    ///     The file system used for the parser
    /// </summary>
    public IFileSystem FileSystem { get; }

    /// <summary>
    ///     The logger used for  the parser
    /// </summary>
    public ILogger Logger { get; }

    public Func<System.Collections.Immutable.ImmutableArray<string>, System.Collections.Immutable.ImmutableArray<string>> ParsingErrorCustomization { get; }
}
