/*
 * MEF-exported Scala parser settings built from the custom execution parameters. They hold a parse
 * timeout, a real file system, an optional logger, and the same error-tagging hook as the Python
 * settings, using the Scala recovery issue text.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

namespace Snowflake.SnowConvert.SparkCommon.Contracts
{
    [Export(typeof(IScalaParserParams))]
    public class ScalaParserParams : IScalaParserParams
    {
        [ImportingConstructor]
        public ScalaParserParams(ICustomExecutionParams customExecutionParams, [Import(AllowDefault = true)] ILogger logger)
        {
            // SclParserTimeout is read as milliseconds, so 30000 gives a 30-second timeout.
            Timeout = TimeSpan.FromMilliseconds(customExecutionParams.SclParserTimeout);
            FileSystem = new FileSystem();
            Logger = logger;
            ParsingErrorCustomization = CustomizeErrorMessage;
        }

        /// <inheritdoc />
        public TimeSpan Timeout { get; }

        /// <inheritdoc />
        public IFileSystem FileSystem { get; }

        /// <inheritdoc />
        public ILogger Logger { get; }

        /// <inheritdoc />
        public Func<ImmutableArray<string>, ImmutableArray<string>> ParsingErrorCustomization { get; }

        private ImmutableArray<string> CustomizeErrorMessage(ImmutableArray<string> messages)
        {
            var recoveryMessage = SmaIssues.Scala.ParsingErrorWithRecovery;
            var builder = messages.ToBuilder();
            // Only the first message gets the prefix: ["a", "b"] becomes ["EWI: R => a", "b"] with
            // recovery text R, and empty input yields [R].
            if (messages.Length > 0)
            {
                builder[0] = $"EWI: {recoveryMessage} => {builder[0]}";
            }
            else
            {
                builder.Add(recoveryMessage);
            }

            return builder.ToImmutable();
        }
    }
}
