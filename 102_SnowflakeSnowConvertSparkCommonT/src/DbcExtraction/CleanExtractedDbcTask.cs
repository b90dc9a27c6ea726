/*
 * Runs the extracted-dbc cleanup from the base class and always reports success, so a cleanup
 * problem never fails the task.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction
{
    public class CleanExtractedDbcTask : DbcExtractionTaskBase
    {
        public CleanExtractedDbcTask() : base("Cleaning of dbc files extracted")
        {
        }

        public override bool ExecuteTask()
        {
            CleanExtractedDbc();
            return true;
        }
    }
}
