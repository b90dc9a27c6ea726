/*
 * Pairs a local source file path with the destination path it will be stored under when uploaded.
 */
namespace Snowflake.SnowConvert.SparkCommon.WebAPIUtils
{
    public class UploadFile
    {
        public UploadFile(string filePath, string storagePath)
        {
            FilePath = filePath;
            StoragePath = storagePath;
        }

        public UploadFile()
        {
        }

        public string FilePath { get; set; }

        public string StoragePath { get; set; }
    }
}
