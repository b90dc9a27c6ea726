/*
 * Before code is deployed, these methods make sure the target databases and schemas exist, drop
 * the plan's objects so they can be re-created, and later attach skipped-drop notes to the failed
 * result rows. EnsureContainersAsync maps each plan entry to its group's resolved target database.
 * It then collects the databases and schemas that need to exist and passes each one to
 * EnsureContainerAsync, which records the outcome in result.CreatedContainers.
 * RunDropStatementsAsync visits droppable objects layer by layer in reverse deployment order and
 * returns a DropPhaseResult. AnnotateFailuresAfterSkippedDrops uses that result's skipped drops
 * once deployment results exist.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Databases;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using DatabaseCapabilities = Snowflake.SnowConvert.Databases.Abstractions.DatabaseCapabilities;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

public partial class CodeDeploymentOrchestrator : JobOrchestratorBase<
    CodeDeploymentOptions, CodeDeploymentResult, CodeDeploymentStateData>, ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Returns true when there is nothing to ensure or every container succeeded. Without
    /// ContinueOnError it returns false at the first failure; with it, every container is tried and
    /// the result is false if any failed. When includeDatabases is false, only schemas are ensured.
    /// </summary>
    private async Task<bool> EnsureContainersAsync(
        CodeDeploymentOptions options,
        Snowflake.SnowConvert.Databases.Abstractions.Operations.IDeploymentOperations deploymentOperations,
        IReadOnlyList<DatabaseGroupResolver.Group> groups,
        IReadOnlyList<EtlPackagePlacement> etlPlacements,
        CodeDeploymentResult result,
        bool includeDatabases)
    {
        // Build lookups so each schema is created on the *deployed* database (per-group resolved
        // target), not the source object's database — that way schemas follow --map-database too.
        var resolvedTargets = new Dictionary<CodeDeploymentOptions.CodeDeploymentObject, string?>();
        foreach (var group in groups)
        {
            foreach (var (entry, _) in group.Entries)
            {
                // If an entry appears in more than one group, it keeps the target of the last
                // group visited.
                resolvedTargets[entry] = group.ResolvedTarget;
            }
        }

        // Databases declared as Database objects are created by the plan itself, so they are left
        // out of the implicit list below, ignoring case.
        var explicitDatabases = options.Objects
            .Where(o => o.Type == TopLevelObjectType.Database && !string.IsNullOrWhiteSpace(o.Name))
            .Select(o => o.Name!)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Holds keys for schemas the plan declares as Schema objects, so implicit schema ensuring
        // skips them. An object in no group falls back to its own Database.
        var schemasFromViews = options.Objects
            .Where(o => o.Type == TopLevelObjectType.Schema)
            .Select(o => (
                Database: resolvedTargets.GetValueOrDefault(o, o.Database),
                Schema: DeclaredSchemaName(o)
            ))
            .Where(s => !string.IsNullOrWhiteSpace(s.Schema))
            .Select(s => SchemaContainerKey(s.Database, s.Schema!))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // For example, objects resolved to "DB1" and "db1", plus ETL objects with SelectedDatabase
        // "DB2", give ["DB1", "DB2"]. Distinct keeps the first spelling seen, and null or blank
        // names are dropped.
        var databasesToEnsure = includeDatabases
            ? options.Objects
                .Select(o => resolvedTargets.GetValueOrDefault(o, o.Database))
                .Concat(options.EtlObjects.Count > 0 ? [options.SelectedDatabase] : [])
                .Concat(etlPlacements.Select(placement => placement.Database))
                .Where(db => !string.IsNullOrWhiteSpace(db))
                .Select(db => db!)
                .Where(db => !explicitDatabases.Contains(db))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList()
            : [];

        var schemasToEnsure = new List<(string? Database, string Schema)>();
        // One key set is shared by plan objects and ETL placements, so a schema reached from both
        // is ensured once.
        var seenSchemaKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var schemaObject in options.Objects)
        {
            if (string.IsNullOrWhiteSpace(schemaObject.Schema)) continue;
            // Database and Schema entries are containers themselves, not objects that live inside
            // a schema.
            if (schemaObject.Type == TopLevelObjectType.Database || schemaObject.Type == TopLevelObjectType.Schema) continue;
            var database = resolvedTargets.GetValueOrDefault(schemaObject, schemaObject.Database);
            var schemaKey = SchemaContainerKey(database, schemaObject.Schema);
            // Add returns false for a repeat. "[Sales]" in "DB1" and "Sales" in "db1" produce the
            // same key, so only the first is kept.
            if (schemasFromViews.Contains(schemaKey) || !seenSchemaKeys.Add(schemaKey)) continue;
            schemasToEnsure.Add((database, schemaObject.Schema));
        }

        // ETL package placements may use a different database than plan objects.
        foreach (var (etlObject, database, _) in etlPlacements)
        {
            // A placement can only be ensured when both its schema and its database are known.
            if (string.IsNullOrWhiteSpace(etlObject.Schema) || string.IsNullOrWhiteSpace(database)) continue;
            var schemaKey = SchemaContainerKey(database, etlObject.Schema);
            if (schemasFromViews.Contains(schemaKey) || !seenSchemaKeys.Add(schemaKey)) continue;
            schemasToEnsure.Add((database, etlObject.Schema));
        }

        // Nothing to do, so the method returns without logging.
        if (databasesToEnsure.Count == 0 && schemasToEnsure.Count == 0) return true;

        Logger.LogInformation("Ensuring {DbCount} database(s) and {SchemaCount} schema(s) exist before deploy.",
            databasesToEnsure.Count, schemasToEnsure.Count);

        var allOk = true;
        // Databases are ensured before schemas so that each schema's parent already exists.
        foreach (var db in databasesToEnsure)
        {
            var ok = await EnsureContainerAsync(deploymentOperations, TopLevelObjectType.Database, db, null, result);
            allOk &= ok;
            if (!ok && !options.ContinueOnError) return false;
        }
        foreach (var (database, schema) in schemasToEnsure)
        {
            // The probe and CREATE both target `database` (the resolved per-group database).
            var ok = await EnsureContainerAsync(deploymentOperations, TopLevelObjectType.Schema, schema, database, result);
            // allOk stays false after any failure, even when ContinueOnError lets the loop go on.
            allOk &= ok;
            if (!ok && !options.ContinueOnError) return false;
        }
        return allOk;
    }

    /// <summary>
    /// Picks the schema name in this order: Schema, then SourceName, then the last dot-separated
    /// part of Name. For example, "DB.Sales" gives "Sales", and a Name without a dot is returned
    /// whole.
    /// </summary>
    private static string DeclaredSchemaName(CodeDeploymentOptions.CodeDeploymentObject schemaObject)
    {
        if (!string.IsNullOrWhiteSpace(schemaObject.Schema))
        {
            return schemaObject.Schema!;
        }

        if (!string.IsNullOrWhiteSpace(schemaObject.SourceName))
        {
            return schemaObject.SourceName!;
        }

        var nameParts = schemaObject.Name.Split('.');
        return nameParts[^1];
    }

    /// <summary>
    /// The "\0" separator keeps ("a", "bc") and ("ab", "c") distinct. A null database becomes an
    /// empty part.
    /// </summary>
    private static string SchemaContainerKey(string? database, string schema)
        => UnquoteIdentifierPart(database) + "\0" + UnquoteIdentifierPart(schema);

    private static string UnquoteIdentifierPart(string? identifier)
    {
        // Trims the value, then removes one matching pair of square brackets or double quotes.
        // "[Sales]" and " \"Sales\" " both give "Sales", while mismatched delimiters such as
        // "[Sales\"" are left as they are.
        var unquoted = identifier?.Trim() ?? string.Empty;
        if (unquoted.Length >= 2 &&
            ((unquoted[0] == '[' && unquoted[^1] == ']') ||
             (unquoted[0] == '"' && unquoted[^1] == '"')))
        {
            return unquoted[1..^1];
        }

        return unquoted;
    }

    /// <summary>
    /// Probes/creates one container; failures are recorded in the result.
    /// </summary>
    private async Task<bool> EnsureContainerAsync(
        Snowflake.SnowConvert.Databases.Abstractions.Operations.IDeploymentOperations deploymentOperations,
        TopLevelObjectType objectType,
        string name,
        string? selectedDatabase,
        CodeDeploymentResult result)
    {
        try
        {
            await deploymentOperations.EnsureContainerExistsAsync(objectType, name, selectedDatabase);
            // Recorded as Created = true whenever the call returns without throwing, whether or
            // not the container was already there.
            result.CreatedContainers.Add(new ContainerCreationResult
            {
                Name = name,
                ObjectType = objectType,
                Created = true
            });
            return true;
        }
        catch (Exception ex)
        {
            // Any exception is caught here, so one failed container never ends the caller's loop
            // by throwing.
            Logger.LogWarning(ex, "Failed to ensure {ObjectType} '{Name}' exists.", objectType, name);
            result.CreatedContainers.Add(new ContainerCreationResult
            {
                Name = name,
                ObjectType = objectType,
                Created = false,
                ErrorMessage = ex.Message
            });
            // Every failed container adds one to the result's overall error count.
            result.Errors++;
            return false;
        }
    }

    /// <summary>
    /// Drops the plan's objects before they are re-created, in reverse deployment order,
    /// switching the active database per group where the database requires it.
    /// </summary>
    private async Task<DropPhaseResult> RunDropStatementsAsync(
        CodeDeploymentOptions options,
        Snowflake.SnowConvert.Databases.Abstractions.Operations.IDeploymentOperations deploymentOperations,
        IReadOnlyList<DatabaseGroupResolver.Group> groups)
    {
        // Layers are dropped in reverse deployment order, so dependents go before the objects
        // they depend on.
        var dropLayers = groups
            .SelectMany(g => g.Entries
                // A comment-only definition or one held back by an unresolved EWI is never
                // created, so there is nothing of it to drop.
                .Where(e => !IsCommentOnlyDefinition(e.Item2, options.DeployTarget))
                .Where(e => e.Item2 is null || FindUnresolvedEwiFailure(e.Item2, options.DeployTarget) is null)
                .Select(e => (Group: g, Object: e.Item1)))
            .Where(x => x.Object.Type != TopLevelObjectType.Database && x.Object.Type != TopLevelObjectType.Schema)
            .GroupBy(x => new DeploymentLayerKey(
                x.Object.DeploymentOrder ?? int.MaxValue,
                GetTypeDeploymentPriority(x.Object.Type)))
            .OrderByDescending(g => g.Key.Order)
            .ThenByDescending(g => g.Key.TypePriority)
            .ToList();

        // Only move the session when the next group actually targets a different database.
        var needsExplicitSwitch = !DatabaseCapabilities.SupportsMidSessionDatabaseSwitch(options.DatabaseType);
        // Null means the session's database is not yet known, so the first group with a target
        // always triggers a switch.
        string? activeDatabase = null;

        // `--continue-on-error`: a failed drop is recorded and returned so the caller can annotate
        // its code unit.
        var continuedFailures = new Dictionary<CodeDeploymentOptions.CodeDeploymentObject, string>(ReferenceEqualityComparer.Instance);
        // When deploying back to the source, some databases drop objects by their source-side name.
        var dropsBySourceName = options.DeployTarget == DeployTarget.Source
            && DatabaseCapabilities.DropsSourceObjectsBySourceName(options.DatabaseType);
        // A skipped drop is recorded per object and returned, so the issue is reported on the
        // object it belongs to.
        var skippedDrops = new Dictionary<CodeDeploymentOptions.CodeDeploymentObject, string>();
        // Objects with no DeploymentOrder sort as int.MaxValue, so they are dropped first. Within
        // one order, higher type priority is dropped first.
        foreach (var layer in dropLayers)
        {
            // Group the layer's objects by resolved database, preserving plan order within a
            // database so a database is handled in one contiguous block.
            foreach (var groupBatch in layer.GroupBy(x => x.Group))
            {
                var group = groupBatch.Key;
                // For example, groups targeting DB1, db1 and DB2 in a row switch to DB1, stay put
                // for db1 because the match ignores case, then switch to DB2. A group with an
                // empty target never switches.
                if (needsExplicitSwitch
                    && !string.IsNullOrEmpty(group.ResolvedTarget)
                    && !string.Equals(group.ResolvedTarget, activeDatabase, StringComparison.OrdinalIgnoreCase))
                {
                    await deploymentOperations.SwitchActiveDatabaseAsync(group.ResolvedTarget);
                    activeDatabase = group.ResolvedTarget;
                }

                foreach (var (_, obj) in groupBatch)
                {
                    var dropName = obj.Name;
                    var dropDatabase = group.ResolvedTarget;
                    if (dropsBySourceName)
                    {
                        // In this mode the database comes from ResolveSourceDropDatabase rather
                        // than from the group's resolved target.
                        dropDatabase = ResolveSourceDropDatabase(group, obj);
                        // Without a source name or source database the object to drop is
                        // unknown, so the drop is skipped.
                        if (string.IsNullOrWhiteSpace(obj.SourceName) || string.IsNullOrWhiteSpace(dropDatabase))
                        {
                            // The reason names whichever piece is missing, and the source name is
                            // checked first.
                            var missingSourceName = string.IsNullOrWhiteSpace(obj.SourceName);
                            Logger.LogWarning(
                                "DROP skipped for {ObjectType} '{ObjectName}': the registry captured no source-side {Missing}, so the object to drop is unknown. Its CREATE fails if the object already exists.",
                                obj.Type, obj.Name, missingSourceName ? "name" : "database");
                            // The skipped object gets no DROP call but is still deployed
                            // afterward. Its reason is attached later by
                            // AnnotateFailuresAfterSkippedDrops.
                            skippedDrops[obj] = missingSourceName
                                ? "DROP skipped: the registry captured no source-side name for this object, so it was not dropped. Drop it manually, then redeploy."
                                : "DROP skipped: no source database is known for this object, so it was not dropped. Pass -d <database> to name where it lives, or drop it manually, then redeploy.";
                            continue;
                        }
                        // The drop uses the source-side name, while logs and result keys keep
                        // obj.Name.
                        dropName = obj.SourceName;
                    }

                    try
                    {
                        // This call passes obj.ProcFuncArgTypes along with the type, name and
                        // database.
                        await deploymentOperations.DropObjectIfExistsAsync(obj.Type, dropName, dropDatabase, obj.ProcFuncArgTypes);
                    }
                    catch (Exception dropEx)
                    {
                        Logger.LogWarning(dropEx,
                            "DROP failed for {ObjectType} '{DropName}' in '{Database}' (plan object '{ObjectName}').",
                            obj.Type, dropName, dropDatabase, obj.Name);
                        // Without ContinueOnError, the first failure ends the phase. The result
                        // carries the failing object, its message, any failures continued so far,
                        // and null skipped drops.
                        if (!options.ContinueOnError) return new DropPhaseResult(obj, dropEx.Message, continuedFailures, null);
                        // continuedFailures compares by reference, so two plan objects with equal
                        // values are recorded separately.
                        continuedFailures[obj] = dropEx.Message;
                    }
                }
            }
        }
        // A null failing object and message mean the phase ran to its end.
        return new DropPhaseResult(null, null, continuedFailures, skippedDrops);
    }

    /// <summary>Appends each skipped drop's explanation to the failed result rows of the object
    /// it belongs to.</summary>
    private static void AnnotateFailuresAfterSkippedDrops(
        CodeDeploymentResult result,
        IReadOnlyDictionary<CodeDeploymentOptions.CodeDeploymentObject, string>? skippedDrops)
    {
        // A null or empty map leaves the results untouched.
        if (skippedDrops is not { Count: > 0 })
        {
            return;
        }
        foreach (var (obj, reason) in skippedDrops)
        {
            // Only rows that were not deployed and that match both CodeUnitId and Name are
            // changed, so successful rows keep their state.
            foreach (var unit in result.ObjectDeploymentResult.Where(r => !r.Deployed
                         && r.CodeUnitId == obj.CodeUnitId && r.ObjectName == obj.Name))
            {
                // For example, "already exists" becomes "already exists (DROP skipped: ...)". A
                // null message leaves a leading space before the parenthesis.
                unit.ErrorMessage = $"{unit.ErrorMessage} ({reason})";
            }
        }
    }
}
