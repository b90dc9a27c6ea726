/*
 * Declares five data sync options, all nullable, including the two bool? flags, so an implementer
 * can leave any of them unset.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

public interface IDataSyncSettings
{
    string? ChecksumExpression { get; }
    string? WatermarkColumn { get; }
    bool? TrackModifications { get; }
    bool? TrackDeletions { get; }
    string? PrimaryKeyColumns { get; }
}
