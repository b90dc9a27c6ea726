/*
 * Chooses whether defaults are written to shared or local project scope.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

public enum DefaultsScope
{
    Shared,
    Local
}
