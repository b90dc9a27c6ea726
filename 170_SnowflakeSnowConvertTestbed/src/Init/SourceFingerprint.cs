using System.Buffers.Binary;
using System.Security.Cryptography;
using MessagePack;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Deterministic content hash over a source project's testbed object state.
/// Independent of the order in which the values within a group arrive.
/// </summary>
internal static class SourceFingerprint
{
    private static readonly MessagePackSerializerOptions Options =
        MessagePackSerializerOptions.Standard
            .WithResolver(MessagePack.Resolvers.StandardResolverAllowPrivate.Instance);

    internal static string Compute(FingerprintContext context)
    {
        using var hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
        // Groups are not sorted, so their order in the context still affects the hash.
        foreach (var group in context.Groups)
        {
            // Serializing with the runtime type captures derived-type members that the declared
            // type would drop.
            var states = group
                .Select(o => MessagePackSerializer.Serialize(o.GetType(), o, Options));
            AppendSorted(hash, states);
        }

        return Convert.ToHexStringLower(hash.GetHashAndReset());
    }

    // Each group is reduced to sorted payload bytes, and those are folded in
    // with length prefixes.
    private static void AppendSorted(IncrementalHash hash, IEnumerable<byte[]> payloads)
    {
        Span<byte> length = stackalloc byte[4];
        // Sorting by raw bytes makes the result independent of arrival order; equal payloads both
        // count, so duplicates change the hash.
        foreach (var bytes in payloads.OrderBy(bytes => bytes, ByteArrayComparer.Instance))
        {
            // The length prefix keeps payload boundaries unambiguous, so splitting the same bytes
            // differently across values cannot produce the same hash.
            BinaryPrimitives.WriteInt32LittleEndian(length, bytes.Length);
            hash.AppendData(length);
            hash.AppendData(bytes);
        }
    }

    private sealed class ByteArrayComparer : IComparer<byte[]>
    {
        internal static readonly ByteArrayComparer Instance = new();

        /// <summary>
        /// A shorter array that is a prefix of a longer one sorts first.
        /// </summary>
        public int Compare(byte[]? x, byte[]? y) => x.AsSpan().SequenceCompareTo(y.AsSpan());
    }
}
