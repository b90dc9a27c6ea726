/*
 * Task whose result is the success flag returned by the base class's exported-notebook conversion.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode
{
    public class ProcessExportedSourceCodeTask : DbxExportedCodeTaskBase
    {
        public ProcessExportedSourceCodeTask() : base("Process exported notebook source code")
        {
        }

        public override bool ExecuteTask()
        {
            return ProcessExportedNotebooks();
        }
    }
}
