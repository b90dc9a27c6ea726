using System.IO.Compression;
using MessagePack;
using MessagePack.Resolvers;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Encodes and decodes a <see cref="TestbedState"/> as the MessagePack + gzip + fixed-header
/// testbed state format. Knows nothing about files, workspaces, atomic replacement, locking, or
/// parse warnings — it deals only with streams.
/// </summary>
internal static class TestbedStateSerializer
{
    /// <summary>
    /// The reader rejects any other value with TBD0004, so bumping this makes every existing state
    /// file unreadable rather than misread.
    /// </summary>
    private const ushort FormatVersion = 4;
    /// <summary>
    /// Magic plus the two-byte version; the version read below starts at Magic.Length, so this must
    /// equal Magic.Length + 2.
    /// </summary>
    private const int HeaderLength = 6;

    // Standard MessagePack with private members allowed, gzip-wrapped, and hardened for
    // deserializing untrusted input.
    private static readonly MessagePackSerializerOptions Options =
        MessagePackSerializerOptions.Standard
            .WithResolver(StandardResolverAllowPrivate.Instance)
            .WithSecurity(MessagePackSecurity.UntrustedData);

    /// <summary>
    /// Writes <paramref name="state"/> to <paramref name="destination"/> as a testbed state file.
    /// </summary>
    /// <remarks>
    /// The per-state gzip deflate stream is disposed (which writes its trailer) before returning,
    /// but <paramref name="destination"/> is left open and positioned right after the last byte.
    /// </remarks>
    internal static async Task WriteAsync(
        Stream destination,
        TestbedState state,
        CancellationToken cancellationToken = default)
    {
        await destination.WriteAsync(TestbedStateFormat.Magic, cancellationToken);

        var formatVersion = new byte[2];
        // BitConverter uses the machine's byte order, and the reader decodes the same way, so
        // files only round-trip between hosts of matching endianness.
        BitConverter.TryWriteBytes(formatVersion, FormatVersion);
        await destination.WriteAsync(formatVersion, cancellationToken);

        // The header stays uncompressed so it can be checked before inflating; leaveOpen lets the
        // caller keep using the stream after the trailer is written.
        await using var gzip = new GZipStream(
            destination,
            CompressionLevel.Optimal,
            leaveOpen: true);
        await MessagePackSerializer.SerializeAsync(gzip, state, Options, cancellationToken);
    }

    /// <summary>
    /// Reports whether two states serialize to byte-identical MessagePack content.
    /// </summary>
    internal static bool HaveSameContent(TestbedState left, TestbedState right) =>
        MessagePackSerializer.Serialize(left, Options).AsSpan().SequenceEqual(
            MessagePackSerializer.Serialize(right, Options));

    /// <summary>
    /// Reads and decodes a testbed state file, returning a typed failure result when the bytes are
    /// not a valid state file (short header, wrong magic, unsupported format version, corrupt gzip,
    /// or malformed MessagePack body).
    /// </summary>
    internal static async Task<Result<TestbedState>> ReadAsync(
        Stream source,
        CancellationToken cancellationToken = default)
    {
        var header = new byte[HeaderLength];
        if (await source.ReadAtLeastAsync(header, header.Length, throwOnEndOfStream: false, cancellationToken)
            < header.Length)
        {
            return Result<TestbedState>.Failure(
                "TBD0005",
                "State file is truncated: shorter than the format header.");
        }

        // Only the magic prefix is compared; the remaining header bytes are the version checked
        // next.
        if (!header.AsSpan(0, TestbedStateFormat.Magic.Length).SequenceEqual(TestbedStateFormat.Magic))
        {
            return Result<TestbedState>.Failure(
                "TBD0003",
                "State file does not start with the expected magic bytes.");
        }

        var formatVersion = BitConverter.ToUInt16(header, TestbedStateFormat.Magic.Length);
        if (formatVersion != FormatVersion)
        {
            return Result<TestbedState>.Failure(
                "TBD0004",
                $"State file format version {formatVersion} is not supported by this build " +
                $"(expected {FormatVersion}).");
        }

        // Only format-level decode failures become TBD0005; cancellation and I/O errors still
        // propagate to the caller.
        try
        {
            await using var gzip = new GZipStream(
                source,
                CompressionMode.Decompress,
                leaveOpen: true);
            TestbedState state = await MessagePackSerializer.DeserializeAsync<TestbedState>(
                gzip,
                Options,
                cancellationToken);
            // Older files can deserialize with null collections, so every successful read is
            // normalized before callers see it.
            return Result<TestbedState>.Success(Normalize(state));
        }
        catch (Exception exception) when (exception is InvalidDataException or MessagePackSerializationException)
        {
            return Result<TestbedState>.Failure(
                "TBD0005",
                "Failed to decode testbed state body: " + exception.Message);
        }
    }

    /// <summary>
    /// Fills in defaults that older state files may lack: an empty predicate fill list, and an
    /// empty operator and operand list on individual fills.
    /// </summary>
    private static TestbedState Normalize(TestbedState state)
    {
        if (state.PredicateFills is null)
        {
            return state with { PredicateFills = [] };
        }

        // Returns the same instance when nothing is null, avoiding a copy of the list on the
        // common path.
        if (!state.PredicateFills.Any(NeedsNormalizing))
        {
            return state;
        }

        // Rebuilds the whole list, but NormalizeFill returns untouched fills unchanged, so only
        // fills with a null field are replaced.
        return state with { PredicateFills = [.. state.PredicateFills.Select(NormalizeFill)] };
    }

    private static bool NeedsNormalizing(PredicateFillState fill) =>
        fill.Operator is null || fill.OperandValues is null;

    private static PredicateFillState NormalizeFill(PredicateFillState fill)
    {
        if (!NeedsNormalizing(fill))
        {
            return fill;
        }

        return fill with
        {
            Operator = fill.Operator ?? string.Empty,
            OperandValues = fill.OperandValues ?? [],
        };
    }
}
