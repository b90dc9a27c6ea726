/*
 * Memberless script validate entry, so only its type sets it apart.
 */
namespace Snowflake.SnowConvert.Testing.Seed.Models;

internal sealed class TotalRowCountValidator : IScriptValidateEntry
{
}
