/*
 * Holds init-only settings for a task execution, with defaults that turn on ignored directories,
 * log-only-on-error and parallel runs.
 */
using Miberia.Common.Contracts;
using Miberia.Common.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks
{
    public class CustomExecutionParams:ICustomExecutionParams
    {
        public bool EnableDebugLogging { get; init; }
        /// <summary>
        /// Both symbol table timeouts default to 25 seconds.
        /// </summary>
        public double PySymbolTableTimeout { get; init; } = 25; //Seconds
        public double SclSymbolTableTimeout { get; init; } = 25; //Seconds
        /// <summary>
        /// Unlike the symbol table timeouts, no unit is stated for this value.
        /// </summary>
        public double SclParserTimeout { get; init; } = 2000;
        public bool DisableConversion { get; init; }
        public bool EnableIgnoredDirectories { get; init; } = true;
        public bool UseShortFileIds { get; init; }
        public bool EnableNormalizeIndentation { get; init; }
        public bool EnableLogOnlyOnError { get; init; } = true;
        public bool Parallelize { get; init; } = true;
    }
}
