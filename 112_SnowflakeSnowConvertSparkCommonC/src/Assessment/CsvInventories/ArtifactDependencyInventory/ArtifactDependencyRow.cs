/*
 * Wraps an ArtifactDependency with the execution and file identifiers, which take CSV columns 0
 * and 1 so the wrapped dependency's columns 2 onward follow them.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory
{
    public class ArtifactDependencyRow
    {
        public ArtifactDependencyRow(string executionId, string fileId, ArtifactDependency dependency)
        {
            ExecutionId = executionId;
            FileId = fileId;
            Dependency = dependency;
        }

        [Index(0)]
        public string ExecutionId { get; set; }

        [Index(1)]
        public string FileId { get; set; }

        public ArtifactDependency Dependency { get; set; }
    }
}
