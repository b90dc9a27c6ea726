/*
 * Value-equal record holding a code unit id, path and file type.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;

public record ResyncedCodeUnit(string CodeUnitId, string Path, string FileType);
