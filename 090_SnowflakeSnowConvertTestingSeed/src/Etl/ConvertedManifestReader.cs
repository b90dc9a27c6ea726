/*
 * Finds a named JSON manifest in a code unit's converted output folder and parses it into a
 * ConvertedManifest. Every absent or unreadable case becomes the empty manifest.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>Loads a converter-authored JSON manifest from a unit's converted output folder, logging unreadable files.</summary>
internal sealed class ConvertedManifestReader
{
    private readonly IFileSystem fileSystem;

    private readonly IScaiLogger logger;

    public ConvertedManifestReader(IFileSystem fileSystem, IScaiLogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    internal ConvertedManifest Load(CodeUnit etlUnit, string? projectRoot, string fileName, string contextKey, Func<string, string> unreadable)
    {
        var converted = etlUnit.Files?.Converted?.Path;
        if (string.IsNullOrWhiteSpace(converted))
        {
            // A unit with no converted path has nothing to read. A missing file below is treated
            // the same way, without logging.
            return ConvertedManifest.Empty;
        }
        var manifest = Path.Combine(EtlTestSeedEmitter.ToAbsoluteProjectPath(converted, projectRoot), fileName);
        if (!fileSystem.File.Exists(manifest))
        {
            return ConvertedManifest.Empty;
        }
        try
        {
            return ConvertedManifest.Parse(fileSystem.File.ReadAllText(manifest));
        }
        catch (Exception exception) when (exception is JsonException or IOException or UnauthorizedAccessException)
        {
            // Only read or parse failures are logged. The manifest path is added to the unit's log
            // context under the caller's key, and the caller's unreadable callback builds the
            // message from that path.
            var context = EtlSeedUnitContext.LogContextFor(etlUnit);
            context[contextKey] = manifest;
            logger.Error(unreadable(manifest), exception, context);
            return ConvertedManifest.Empty;
        }
    }
}
