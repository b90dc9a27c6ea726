namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Jobs.Services.FileManagement;

/// <summary>
/// How the Waves JSON documents are serialized.
/// </summary>
/// <remarks>
/// Every method here uses <see cref="WavesJsonOptions"/>, so serializing, reading and writing
/// share the same options.
/// </remarks>
public static class WavesJson
{
    /// <summary>Serializes <paramref name="value"/> with the Waves options.</summary>
    public static string Serialize<T>(T value) =>
        System.Text.Json.JsonSerializer.Serialize(value, WavesJsonOptions.Instance);

    /// <summary>
    /// Serializes <paramref name="value"/> into a standalone <see cref="JsonElement"/> with the Waves
    /// options.
    /// </summary>
    public static JsonElement ToElement<T>(T value) =>
        System.Text.Json.JsonSerializer.SerializeToElement(value, WavesJsonOptions.Instance);

    /// <summary>
    /// Reads a Waves document from <paramref name="path"/> through <paramref name="fileSystem"/> and
    /// deserializes it with the Waves options.
    /// </summary>
    public static T Read<T>(IFileSystemService fileSystem, string path)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);

        using var stream = fileSystem.OpenRead(path);
        // The null-forgiving operator only silences the compiler: a document whose content is the
        // JSON literal null yields null here for reference types, and malformed or empty content
        // throws JsonException.
        return System.Text.Json.JsonSerializer.Deserialize<T>(stream, WavesJsonOptions.Instance)!;
    }

    /// <summary>
    /// Serializes <paramref name="value"/> with the Waves options and writes it to
    /// <paramref name="path"/> through <paramref name="fileSystem"/>; the containing directory is
    /// created when it does not already exist.
    /// </summary>
    public static void Write<T>(IFileSystemService fileSystem, string path, T value)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);

        var directory = Path.GetDirectoryName(path);
        // A bare file name or a root path gives a null or empty directory, so nothing is created
        // and the write targets the path as given.
        if (!string.IsNullOrEmpty(directory) && !fileSystem.DirectoryExists(directory))
        {
            fileSystem.CreateDirectory(directory);
        }

        // Serialize is used rather than calling the serializer directly, so written files always
        // match the shared Waves options that Read expects.
        fileSystem.WriteAllText(path, Serialize(value));
    }
}
