namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// Loads the staged files of one table into its Snowflake target table.
/// </summary>
public interface ICopyIntoService
{
    Task<CopyIntoSummary> ExecuteCopyIntoAsync(CopyIntoSettings settings);
}
