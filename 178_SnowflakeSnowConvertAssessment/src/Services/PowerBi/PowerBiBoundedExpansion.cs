/*
 * Copies a stream in 80 KiB chunks while counting bytes against the per-member and total ceilings,
 * and throws InvalidDataException once either is exceeded.
 */
namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

using System.IO;

/// <summary>
/// Resource ceilings applied while expanding an archive. The per-member and total byte limits
/// are enforced while each member is being written.
/// </summary>
internal sealed record PowerBiExtractionLimits(int MaxMemberCount, long MaxMemberBytes, long MaxTotalBytes)
{
    /// <summary>
    /// Defaults are 2,048 members, 128 MiB per member and 512 MiB in total.
    /// </summary>
    internal static PowerBiExtractionLimits Default { get; } = new(2_048, 128L * 1024 * 1024, 512L * 1024 * 1024);
}

internal static class PowerBiBoundedCopy
{
    /// <summary>
    /// The total is passed by ref, so successive calls add to one archive-wide count.
    /// </summary>
    internal static void Copy(Stream source, Stream destination, PowerBiExtractionLimits limits, ref long actualTotalBytes)
    {
        var buffer = new byte[80 * 1024];
        long actualMemberBytes = 0;
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            actualMemberBytes += read;
            actualTotalBytes += read;
            // The checks run before the write, so the chunk that crosses a limit is never written,
            // though earlier chunks already are. Both counters already include that chunk when the
            // exception is thrown.
            if (actualMemberBytes > limits.MaxMemberBytes)
            {
                throw new InvalidDataException($"Archive member expanded to {actualMemberBytes} bytes; the per-member limit is {limits.MaxMemberBytes}.");
            }
            if (actualTotalBytes > limits.MaxTotalBytes)
            {
                throw new InvalidDataException($"Archive expanded to {actualTotalBytes} bytes; the total limit is {limits.MaxTotalBytes}.");
            }
            destination.Write(buffer, 0, read);
        }
    }
}
