/*
 * Tells the shared copy-other-files task which extensions count as processed, taking the set from
 * PySclFileNameExtensions.
 */
using Zenletia.Common.Store;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Tasks.CopyOtherFiles;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class CopyOtherFilesTask : CopyOtherFilesTaskBase
    {
        /// <summary>
        /// Creates a new extensions helper on every call and returns its immutable set.
        /// </summary>
        protected override IImmutableSet<string> GetProcessedExtensions()
        {
            var processedExtensions = new PySclFileNameExtensions().ProcessedExtensions();
            return processedExtensions;
        }
    }
}
