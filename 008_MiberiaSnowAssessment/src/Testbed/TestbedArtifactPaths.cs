using System.IO;
using System.Text;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// Paths the testbed extractor writes to: everything under
    /// <c>&lt;projectRoot&gt;/&lt;artifactsPath&gt;/</c>, with the source tree's
    /// directory structure mirrored. An object at
    /// <c>defaultdb/SCHEMA/functions/PUBLIC.FN.sql</c> gets a shared artifact at
    /// <c>&lt;artifacts&gt;/defaultdb/SCHEMA/functions/PUBLIC.FN/testbed/PUBLIC.FN.testbed.json</c>.
    /// Per-object artifacts sit beside it, named after the object id.
    /// </summary>
    internal static class TestbedArtifactPaths
    {
        private const string ArtifactFileSuffix = ".testbed.json";

        /// <summary>
        /// Returns the shared artifact path rooted at <paramref name="projectRoot"/>,
        /// or <c>null</c> when the source has no relative path (e.g. an object
        /// reconstructed from the mining cache without an on-disk file).
        /// </summary>
        public static string GetArtifactFilePath(string projectRoot, string artifactsPath, string sourceRelativePath)
        {
            // Null or empty relative paths yield null, and callers must handle it before asking
            // for per-object paths.
            if (string.IsNullOrEmpty(sourceRelativePath))
            {
                return null;
            }

            // Both roots are made absolute first so a relative artifacts path resolves the same
            // way; an artifacts path outside the project gives a relative path with parent
            // segments.
            var artifactsRelativePath = Path.GetRelativePath(
                Path.GetFullPath(projectRoot),
                Path.GetFullPath(artifactsPath));

            // A bare file name has an empty directory, so the artifact sits directly under the
            // artifacts root.
            var sourceDirectory = Path.GetDirectoryName(sourceRelativePath) ?? string.Empty;
            var fileName = Path.GetFileNameWithoutExtension(sourceRelativePath);

            // The file name without extension is used twice, as the folder and as the artifact
            // name; PUBLIC.FN.sql gives PUBLIC.FN/testbed/PUBLIC.FN.testbed.json.
            return Path.Combine(projectRoot, artifactsRelativePath, sourceDirectory, fileName, "testbed", fileName + ArtifactFileSuffix);
        }

        /// <summary>
        /// Returns the per-object artifact path: the object id, made safe as a file
        /// name, with the artifact suffix, in the shared artifact's directory.
        /// </summary>
        /// <remarks>
        /// Every character other than an ASCII letter, digit, <c>-</c>, <c>.</c> or
        /// <c>_</c> is replaced with an underscore on every platform, so the on-disk
        /// name never depends on the OS.
        /// </remarks>
        public static string GetObjectArtifactFilePath(string sharedArtifactFilePath, string objectId)
        {
            return Path.Combine(
                Path.GetDirectoryName(sharedArtifactFilePath) ?? string.Empty,
                ToFileNameSegment(objectId) + ArtifactFileSuffix);
        }

        private static string ToFileNameSegment(string objectId)
        {
            var builder = new StringBuilder(objectId.Length);
            foreach (var character in objectId)
            {
                // char.IsAsciiLetterOrDigit rejects non-ASCII letters, so "dbo.Ä b" becomes
                // "dbo.__b"; distinct ids can map to one name.
                builder.Append(char.IsAsciiLetterOrDigit(character) || character == '-' || character == '.' || character == '_'
                    ? character
                    : '_');
            }

            return builder.ToString();
        }
    }
}
