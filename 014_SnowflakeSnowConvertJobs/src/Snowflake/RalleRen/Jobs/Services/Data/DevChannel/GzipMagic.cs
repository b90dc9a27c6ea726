namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// True when the first two bytes are the gzip magic, without disturbing the
/// stream's position.
/// </summary>
internal static class GzipMagic
{
    public static async Task<bool> StartsWithGzipAsync(Stream stream, CancellationToken cancellationToken)
    {
        // The stream must be seekable, since the position is read and restored.
        var start = stream.Position;
        var magic = new byte[2];
        // A stream shorter than two bytes reads fewer and is treated as not gzipped instead of
        // throwing.
        var read = await stream.ReadAtLeastAsync(magic, magic.Length, throwOnEndOfStream: false, cancellationToken);
        // Rewinding lets the caller hand the same stream, from its start, to either the tar reader
        // or the gzip decompressor.
        stream.Position = start;
        return read == magic.Length && magic[0] == 0x1f && magic[1] == 0x8b;
    }
}
