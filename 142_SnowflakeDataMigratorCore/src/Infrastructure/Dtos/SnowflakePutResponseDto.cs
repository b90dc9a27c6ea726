namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// DTO SnowflakePutResponseDto maps the response from Snowflake PUT response to a POCO.
/// </summary>
public class SnowflakePutResponseDto
{
    /// <summary>
    /// Properties are settable with no required markers, so any field left absent in the PUT
    /// response stays null or zero.
    /// </summary>
    public string SourceFileName { get; set; }

    public string DestinationFileName { get; set; }

    public long SourceFileSize { get; set; }

    public long DestinationFileSize { get; set; }

    public string SourceCompressionType { get; set; }

    public string DestinationCompressionType { get; set; }

    public string ResultStatus { get; set; }

    public string ErrorDetails { get; set; }
}
