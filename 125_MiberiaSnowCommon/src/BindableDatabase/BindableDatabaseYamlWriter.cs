/*
 * Turns the registry's recorded database bindings into YAML text and writes it to disk. Write
 * first resolves the output folder and then calls BuildYaml; an empty folder setting or an empty
 * YAML text stops it before any file is touched. BuildYaml maps each binding's canonical name to
 * its source and snow spellings. It also adds placeholder names read from a JSON file in the input
 * folder, keeping only those that equal a registered binding under the registry's comparer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.IO.Abstractions;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Utils;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Miberia.Snow.Common.BindableDatabase;

/// <summary>
/// Writes the registered database bindings, plus the known placeholders,
/// as a YAML file.
/// </summary>
[Export(typeof(IBindableDatabaseYamlWriter))]
public class BindableDatabaseYamlWriter : IBindableDatabaseYamlWriter
{
    public const string FileName = "database-bindings.yaml";

    private readonly IBindableDatabaseRegistry registry;
    private readonly IFileSystem fileSystem;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public BindableDatabaseYamlWriter(
        IBindableDatabaseRegistry registry,
        IFileSystem fileSystem,
        IMigrationDataService migrationDataService)
    {
        this.registry = registry;
        this.fileSystem = fileSystem;
        this.migrationDataService = migrationDataService;
    }

    public void Write()
    {
        var reportsPath = ResolveReportsPath();
        if (string.IsNullOrEmpty(reportsPath))
        {
            return;
        }

        // BuildYaml returns an empty string when the registry is disabled or holds no bindings, so
        // in that case neither the folder nor the file is created.
        var yaml = BuildYaml();
        if (string.IsNullOrEmpty(yaml))
        {
            return;
        }

        var outputPath = Path.Combine(reportsPath, FileName);
        // The folder is created first because WriteAllText fails when the target directory is
        // missing.
        fileSystem.Directory.CreateDirectory(reportsPath);
        fileSystem.File.WriteAllText(outputPath, yaml);
    }

    public string BuildYaml()
    {
        if (!registry.IsEnabled)
        {
            return string.Empty;
        }

        var bindings = registry.GetBindings();
        if (bindings.Count == 0)
        {
            return string.Empty;
        }

        // Bindings arrive ordered by canonical name; placeholders are
        // ordered ignoring case, so the output is stable.
        var document = new DatabaseBindingsDocument();
        foreach (var binding in bindings)
        {
            document.Source[binding.Canonical] = binding.SourceSpelling;
            document.Snow[binding.Canonical] = binding.SnowSpelling;
        }

        // Each placeholder is mapped to the canonical name of the binding it equals under the
        // registry's comparer, or to null when none does, and OfType drops the nulls; e.g.
        // placeholders [sales, other] with only a binding sales give [sales].
        var placeholders = ReadPlaceholders()
            .Select(name => bindings.FirstOrDefault(binding =>
                registry.NameComparer.Equals(binding.Canonical, name))?.Canonical)
            .OfType<string>()
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // With no matching placeholder the property stays null, and the OmitNull setting below
        // leaves the placeholders key out of the YAML.
        if (placeholders.Count > 0)
        {
            document.Placeholders = placeholders;
        }

        // Aliases are disabled so repeated values are written in full rather than as YAML anchors
        // and references.
        var serializer = new SerializerBuilder()
            .WithIndentedSequences()
            .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
            .DisableAliases()
            .Build();

        return serializer.Serialize(document);
    }

    /// <summary>
    /// Gives an empty list when no input path is set, the placeholders file is absent, or its JSON
    /// is malformed.
    /// </summary>
    private IReadOnlyList<string> ReadPlaceholders()
    {
        if (string.IsNullOrEmpty(migrationDataService.InputPath))
        {
            return Array.Empty<string>();
        }

        var filePath = Path.Combine(migrationDataService.InputPath, DatabasePlaceholdersFile.FileName);
        if (!fileSystem.File.Exists(filePath))
        {
            return Array.Empty<string>();
        }

        try
        {
            return DatabasePlaceholdersFile.Parse(fileSystem.File.ReadAllText(filePath));
        }
        catch (System.Text.Json.JsonException)
        {
            return Array.Empty<string>();
        }
    }

    // Prefers the configured bindings path, else the reports path.
    private string ResolveReportsPath()
    {
        if (!string.IsNullOrEmpty(migrationDataService.DatabaseBindingsPath))
        {
            return migrationDataService.DatabaseBindingsPath;
        }

        // This may also be null or empty, which Write treats as nothing to write.
        return migrationDataService.ReportsPath;
    }
}
