/*
 * Writes configuration files, and separately an Excel-source UDF file, under a given output path.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IEtlConfigurationFilesWriterService
{
    void GenerateConfigurationFiles(string outputPath);

    void GenerateExcelSourceUdfFile(string outputPath);
}
