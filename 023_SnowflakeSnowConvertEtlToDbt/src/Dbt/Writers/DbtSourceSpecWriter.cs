using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.Writers;

/// <summary>
/// Writes sources.yml under models/ (YAML v2 syntax).
///
/// Modes:
/// - No connection groups: v2 with a single "raw" group.
/// - With connection-group entries: one source group per connection, whose
///   schema and database come from its first entry or the binding.
/// </summary>
[Export(typeof(IDbtSourceSpecWriter))]
public class DbtSourceSpecWriter : IDbtSourceSpecWriter
{
    /// <summary>
    /// Both dependencies come from MEF through the importing constructor; the class holds no other
    /// state, so calls can be repeated for different output paths.
    /// </summary>
    private readonly IFileSystemService fileSystemService;
    private readonly IYamlSerializer yamlSerializer;

    [ImportingConstructor]
    public DbtSourceSpecWriter(
        IFileSystemService fileSystemService,
        IYamlSerializer yamlSerializer)
    {
        this.fileSystemService = fileSystemService;
        this.yamlSerializer = yamlSerializer;
    }

    /// <summary>
    /// Writes sources.yml for models/ with the given source table entries
    /// (models/sources.yml). Entries with Group "raw" go into the "raw" source group;
    /// entries with any other group go into their own source group.
    /// The file is overwritten; table names already present in it are merged into the "raw" group.
    /// </summary>
    public void WriteSourceSpec(
        IEnumerable<DbtSourceEntry> sources,
        string outputPath,
        DbtBindingResolution binding = null,
        DbtOutputBindingsValidationError validationError = null)
    {
        try
        {
            var modelsFolderPath = fileSystemService.PathCombine(outputPath, "models");
            fileSystemService.CreateDirectory(modelsFolderPath);

            var sourcesFilePath = fileSystemService.PathCombine(modelsFolderPath, "sources.yml");

            var sourceList = sources.ToList();
            // Built from every entry, including connection-group ones. Names match
            // case-insensitively and the first entry with a non-empty identifier wins, so a later
            // entry with a different identifier for the same name is ignored.
            var identifierByName = BuildIdentifierMap(sourceList);

            // Sorted ordinally so the generated YAML lists connection groups in a stable order
            // from run to run.
            var connectionGroups = sourceList
                .Where(entry => !IsRawGroup(entry))
                .GroupBy(entry => entry.Group, StringComparer.Ordinal)
                .OrderBy(group => group.Key, StringComparer.Ordinal)
                .ToList();

            string yamlContent;
            if (connectionGroups.Count == 0)
            {
                // No runtime connections configured: single raw group (legacy flow).
                var tableNames = DistinctBySourceName(GetTableNames(sourceList, sourcesFilePath));
                var orderedTableNames = tableNames.Order();
                yamlContent = CreateYamlSourcesContent(orderedTableNames, binding, identifierByName);
            }
            else
            {
                var rawSourceEntries = sourceList.Where(IsRawGroup);
                var sourceGroups = new List<DbtSourceDefinition>();

                // In connection mode, only raw entries are merged with the existing file's names.
                // Names already in the file all land in the raw group, even if they came from a
                // connection group before.
                var rawTableNames = DistinctBySourceName(GetTableNames(rawSourceEntries, sourcesFilePath))
                    .Order()
                    .ToList();
                // With no raw entries and no existing names, the raw group is left out instead of
                // being written with an empty table list.
                if (rawTableNames.Count > 0)
                {
                    sourceGroups.Add(CreateRawSourceDefinition(rawTableNames, binding, identifierByName));
                }

                sourceGroups.AddRange(connectionGroups.Select(group => CreateConnectionGroupDefinition(group, binding)));

                var sourcesSpec = new DbtSourcesSpec
                {
                    Version = 2,
                    Sources = sourceGroups
                };

                yamlContent = yamlSerializer.Serialize(sourcesSpec);
            }

            // Preflight validation failures are prepended as a YAML comment header.
            if (validationError != null)
            {
                // Added after serialization so the header stays a YAML comment and never becomes
                // part of the parsed spec.
                yamlContent = validationError.ToYamlCommentHeader() + yamlContent;
            }

            fileSystemService.WriteAllText(sourcesFilePath, yamlContent);
        }
        catch (Exception e)
        {
            // Any failure, including reading or merging the existing file, surfaces as one
            // exception naming the output path, with the cause as the inner exception.
            throw new Exception("Unexpected error when writing source specification to " + outputPath, e);
        }
    }

    private static IReadOnlyDictionary<string, string> BuildIdentifierMap(IEnumerable<DbtSourceEntry> entries)
    {
        return entries
            .Where(entry => !string.IsNullOrEmpty(entry.Identifier))
            .GroupBy(entry => entry.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                g => g.Key,
                g => g.First().Identifier,
                StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a source group for a runtime connection: its schema and database come
    /// from the group's first entry, falling back to the binding or placeholders.
    /// </summary>
    private static DbtSourceDefinition CreateConnectionGroupDefinition(
        IGrouping<string, DbtSourceEntry> group,
        DbtBindingResolution binding)
    {
        var representative = group.First();
        var identifierByName = BuildIdentifierMap(group);
        // Plain ordinal Distinct, with no quote collapsing and no merge from the existing file, so
        // "T" and T both stay as separate tables here.
        var tableNames = group.Select(entry => entry.Name).Distinct().Order();
        return new DbtSourceDefinition
        {
            Name = group.Key,
            Schema = representative.Schema ?? binding?.Schema ?? "YOUR_SCHEMA",
            Database = representative.Database ?? binding?.Database ?? "YOUR_DB",
            Tables = tableNames.Select(name => CreateTableModel(name, identifierByName)).ToList()
        };
    }

    /// <summary>
    /// Writes the source specification (models/sources.yml) for an override fork:
    /// one var:-driven source group per group of varified, non-target instances whose
    /// table is among the given sources, plus a "raw" group with the remaining source tables.
    /// </summary>
    public void WriteOverrideSourceSpec(
        MappingLocationOverrideMetadata overrideMetadata,
        IEnumerable<DbtSourceEntry> sources,
        string outputPath,
        DbtBindingResolution binding = null)
    {
        try
        {
            var modelsFolderPath = fileSystemService.PathCombine(outputPath, "models");
            fileSystemService.CreateDirectory(modelsFolderPath);

            var sourcesFilePath = fileSystemService.PathCombine(
                modelsFolderPath,
                "sources.yml");

            var sourceEntries = sources.ToList();
            // Both the full name and the third part of its split form go in, so an instance's
            // table name matches whether it is stored qualified or bare. Matching ignores case.
            var liveSourceNames = sourceEntries
                .SelectMany(entry => new[]
                {
                    entry.Name,
                    BaseEtlElementTranslator.SplitLookupTableName(entry.Name).Item3,
                })
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var identifierByName = BuildIdentifierMap(sourceEntries);

            // Target instances never produce source groups and do not count as non-varified users
            // of a table.
            var instances = overrideMetadata.Instances
                .Where(i => i.Kind != InstanceLocationKind.Target)
                .ToList();
            var varifiedInstances = instances
                .Where(overrideMetadata.ShouldVarify)
                .Where(i => liveSourceNames.Contains(i.TableName))
                .ToList();

            // Each group takes its schema and database var keys from its first instance, so
            // instances in one group are expected to share those keys.
            var groups = varifiedInstances
                .GroupBy(i => i.GroupName, StringComparer.Ordinal)
                .Select(CreateOverrideSourceDefinition)
                .ToList();

            // Source tables not taken over by a var:-driven group stay in the raw group.
            var rawGroupTables = BuildRawTableNames(sourceEntries, overrideMetadata, instances, varifiedInstances);
            if (rawGroupTables.Count > 0)
            {
                groups.Add(CreateRawSourceDefinition(rawGroupTables, binding, identifierByName));
            }

            var sourcesSpec = new DbtSourcesSpec
            {
                Version = 2,
                Sources = groups
            };

            var yamlContent = yamlSerializer.Serialize(sourcesSpec);
            fileSystemService.WriteAllText(sourcesFilePath, yamlContent);
        }
        catch (Exception e)
        {
            throw new Exception("Unexpected error when writing override source specification to " + outputPath, e);
        }
    }

    /// <summary>
    /// Gets the ordered, distinct source names for the raw group of an override fork,
    /// leaving out the tables of varified instances unless such a table is also used by
    /// a non-varified instance, or is a raw-group entry not varified as a source.
    /// </summary>
    private static List<string> BuildRawTableNames(
        IReadOnlyList<DbtSourceEntry> sourceEntries,
        MappingLocationOverrideMetadata overrideMetadata,
        IReadOnlyList<InstanceLocationOverride> nonTargetInstances,
        IReadOnlyList<InstanceLocationOverride> varifiedInstances)
    {
        // Any non-target instance that is not varified keeps its table in raw, even if another
        // instance varifies the same table.
        var nonVarifiedInstanceTables = nonTargetInstances
            .Where(i => !overrideMetadata.ShouldVarify(i))
            .Select(i => i.TableName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var sourceVarifiedTables = varifiedInstances
            .Where(i => i.Kind == InstanceLocationKind.Source)
            .Select(i => i.TableName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var rawGroupEntryTables = sourceEntries
            .Where(IsRawGroup)
            .Select(entry => entry.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Example: table A is varified and is also a raw-group entry. A stays in raw if it was
        // varified only as a non-Source kind, and is dropped if it was varified as a Source.
        bool IsKeptInRaw(string name) =>
            nonVarifiedInstanceTables.Contains(name)
            || (rawGroupEntryTables.Contains(name) && !sourceVarifiedTables.Contains(name));

        var droppedFromRaw = varifiedInstances
            .Select(i => i.TableName)
            .Where(name => !IsKeptInRaw(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Names come only from the entries, in their original spelling. The drop check ignores
        // case, but Distinct does not.
        return sourceEntries
            .Select(e => e.Name)
            .Where(name => !droppedFromRaw.Contains(name))
            .Distinct()
            .Order()
            .ToList();
    }

    private static bool IsRawGroup(DbtSourceEntry entry)
    {
        // Exact, case-sensitive match: a group named "Raw" is treated as its own connection group.
        return string.Equals(entry.Group, "raw", StringComparison.Ordinal);
    }

    /// <summary>
    /// Collapses source table names that differ only by delimiting quotes, keeping
    /// the delimited form when one exists so the quoted catalog name stays reachable,
    /// and the first name otherwise.
    /// </summary>
    private static IEnumerable<string> DistinctBySourceName(IEnumerable<string> names)
    {
        // Grouped by the name with quotes stripped and compared ordinally, so "MyTable" and
        // MyTable collapse into one while MyTable and mytable stay distinct.
        return names
            .GroupBy(name => EtlIdentifierQuoting.StripQuotes(name), StringComparer.Ordinal)
            .Select(group => group.FirstOrDefault(IsDelimited) ?? group.First());
    }

    private static bool IsDelimited(string name)
    {
        // A name must be at least two characters long, so a lone quote character is not treated as
        // delimited.
        return name.Length >= 2 && name[0] == '"' && name[^1] == '"';
    }

    private static DbtSourceDefinition CreateOverrideSourceDefinition(IGrouping<string, InstanceLocationOverride> group)
    {
        var representative = group.First();
        return new DbtSourceDefinition
        {
            Name = representative.GroupName,
            Schema = "{{ var('" + representative.SchemaVarKey + "') }}",
            Database = "{{ var('" + representative.DbVarKey + "') }}",
            Tables = group.Select(CreateOverrideTableDefinition).ToList()
        };
    }

    private static DbtSourceTableDefinition CreateOverrideTableDefinition(InstanceLocationOverride instance)
    {
        var table = new DbtSourceTableDefinition
        {
            Name = instance.TableName,
            Identifier = "{{ var('" + instance.TableVarKey + "') }}"
        };
        // Quoting may strip quotes from Name. The var-driven Identifier still decides the physical
        // table.
        ApplyIdentifierQuoting(table, instance.TableName);
        return table;
    }

    /// <summary>
    /// Gets the possible, existing source models to include
    /// </summary>
    /// <param name="sources">Source table entries extracted through the models</param>
    /// <param name="sourcesFilePath">The path to the DBT Source specification file</param>
    /// <returns>A list of the unique names of source models</returns>
    private IEnumerable<string> GetTableNames(IEnumerable<DbtSourceEntry> sources, string sourcesFilePath)
    {
        // Get names from current sources
        var currentSourceNames = sources.Select(entry => entry.Name);

        // Only if file exists
        if (fileSystemService.FileExists(sourcesFilePath))
        {
            // Get existing by deserializing yml file
            var yamlContent = fileSystemService.ReadAllText(sourcesFilePath);
            var allSourceNames = ExtractExistingTableNames(yamlContent);

            // Merge names without duplicates
            currentSourceNames = allSourceNames.Union(currentSourceNames);
        }

        return currentSourceNames;
    }

    /// <summary>
    /// Extracts table names from the existing sources.yml content
    /// </summary>
    private List<string> ExtractExistingTableNames(string yamlContent)
    {
        try
        {
            var sourceFileModel = yamlSerializer.Deserialize<DbtSourcesSpec>(yamlContent);

            var tableNames = new List<string>();
            // A file with no sources section, including one that deserializes to empty, adds no
            // names.
            if (sourceFileModel.Sources == null)
            {
                return tableNames;
            }

            foreach (var source in sourceFileModel.Sources)
            {
                if (source.Tables != null)
                {
                    foreach (var table in source.Tables)
                    {
                        if (!string.IsNullOrEmpty(table.Name))
                        {
                            tableNames.Add(table.Name);
                        }
                    }
                }
            }

            return tableNames;
        }
        catch (Exception)
        {
            // An unreadable or malformed existing file counts as having no names and is then
            // overwritten.
            return [];
        }
    }

    /// <summary>
    /// Creates the YAML content for sources.yml file following DBT documentation standards
    /// </summary>
    private string CreateYamlSourcesContent(
        IEnumerable<string> sourceTableNames,
        DbtBindingResolution binding,
        IReadOnlyDictionary<string, string> identifierByName)
    {
        var sourcesContent = new DbtSourcesSpec
        {
            Version = 2,
            Sources =
            [
                CreateRawSourceDefinition(sourceTableNames, binding, identifierByName)
            ]
        };

        return yamlSerializer.Serialize(sourcesContent);
    }

    /// <summary>
    /// Builds the legacy "raw" source definition holding all source entries
    /// that are not part of any connection group
    /// </summary>
    private static DbtSourceDefinition CreateRawSourceDefinition(
        IEnumerable<string> tableNames,
        DbtBindingResolution binding,
        IReadOnlyDictionary<string, string> identifierByName)
    {
        return new DbtSourceDefinition
        {
            Name = "raw",
            Schema = binding?.Schema ?? "YOUR_SCHEMA",
            Database = binding?.Database ?? "YOUR_DB",
            Tables = tableNames.Select(name => CreateTableModel(name, identifierByName)).ToList()
        };
    }

    /// <summary>
    /// Builds the source table model (name, optional original identifier and quoting)
    /// shared by the raw group and the connection-group entries
    /// </summary>
    private static DbtSourceTableDefinition CreateTableModel(
        string name,
        IReadOnlyDictionary<string, string> identifierByName)
    {
        var table = new DbtSourceTableDefinition
        {
            Name = name
        };

        // Looked up with the name as given, before any quote stripping, so a delimited name only
        // finds an identifier recorded under its quoted spelling.
        if (identifierByName.TryGetValue(name, out var identifier))
        {
            table.Identifier = identifier;
        }

        ApplyIdentifierQuoting(table, name);
        return table;
    }

    /// <summary>
    /// Applies identifier quoting to a source table definition.
    ///
    /// A delimited name (for example "MyTable") has its quotes stripped and
    /// identifier quoting pinned, which keeps its case intact. Any other name
    /// that is not a plain unquoted identifier gets identifier quoting as well.
    /// </summary>
    private static void ApplyIdentifierQuoting(DbtSourceTableDefinition table, string name)
    {
        if (IsDelimited(name))
        {
            table.Name = EtlIdentifierQuoting.StripQuotes(name);
            table.Quoting = new DbtYamlQuoting { Identifier = true };
            return;
        }

        // Example: "order-lines" or "2024_sales" gets identifier quoting; "Orders_$1" does not.
        if (!IsUnquotedIdentifier(name))
        {
            table.Quoting = new DbtYamlQuoting { Identifier = true };
        }
    }

    private static bool IsUnquotedIdentifier(string identifier)
    {
        if (string.IsNullOrEmpty(identifier))
        {
            return false;
        }

        // The first character must be a letter or an underscore. char.IsLetter also accepts
        // non-ASCII letters.
        if (!char.IsLetter(identifier[0]) && identifier[0] != '_')
        {
            return false;
        }

        for (var i = 1; i < identifier.Length; i++)
        {
            // '$' is allowed only after the first character.
            if (!char.IsLetterOrDigit(identifier[i]) && identifier[i] != '_' && identifier[i] != '$')
            {
                return false;
            }
        }

        return true;
    }
}
