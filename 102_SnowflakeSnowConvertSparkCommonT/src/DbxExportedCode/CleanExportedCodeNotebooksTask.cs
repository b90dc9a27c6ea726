/*
 * Deletes the timestamped working folders under the input and output paths, and reports success
 * even when a folder cannot be removed.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode
{
    public class CleanExportedCodeNotebooksTask : DbxExportedCodeTaskBase
    {
        public CleanExportedCodeNotebooksTask()
            : base("Clean exported code notebook files")
        { }

        public override bool ExecuteTask()
        {
            CleanFolders();
            return true;
        }
    }
}
