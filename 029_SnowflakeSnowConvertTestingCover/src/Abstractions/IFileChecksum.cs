/*
 * Computes a checksum string for a file given its absolute path.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface IFileChecksum
{
    string TryCompute(string absolutePath);
}
