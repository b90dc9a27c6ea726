/*
 * Gives the base copy-other-files task its set of processed extensions, taken from a new
 * SclFileNameExtensions instance on each call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Snowflake.SnowConvert.SparkCommon.Tasks.CopyOtherFiles;
using Snowflake.SnowConvert.SparkSnow.Common;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class CopyOtherFilesTask:CopyOtherFilesTaskBase
    {
        protected override IImmutableSet<string> GetProcessedExtensions()
        {
            return new SclFileNameExtensions().ProcessedExtensions();
        }
    }
}
