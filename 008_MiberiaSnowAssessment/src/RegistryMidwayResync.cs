/*
 * Re-syncs an existing code unit registry in the midway workflow: it applies a YAML midway mapping
 * file to the registry, then reloads cached units, creates entries for new objects, and recomputes
 * signatures and dependencies. Execute fixes the order of these steps. RetieConvertedPaths parses
 * the mapping, batches converted-path and target updates for retie entries, creates units for
 * adopt entries, then prunes resolved entries from the mapping file and appends them to
 * complete-mappings.yml in the same directory. Parsed objects from objectsCalculator.Items are
 * matched to mapping entries by normalized full path. Resync counters are written to the execution
 * result before each normal return.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.MidwayMapping;
using Miberia.Snow.Assessment.Mapping;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Signatures;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.ComponentModel.Composition;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Miberia.Snow.Assessment
{
  /// <summary>
  /// Registry strategy that runs in EngineWorkFlow.Midway when an existing registry
  /// is detected. Re-syncs registry entries with current object calculations.
  /// </summary>
  [Export(typeof(IRegistryStrategy))]
  public class RegistryMidwayResync : IRegistryStrategy
  {
    /// <summary>
    /// All collaborators come from MEF through the importing constructor and are held unchanged for
    /// the strategy's lifetime.
    /// </summary>
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectsCalculator objectsCalculator;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISignatureBuilder signatureBuilder;
    private readonly ISnowExecutionResult executionResult;

    [ImportingConstructor]
    public RegistryMidwayResync(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectsCalculator objectsCalculator,
        IObjectReferenceCalculator referenceCalculator,
        ISymbolTableProvider symbolTableProvider,
        ICodeUnitBuilderResolver builderResolver,
        ISignatureBuilder signatureBuilder,
        ISnowExecutionResult executionResult)
    {
      this.logger = logger;
      this.migrationDataService = migrationDataService;
      this.objectsCalculator = objectsCalculator;
      this.referenceCalculator = referenceCalculator;
      this.symbolTableProvider = symbolTableProvider;
      this.builderResolver = builderResolver;
      this.signatureBuilder = signatureBuilder;
      this.executionResult = executionResult;
    }

    public int Order =>
      0;

    /// <summary>
    /// Only the workflow value is checked here. Whether a registry exists is checked later by
    /// TryOpen in Execute, which logs and returns when none is found.
    /// </summary>
    public bool IsApplicable() =>
      migrationDataService.EngineWorkFlow == EngineWorkFlow.MidwayResync;

    public void Execute()
    {
      // The using declaration disposes ops when Execute returns, whether through the early return,
      // normal completion or the catch block.
      using var ops = new RegistryResyncOperations(logger, builderResolver);

      // On this path RetieConvertedPaths never runs, so no MidwayResync counters are recorded at
      // all.
      if (!ops.TryOpen(migrationDataService.ProjectPath))
      {
        logger.LogError("[CUR] No existing registry found at {Path}. Skipping midway re-sync.",
          migrationDataService.ProjectPath);
        return;
      }

      logger.LogInformation("[CUR] Midway re-sync: Registry found. Processing all code units.");

      try
      {
        // Retie runs first, so the converted paths, targets and adopted units it writes are
        // already in the registry when the cache is loaded below. It opens its own Registry handle
        // and disposes it before returning.
        RetieConvertedPaths();
        // The cast requires the symbol table's resolver to implement IAnsiSymbolResolver. If it
        // does not, the cast throws InvalidCastException, which the catch below logs.
        IAnsiSymbolResolver symbolTableResolver = (IAnsiSymbolResolver)symbolTableProvider.GetSymbolTable(
          migrationDataService.SourceLanguage).CreateSymbolResolver();
        // The cache is loaded before new-object files are created, and the signature and
        // dependency passes share the same ops instance after it.
        ops.LoadExistingUnitsCache();
        ops.CreateRegistryFilesForNewObjects(
          objectsCalculator, symbolTableResolver, migrationDataService.ProjectPath, migrationDataService.InputPath);
        var sigOps = new RegistryResyncSignatures(logger, ops, signatureBuilder);
        sigOps.Execute(objectsCalculator, symbolTableResolver);
        var depOps = new RegistryResyncDependencies(logger, ops, symbolTableResolver.KeyFactory);
        depOps.Execute(objectsCalculator, referenceCalculator);
      }
      catch (Exception exception)
      {
        // Any exception is logged and swallowed, so the workflow continues. The steps after the
        // failing one are skipped for this run.
        logger.LogError(exception, "[CUR] Error during midway re-sync of code unit registry: {Message}",
          exception.Message);
      }
    }

    /// <summary>
    /// Re-updates registry entries from a midway mapping file, if present.
    /// </summary>
    private void RetieConvertedPaths()
    {
      // A null or empty path, a missing file, a parse failure and a file with no actionable
      // entries all record zero counters and return.
      string? mappingFilePath = migrationDataService.MidwayMappingFilePath;

      if (string.IsNullOrEmpty(mappingFilePath))
      {
        logger.LogInformation("[CUR] No midway mapping file path provided. Skipping retie.");
        // Zero counters make AllResolved "true", because remaining and orphans are both 0.
        WriteResyncSummary(0, 0, 0, 0, 0);
        return;
      }

      if (!File.Exists(mappingFilePath))
      {
        logger.LogWarning("[CUR] Midway mapping file not found at {Path}. Skipping retie.", mappingFilePath);
        WriteResyncSummary(0, 0, 0, 0, 0);
        return;
      }

      // --- Parse mapping file ---
      MidwayMappingFile mappingFile;
      try
      {
        // Underscored naming maps a YAML key such as source_canonical_id to SourceCanonicalId, and
        // unknown keys are ignored rather than raising an error.
        string yamlContent = File.ReadAllText(mappingFilePath);
        IDeserializer deserializer = new DeserializerBuilder()
          .WithNamingConvention(UnderscoredNamingConvention.Instance)
          .IgnoreUnmatchedProperties()
          .Build();
        // An empty document can deserialize to null. The ?. accesses below then yield empty lists,
        // and the method leaves through the no-actionable-entries exit.
        mappingFile = deserializer.Deserialize<MidwayMappingFile>(yamlContent);
      }
      catch (Exception exception)
      {
        logger.LogError(exception,
          "[CUR] Failed to deserialize midway mapping file at {Path}.", mappingFilePath);
        WriteResyncSummary(0, 0, 0, 0, 0);
        return;
      }

      // --- Flatten actionable sections into a single list ---
      var unmatchedSourceEntries = FlattenEntries(mappingFile?.UnmatchedSource);
      var noTargetInfoEntries = FlattenEntries(mappingFile?.NoTargetInfo);
      // Retie candidates come from both UnmatchedSource and NoTargetInfo.
      var allEntries = unmatchedSourceEntries.Concat(noTargetInfoEntries).ToList();

      // The split is case-insensitive, and any action other than "ignore", including null or
      // empty, is treated as a retie. For example, "Ignore" goes to ignoreEntries and null goes to
      // retieEntries.
      var ignoreEntries = allEntries
        .Where(static e =>
          string.Equals(e.Action, "ignore", StringComparison.OrdinalIgnoreCase))
        .ToList();

      var retieEntries = allEntries
        .Where(static e =>
          !string.Equals(e.Action, "ignore", StringComparison.OrdinalIgnoreCase))
        .ToList();

      // Adopt entries from the UnmatchedSnowflake section
      var snowflakeSections = FlattenEntries(mappingFile?.UnmatchedSnowflake);
      // Only "adopt" entries in UnmatchedSnowflake are acted on. Entries there with any other
      // action stay in the file.
      var adoptEntries = snowflakeSections
        .Where(static e => string.Equals(e.Action, "adopt", StringComparison.OrdinalIgnoreCase))
        .ToList();

      if (retieEntries.Count == 0 && ignoreEntries.Count == 0 && adoptEntries.Count == 0)
      {
        logger.LogInformation("[CUR] Midway mapping file contains no actionable entries. Skipping retie.");
        WriteResyncSummary(0, 0, 0, 0, 0);
        return;
      }

      // --- Build SqlObjectItem lookup by file path ---
      Dictionary<string, SqlObjectItem> objectsByPath =
        objectsCalculator.Items
          .Where(static o => !string.IsNullOrEmpty(o.FullPath))
          .GroupBy(static o => o.FullPath,
                   StringComparer.OrdinalIgnoreCase)
          .ToDictionary(
            static g => g.Key,
            static g => g.First(),
            StringComparer.OrdinalIgnoreCase);

      // --- Open registry and group by canonical ID ---
      using Registry registry = Registry.Open(migrationDataService.ProjectPath);

      // The objectsByPath lookup is case-insensitive and keeps the first item when FullPath values
      // collide. Lookups use Path.GetFullPath(ProjectPath + SnowflakePath), so an item matches
      // only when its FullPath equals that absolute form, ignoring case.
      var registryUnits = registry.FindAll().ToList();
      // One canonical ID can map to several registry units, and each of them receives the same
      // converted path.
      Dictionary<string, List<CodeUnit>> unitsByCanonicalId =
        MidwayMapping.MidwayMappingHelper.BuildUnitsByCanonicalId(registryUnits);

      // --- Build entry→update pairs for registry ---
      var updates = new List<(string Id, IDictionary<string, object?> Changes)>();
      // Holds the canonical IDs counted as resolved: retie entries, whether or not a registry unit
      // exists, plus ignore entries. The set is case-insensitive, so duplicate IDs count once in
      // the Applied counter.
      var retiedIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

      foreach (MidwayMappingEntry entry in retieEntries)
      {
        // Entries without a path or ID are skipped without being marked resolved, so they remain
        // in the mapping file.
        if (string.IsNullOrEmpty(entry.SnowflakePath) || string.IsNullOrEmpty(entry.SourceCanonicalId))
        {
          continue;
        }

        if (!unitsByCanonicalId.TryGetValue(entry.SourceCanonicalId, out List<CodeUnit>? existingUnits))
        {
          logger.LogDebug("[CUR] No registry entry found for canonical ID {Id}. Skipping.",
            entry.SourceCanonicalId);
          // An ID with no registry unit is still marked resolved. It is pruned from the mapping
          // file and appended to complete-mappings, but the registry is not changed.
          retiedIds.Add(entry.SourceCanonicalId);
          continue;
        }

        foreach (CodeUnit existing in existingUnits)
        {
          // A unit without an Id cannot be addressed by UpdateBatch. The entry's ID is still
          // marked resolved after the loop.
          if (string.IsNullOrEmpty(existing.Id))
          {
            continue;
          }

          // The files value replaces the whole object. Source and Artifacts are copied from the
          // existing unit so that only Converted changes, and they become null when existing.Files
          // is null.
          var changes = new Dictionary<string, object?>
          {
            ["files"] = new Files
            {
              Source = existing.Files?.Source,
              Artifacts = existing.Files?.Artifacts,
              Converted = new FileEntry { Path = entry.SnowflakePath }
            }
          };

          // Update target with real Snowflake object type if the parsed file matches
          string resolvedFullPath = Path.GetFullPath(
            Path.Combine(migrationDataService.ProjectPath!, entry.SnowflakePath));

          // For example, ProjectPath "/proj" and SnowflakePath "out/v1.sql" resolve to
          // "/proj/out/v1.sql". An absolute SnowflakePath is used as given, because Path.Combine
          // discards the first part.
          if (objectsByPath.TryGetValue(resolvedFullPath, out SqlObjectItem? parsedObj))
          {
            // When no parsed object matches the path, no "target" key is added and only files is
            // sent.
            ObjectType objectType = CodeUnitMapper.ToObjectType(parsedObj.SQLObjectType);
            // Database and schema pass through NormalizeName, so "N/A" becomes null. Name is
            // stored as parsed.
            changes["target"] = new Target
            {
              Database = NormalizeName(parsedObj.SourceDatabase),
              Schema = NormalizeName(parsedObj.SourceSchema),
              Name = parsedObj.SourceName,
              ObjectType = objectType
            };
          }

          // The change set is passed to StampResyncStatus before it is queued, so anything that
          // call adds is part of the same update.
          RegistryResyncOperations.StampResyncStatus(changes);
          updates.Add((existing.Id, changes));
        }

        retiedIds.Add(entry.SourceCanonicalId);
      }

      // All retie changes go in one batch. If it throws, the mapping file is left untouched and
      // the exception reaches Execute's catch.
      if (updates.Count > 0)
      {
        registry.UpdateBatch(updates, RegistryWriteOptions.ChecksumConvertedOptions);
      }

      // This counts unit updates, not entries. One entry tied to three units logs 3, while
      // retiedIds grows by 1.
      logger.LogInformation("[CUR] Retied {Count} registry entries from midway mapping.", updates.Count);

      // Ignored IDs join retiedIds, so they are pruned and recorded as "excluded", and they also
      // add to the Applied counter. For example, two retied IDs plus one ignored ID give Applied 3
      // and Ignored 1.
      foreach (MidwayMappingEntry entry in ignoreEntries)
      {
        if (!string.IsNullOrEmpty(entry.SourceCanonicalId))
        {
          retiedIds.Add(entry.SourceCanonicalId);
        }
      }

      if (ignoreEntries.Count > 0)
      {
        // This count includes ignore entries that have no canonical ID, even though those entries
        // were not added to retiedIds.
        logger.LogInformation("[CUR] Marked {Count} entries as ignored/excluded.", ignoreEntries.Count);
      }

      // --- Process adopted entries ---
      int adoptedCount = ProcessAdoptedEntries(registry, adoptEntries);

      // Adopted units are already written when this count is logged. Their paths, filtered by the
      // same path-and-parsed-object rule, drive the pruning below.
      if (adoptedCount > 0)
      {
        logger.LogInformation("[CUR] Adopted {Count} new Snowflake objects into registry.", adoptedCount);
      }

      // Adopted paths are collected only from adopt entries that have a path and a parsed object,
      // matching the entries ProcessAdoptedEntries turned into registry units.
      var adoptedPaths = new HashSet<string>(
        adoptEntries
          .Where(e => !string.IsNullOrEmpty(e.SnowflakePath)
            && objectsByPath.ContainsKey(Path.GetFullPath(
              Path.Combine(migrationDataService.ProjectPath!, e.SnowflakePath))))
          .Select(static e => e.SnowflakePath!),
        StringComparer.OrdinalIgnoreCase);

      // --- Prune resolved entries from the remaining-mappings file ---
      List<MidwayMappingEntry> allResolvedEntries = [.. retieEntries, .. ignoreEntries];
      (int remaining, int orphans) = PruneMappingFile(
        mappingFile!, mappingFilePath, retiedIds, allResolvedEntries, adoptedPaths);

      // Remaining counts the entries left in UnmatchedSource and NoTargetInfo. Orphans counts
      // those left in UnmatchedSnowflake.
      WriteResyncSummary(retiedIds.Count, remaining, orphans, ignoreEntries.Count, adoptedCount);
    }

    /// <summary>
    /// Processes adopted entries by creating new registry entries for Snowflake objects
    /// that have no source equivalent.
    /// </summary>
    /// <returns>Number of entries successfully adopted into the registry.</returns>
    private int ProcessAdoptedEntries(
      Registry registry,
      List<MidwayMappingEntry> adoptedEntries)
    {
      // The lookup is built with the same rules as in RetieConvertedPaths. As a result, the
      // entries adopted here are the ones whose paths the caller places in adoptedPaths.
      Dictionary<string, SqlObjectItem> objectsByPath =
        objectsCalculator.Items
          .Where(static o => !string.IsNullOrEmpty(o.FullPath))
          .GroupBy(static o => o.FullPath,
                   StringComparer.OrdinalIgnoreCase)
          .ToDictionary(
            static g => g.Key,
            static g => g.First(),
            StringComparer.OrdinalIgnoreCase);

      int adoptedCount = 0;

      foreach (MidwayMappingEntry entry in adoptedEntries)
      {
        if (string.IsNullOrEmpty(entry.SnowflakePath))
        {
          continue;
        }

        string resolvedFullPath = Path.GetFullPath(
          Path.Combine(migrationDataService.ProjectPath!, entry.SnowflakePath));

        // An unmatched path is not adopted and not counted. It also stays in UnmatchedSnowflake,
        // because the caller leaves it out of adoptedPaths.
        if (!objectsByPath.TryGetValue(resolvedFullPath, out SqlObjectItem? parsedObj))
        {
          logger.LogDebug("[CUR] No parsed object found for adopted path {Path}. Skipping.",
            entry.SnowflakePath);
          continue;
        }

        ObjectType objectType = CodeUnitMapper.ToObjectType(parsedObj.SQLObjectType);

        // The new unit carries only a target and a converted file. No Id or source file is set
        // here.
        var newUnit = new CodeUnit
        {
          Kind = CodeUnitKind.DatabaseObject,
          Target = new Target
          {
            Database = NormalizeName(parsedObj.SourceDatabase),
            Schema = NormalizeName(parsedObj.SourceSchema),
            Name = parsedObj.SourceName,
            ObjectType = objectType
          },
          Files = new Files
          {
            Converted = new FileEntry { Path = entry.SnowflakePath }
          }
        };

        // Each adopted unit is a separate create that checksums the converted file.
        registry.Create(newUnit, new WriteOptions { ChecksumMode = ChecksumMode.Converted });
        adoptedCount++;
      }

      return adoptedCount;
    }

    /// <summary>
    /// Records resync counters in the execution result so the post-conversion
    /// summary can report the midway backward-resolution outcome.
    /// </summary>
    private void WriteResyncSummary(int applied, int remaining, int orphans, int ignored, int adopted)
    {
      // Each counter is stored as a string under a fixed "MidwayResync." key.
      this.executionResult.Add("MidwayResync.Applied", applied.ToString());
      this.executionResult.Add("MidwayResync.Remaining", remaining.ToString());
      this.executionResult.Add("MidwayResync.Orphans", orphans.ToString());
      this.executionResult.Add("MidwayResync.Ignored", ignored.ToString());
      this.executionResult.Add("MidwayResync.Adopted", adopted.ToString());
      // AllResolved is lowercase "true" or "false". For example, remaining 0 with orphans 2 gives
      // "false".
      this.executionResult.Add("MidwayResync.AllResolved", (remaining == 0 && orphans == 0).ToString().ToLowerInvariant());
    }

    /// <summary>
    /// Removes resolved entries from all sections of the mapping file.
    /// Deletes the file if all sections are empty.
    /// </summary>
    private (int Remaining, int Orphans) PruneMappingFile(
      MidwayMappingFile mappingFile,
      string mappingFilePath,
      HashSet<string> retiedIds,
      List<MidwayMappingEntry> allEntries,
      HashSet<string> adoptedPaths)
    {
      // With nothing resolved, the file is neither rewritten nor appended to, and the counts are
      // read as they stand.
      if (retiedIds.Count == 0 && adoptedPaths.Count == 0)
      {
        int remaining = CountEntries(mappingFile.UnmatchedSource) + CountEntries(mappingFile.NoTargetInfo);
        int orphans = CountEntries(mappingFile.UnmatchedSnowflake);
        return (remaining, orphans);
      }

      // The append runs before pruning and before ObjectType is cleared, because it reads each
      // entry's ObjectType and takes entries from allEntries, not from the pruned sections.
      AppendToCompleteMappings(
        mappingFilePath, mappingFile.Project, retiedIds, allEntries, adoptedPaths);

      // Both source sections are pruned by canonical ID, and type keys left empty are removed.
      PruneSection(mappingFile.UnmatchedSource, retiedIds);
      PruneSection(mappingFile.NoTargetInfo, retiedIds);

      // Collect resolved Snowflake paths from retied entries + adopted paths
      var resolvedSnowflakePaths = new HashSet<string>(
        allEntries
          .Where(e => !string.IsNullOrEmpty(e.SnowflakePath)
            && !string.IsNullOrEmpty(e.SourceCanonicalId)
            && retiedIds.Contains(e.SourceCanonicalId))
          .Select(static e => e.SnowflakePath!),
        StringComparer.OrdinalIgnoreCase);

      // An UnmatchedSnowflake entry is pruned when its path matches, ignoring case, a retied
      // entry's SnowflakePath or an adopted path. For example, a retie to "views/v1.sql" clears
      // the orphan entry at "views/v1.sql".
      foreach (string path in adoptedPaths)
      {
        resolvedSnowflakePaths.Add(path);
      }

      PruneSnowflakeSection(mappingFile.UnmatchedSnowflake, resolvedSnowflakePaths);

      int remainingOrphans = CountEntries(mappingFile.UnmatchedSource);
      int remainingNoTarget = CountEntries(mappingFile.NoTargetInfo);
      int remainingSnowflake = CountEntries(mappingFile.UnmatchedSnowflake);

      // When every section is empty, the file is deleted instead of rewritten, and both returned
      // counts are 0.
      if (remainingOrphans == 0 && remainingNoTarget == 0 && remainingSnowflake == 0)
      {
        File.Delete(mappingFilePath);
        logger.LogInformation(
          "[CUR] All entries resolved. Deleted remaining-mappings file at {Path}.", mappingFilePath);
        return (0, 0);
      }

      // Update summary and write remaining
      if (mappingFile.Summary is not null)
      {
        // AutoResolved accumulates across runs, while the three section counters are overwritten
        // with what is left.
        mappingFile.Summary.AutoResolved += retiedIds.Count;
        mappingFile.Summary.UnmatchedSource = remainingOrphans;
        mappingFile.Summary.NoTargetInfo = remainingNoTarget;
        mappingFile.Summary.UnmatchedSnowflake = remainingSnowflake;
      }

      // Sections emptied by pruning are set to null so that OmitNull drops them from the YAML.
      if (remainingOrphans == 0)
      {
        mappingFile.UnmatchedSource = null;
      }

      if (remainingNoTarget == 0)
      {
        mappingFile.NoTargetInfo = null;
      }

      if (remainingSnowflake == 0)
      {
        mappingFile.UnmatchedSnowflake = null;
      }

      mappingFile.GeneratedAt = DateTime.UtcNow;
      // ObjectType is cleared because the dictionary key already records the type. This must
      // happen after AppendToCompleteMappings has read it.
      NullObjectTypeInSections(mappingFile.UnmatchedSource);
      NullObjectTypeInSections(mappingFile.NoTargetInfo);
      NullObjectTypeInSections(mappingFile.UnmatchedSnowflake);

      // OmitNull and OmitDefaults drop null and default-valued properties, such as zero counters.
      // DisableAliases writes shared objects out in full instead of as anchors and aliases.
      ISerializer writeSerializer = new SerializerBuilder()
        .WithNamingConvention(UnderscoredNamingConvention.Instance)
        .WithIndentedSequences()
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull | DefaultValuesHandling.OmitDefaults)
        .DisableAliases()
        .Build();

      // The remaining-mappings file is overwritten in place.
      File.WriteAllText(mappingFilePath, writeSerializer.Serialize(mappingFile));
      logger.LogInformation(
        "[CUR] Updated remaining-mappings file. {Remaining} entries remain.",
        remainingOrphans + remainingNoTarget + remainingSnowflake);

      return (remainingOrphans + remainingNoTarget, remainingSnowflake);
    }

    /// <summary>
    /// Appends resolved entries to the complete-mappings.yml file in the same directory
    /// as the remaining-mappings file. Creates the file if it doesn't exist.
    /// </summary>
    private void AppendToCompleteMappings(
      string remainingPath,
      string? project,
      HashSet<string> retiedIds,
      List<MidwayMappingEntry> allEntries,
      HashSet<string> adoptedPaths)
    {
      // The complete-mappings file sits beside the remaining-mappings file.
      string directory = Path.GetDirectoryName(remainingPath)!;

      string completePath = Path.Combine(directory, "complete-mappings.yml");

      CompleteMappingFile? completeFile = null;

      if (File.Exists(completePath))
      {
        try
        {
          string yaml = File.ReadAllText(completePath);
          completeFile = new DeserializerBuilder()
            .WithNamingConvention(UnderscoredNamingConvention.Instance)
            .IgnoreUnmatchedProperties()
            .Build()
            .Deserialize<CompleteMappingFile>(yaml);
        }
        catch (Exception exception)
        {
          // After a read failure, completeFile stays null. The file is then rewritten with only
          // this run's entries, and its total restarts from 0.
          logger.LogWarning(exception,
            "[CUR] Failed to read existing complete-mappings file. Creating new one.");
        }
      }

      // When no earlier file exists, a new dictionary keyed by type without regard to case is
      // used.
      Dictionary<string, List<CompleteMappingEntry>> resolved =
        completeFile?.Resolved ?? new Dictionary<string, List<CompleteMappingEntry>>(
          StringComparer.OrdinalIgnoreCase);

      // The total continues from the earlier file's TotalResolved, so this run's entries are added
      // to it.
      int existingTotal = completeFile?.Summary?.TotalResolved ?? 0;
      int newCount = 0;

      // This takes every entry whose ID was marked resolved, including ignore entries and entries
      // whose ID had no registry unit. Several entries sharing one ID are each appended.
      foreach (MidwayMappingEntry entry in allEntries.Where(e =>
        !string.IsNullOrEmpty(e.SourceCanonicalId) && retiedIds.Contains(e.SourceCanonicalId)))
      {
        // Entries whose section key is empty are filed under "Other".
        string objectType = string.IsNullOrEmpty(entry.ObjectType) ? "Other" : entry.ObjectType;

        if (!resolved.TryGetValue(objectType, out List<CompleteMappingEntry>? list))
        {
          list = [];
          resolved[objectType] = list;
        }

        // Ignore entries are recorded as "excluded" and all other resolved entries as "manual".
        bool wasIgnored = string.Equals(entry.Action, "ignore", StringComparison.OrdinalIgnoreCase);

        list.Add(new CompleteMappingEntry
        {
          SourceCanonicalId = entry.SourceCanonicalId,
          SnowflakePath = entry.SnowflakePath,
          SourcePath = entry.SourcePath,
          Resolution = wasIgnored ? "excluded" : "manual"
        });
        newCount++;
      }

      // Also move adopted entries to complete-mappings
      foreach (string adoptedPath in adoptedPaths)
      {
        // Adopted objects have no source canonical ID, so they are filed under "Other" and use
        // their path as the Snowflake canonical ID.
        const string objectType = "Other";

        if (!resolved.TryGetValue(objectType, out List<CompleteMappingEntry>? list))
        {
          list = [];
          resolved[objectType] = list;
        }

        list.Add(new CompleteMappingEntry
        {
          SnowflakePath = adoptedPath,
          SnowflakeCanonicalId = adoptedPath,
          Resolution = "adopted"
        });
        newCount++;
      }

      // The whole file is rebuilt. Project prefers the current mapping's value, then the earlier
      // file's value, then an empty string.
      var updatedComplete = new CompleteMappingFile
      {
        Version = 2,
        Project = project ?? completeFile?.Project ?? string.Empty,
        GeneratedAt = DateTime.UtcNow,
        Summary = new CompleteMappingSummary
        {
          TotalResolved = existingTotal + newCount
        },
        Resolved = resolved
      };

      ISerializer serializer = new SerializerBuilder()
        .WithNamingConvention(UnderscoredNamingConvention.Instance)
        .WithIndentedSequences()
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull | DefaultValuesHandling.OmitDefaults)
        .DisableAliases()
        .Build();

      // The complete-mappings file is overwritten with the merged result.
      File.WriteAllText(completePath, serializer.Serialize(updatedComplete));
      logger.LogInformation(
        "[CUR] Appended {Count} entries to complete-mappings file.", newCount);
    }

    /// <summary>
    /// Flattens a section dictionary into a list, preserving the object type key on each entry.
    /// </summary>
    private static List<MidwayMappingEntry> FlattenEntries(
      Dictionary<string, List<MidwayMappingEntry>>? sections)
    {
      // Null or empty input gives a new empty list.
      if (sections is null || sections.Count == 0)
      {
        return [];
      }

      // Each entry is changed in place to carry its section key, and the returned list holds the
      // same objects as the section.
      return sections
        .SelectMany(kvp => kvp.Value.Select(e => { e.ObjectType = kvp.Key; return e; }))
        .ToList();
    }

    /// <summary>
    /// Removes entries with resolved canonical IDs from a section, dropping empty type keys.
    /// </summary>
    private static void PruneSection(
      Dictionary<string, List<MidwayMappingEntry>>? section,
      HashSet<string> retiedIds)
    {
      if (section is null)
      {
        return;
      }

      // Emptied keys are collected and removed after the loop, so the dictionary is not changed
      // while it is being enumerated.
      var keysToRemove = new List<string>();

      foreach (var kvp in section)
      {
        // Entries without a canonical ID are never removed.
        kvp.Value.RemoveAll(e =>
          !string.IsNullOrEmpty(e.SourceCanonicalId) && retiedIds.Contains(e.SourceCanonicalId));

        if (kvp.Value.Count == 0)
        {
          keysToRemove.Add(kvp.Key);
        }
      }

      foreach (string key in keysToRemove)
      {
        section.Remove(key);
      }
    }

    /// <summary>
    /// Removes entries with resolved Snowflake paths from the UnmatchedSnowflake section.
    /// </summary>
    private static void PruneSnowflakeSection(
      Dictionary<string, List<MidwayMappingEntry>>? section,
      HashSet<string> resolvedPaths)
    {
      // With no resolved paths there is nothing to match, so the section is left as is.
      if (section is null || resolvedPaths.Count == 0)
      {
        return;
      }

      var keysToRemove = new List<string>();

      foreach (var kvp in section)
      {
        // Matching ignores case because the caller builds resolvedPaths with OrdinalIgnoreCase.
        // Entries without a path are kept.
        kvp.Value.RemoveAll(e =>
          !string.IsNullOrEmpty(e.SnowflakePath) && resolvedPaths.Contains(e.SnowflakePath));

        if (kvp.Value.Count == 0)
        {
          keysToRemove.Add(kvp.Key);
        }
      }

      foreach (string key in keysToRemove)
      {
        section.Remove(key);
      }
    }

    /// <summary>
    /// Counts total entries across all type keys in a section, treating null as zero.
    /// </summary>
    private static int CountEntries(Dictionary<string, List<MidwayMappingEntry>>? section) =>
      section?.Values.Sum(static list => list.Count) ?? 0;

    /// <summary>
    /// Clears ObjectType values from entries so it doesn't appear in the YAML output
    /// (it's already captured as the dictionary key).
    /// </summary>
    private static void NullObjectTypeInSections(
      Dictionary<string, List<MidwayMappingEntry>>? sections)
    {
      if (sections is null)
      {
        return;
      }

      // This mutates the entries in place, so any later reader of these sections sees ObjectType
      // as null.
      foreach (var list in sections.Values)
      {
        foreach (MidwayMappingEntry entry in list)
        {
          entry.ObjectType = null;
        }
      }
    }

    /// <summary>
    /// Normalizes "N/A" sentinel values to null so the registry does not store
    /// a literal "N/A" string as a valid object name.
    /// </summary>
    private static string? NormalizeName(string? input) => input is not "N/A" ? input : null;
  }
}
