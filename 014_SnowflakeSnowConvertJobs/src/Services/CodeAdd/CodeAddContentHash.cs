using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>Content fingerprint of source files (157)</summary>
internal static class CodeAddContentHash
{
    /// <summary>Upper-case hex SHA-256 of a stream, read through (153)</summary>
    public static string Of(Stream stream) => Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(stream));

    /// <summary>Upper-case hex SHA-256 of a file's content</summary>
    public static string OfFile(IFileSystemService fileSystem, string path)
    {
        // The stream is disposed once hashed.
        using var stream = fileSystem.OpenRead(path);
        return Of(stream);
    }
}
