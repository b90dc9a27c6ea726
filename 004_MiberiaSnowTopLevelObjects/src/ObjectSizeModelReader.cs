/*
 * Parses a JSON file next to the executing assembly, keyed by source language and then object
 * type, and returns the object-type map for the language given at construction. Object-type keys
 * in the result ignore case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.TopLevelObjects;

[Export(typeof(IObjectSizeModelReader))]
public class ObjectSizeModelReader : IObjectSizeModelReader
{
    private const string Filename = "ObjectSizeResources.json";
    private readonly ILogger logger;
    private readonly string objectSizeResourcesPath;
    private readonly string SourceLanguage;

    [ImportingConstructor]
    public ObjectSizeModelReader(string sourceLanguage,
                                 ILogger logger)
    {
        this.logger = logger;

        // With a null directory, the combined path is just the filename, which resolves against
        // the current working directory.
        var executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
        objectSizeResourcesPath = Path.Combine(executablePath, Filename);

        SourceLanguage = sourceLanguage;
    }

    public Dictionary<string, IList<ObjectSizeInfo>> ReadObjectSizeResources()
    {
        using var file = File.OpenRead(objectSizeResourcesPath);
        // The file is read again on every call, and a missing file or malformed JSON throws.
        var language = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, IList<ObjectSizeInfo>>>>(file);

        // The language lookup is case-sensitive; a missing language gives an empty map.
        if (language is not null && language.TryGetValue(SourceLanguage, out var sizesByObjectType))
        {
            // If two object types differ only in case, this copy throws on the duplicate key.
            return new Dictionary<string, IList<ObjectSizeInfo>>(sizesByObjectType, StringComparer.OrdinalIgnoreCase);
        }

        return new Dictionary<string, IList<ObjectSizeInfo>>(StringComparer.OrdinalIgnoreCase);
    }
}
