using System;
using System.Security.Cryptography;
using System.Text;

namespace Snowflake.SnowConvert.Testing.Coverage.Models
{
    /// <summary>
    /// Generates deterministic UUID v5 identifiers for source-coverable nodes.
    /// List positions would be run-order dependent; these ids are a function of
    /// the procedure and the node's own anchor, so re-running conversion
    /// reproduces them exactly.
    /// </summary>
    internal static class NodeIdGenerator
    {
        private static readonly Guid Namespace = Guid.Parse("a3f1b2c4-d5e6-4f78-9a0b-1c2d3e4f5a6b");

        /// <summary>
        /// The same procedure, anchor offset and node type always produce the same id. Two nodes
        /// sharing all three values would collide.
        /// </summary>
        public static string GenerateId(string procedureId, int anchorStartOffset, string nodeType)
        {
            var name = $"{procedureId}:{anchorStartOffset}:{nodeType}";
            return GenerateUuidV5(Namespace, name).ToString();
        }

        /// <summary>
        /// Generates a deterministic UUID v5 from a namespace and name,
        /// matching the RFC 4122 algorithm.
        /// </summary>
        private static Guid GenerateUuidV5(Guid namespaceId, string name)
        {
            // RFC 4122 hashes the namespace in big-endian order. Guid.ToByteArray stores the first
            // three fields little-endian, so they are reversed before hashing.
            var namespaceBytes = namespaceId.ToByteArray();
            // .NET Guid uses a mixed-endian format, so swap to network byte order
            SwapGuidByteOrder(namespaceBytes);

            var nameBytes = Encoding.UTF8.GetBytes(name);
            var data = new byte[namespaceBytes.Length + nameBytes.Length];
            Buffer.BlockCopy(namespaceBytes, 0, data, 0, namespaceBytes.Length);
            Buffer.BlockCopy(nameBytes, 0, data, namespaceBytes.Length, nameBytes.Length);

            var hash = SHA1.HashData(data);

            var result = new byte[16];
            // Only the first 16 of SHA-1's 20 bytes are kept.
            Array.Copy(hash, 0, result, 0, 16);

            // Set version to 5 (bits 12-15 of time_hi_and_version)
            result[6] = (byte)((result[6] & 0x0F) | 0x50);
            // Set variant to RFC 4122 (bits 6-7 of clock_seq_hi_and_reserved)
            result[8] = (byte)((result[8] & 0x3F) | 0x80);

            // Converts back to Guid's layout, so ToString prints the standard big-endian UUID
            // text.
            SwapGuidByteOrder(result);
            return new Guid(result);
        }

        /// <summary>
        /// Reverses bytes 0-3, 4-5 and 6-7; this transform is its own inverse.
        /// </summary>
        private static void SwapGuidByteOrder(byte[] guid)
        {
            (guid[0], guid[3]) = (guid[3], guid[0]);
            (guid[1], guid[2]) = (guid[2], guid[1]);
            (guid[4], guid[5]) = (guid[5], guid[4]);
            (guid[6], guid[7]) = (guid[7], guid[6]);
        }
    }
}
