/*
 * Creates the placeholder tasks that ETL packages' linked graphs name across files, and reports
 * which cross-package predecessors can be relied on. It gathers the orchestration SQL of the
 * placed packages, and optionally of linked packages placed alongside them, then reads every file
 * into one plan of cross-file waits. It lists each target database's tasks to learn which task
 * keys already exist. Each package's placeholder SQL is then written to a temporary folder and
 * deployed. Every failure marks the affected package unavailable instead of stopping the run, and
 * the folder is removed in a finally block.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// The placeholder task side of <c>CodeDeploymentOrchestrator</c>
/// (partial): creating the placeholder tasks named by other ETL packages'
/// linked graphs, written to a temporary folder that is removed after the
/// run.
/// </summary>
public partial class CodeDeploymentOrchestrator
{
    /// <summary>The outcome of deploying one object.</summary>
    private enum ObjectOutcome
    {
        Deployed,
        Skipped,
        Failed,
    }

    /// <summary>
    /// Reads the placed ETL packages (and, with cross-package placeholders,
    /// the linked packages placed alongside them), and creates the
    /// placeholder tasks their linked graphs name across packages. Returns
    /// <c>null</c> when no package waits on another file, otherwise the
    /// predecessors collected, with the packages whose placeholders could not
    /// be created marked unavailable.
    /// </summary>
    private async Task<EtlLinkedPredecessors?> CreateTaskPlaceholdersAsync(CodeDeploymentOptions options, IReadOnlyList<EtlPackagePlacement> etlPlacements, string? aimDatabase, CancellationToken cancellationToken)
    {
        // Keyed by orchestration file path, compared ordinally; each value pairs the deployment
        // object with its SQL.
        var files = new Dictionary<string, (EtlDeploymentObject Object, string Sql)>(StringComparer.Ordinal);
        AddOrchestrationFiles(files, etlPlacements);
        // Snapshot taken before linked files are added, so it holds only the job's own packages.
        var deployed = files.Keys.ToList();
        var notDeployable = new Dictionary<string, string>(StringComparer.Ordinal);

        if (options.EtlCrossPackagePlaceholders)
        {
            // Excludes linked packages whose CodeUnitId already appears among the placed files, so
            // no package is placed twice.
            var linked = options.EtlLinkedPackages.Where(linkedPackage => !files.Values.Any(file => file.Object.CodeUnitId == linkedPackage.Package.CodeUnitId)).ToList();
            var linkedFiles = new Dictionary<string, (EtlDeploymentObject Object, string Sql)>(StringComparer.Ordinal);
            AddOrchestrationFiles(linkedFiles, PlaceEtlPackages(linked.Select(linkedPackage => linkedPackage.Package), options));

            foreach (var (path, file) in linkedFiles)
            {
                // A path already present keeps its first entry, and its not-deployable reason is
                // not recorded.
                if (!files.TryAdd(path, file))
                {
                    continue;
                }

                // Finds the linked package this file was placed from by CodeUnitId; a non-null
                // reason marks the path not deployable.
                var reason = linked.First(linkedPackage => linkedPackage.Package.CodeUnitId == file.Object.CodeUnitId).NotDeployableReason;

                if (reason is not null)
                {
                    notDeployable[path] = reason;
                }
            }
        }

        var placeholders = new EtlLinkedTaskPlaceholders();
        var contents = new Dictionary<string, string>(StringComparer.Ordinal);

        foreach (var path in files.Keys)
        {
            contents[path] = await fileSystem.File.ReadAllTextAsync(path, cancellationToken);
        }

        var plan = options.EtlCrossPackagePlaceholders
            ? placeholders.Read(contents, deployed.ToHashSet(StringComparer.Ordinal))
            : placeholders.Read(contents, null);

        if (!plan.HasCrossFileWaits)
        {
            return null;
        }

        // With cross-package placeholders off, this stays null, so the method returns null even
        // when waits exist.
        var predecessors = options.EtlCrossPackagePlaceholders ? new EtlLinkedPredecessors() : null;

        foreach (var path in deployed)
        {
            // Records each own package's waits on other files (task, key, declaring package name
            // and path) and the task keys it owns; every declaring path must be a key of files for
            // the lookup to succeed.
            predecessors?.Add(files[path].Object.CodeUnitId, plan.WaitsOf(path).Select(wait => new EtlLinkedPredecessors.Wait(wait.Task, wait.Key, files[wait.DeclaringPath].Object.Name, wait.DeclaringPath)), plan.TaskKeysOf(path));
        }

        foreach (var (path, reason) in notDeployable)
        {
            predecessors?.Unavailable(path, $"ETL package {files[path].Object.Name} is not deployable ({reason})");
        }

        var existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Covers the databases of both own and declaring packages, deduplicated
        // case-insensitively, so "DB1" and "db1" are listed once.
        var databases = deployed.Concat(plan.DeclaringPaths).Select(path => files[path].Object.Database).Distinct(StringComparer.OrdinalIgnoreCase);

        foreach (var database in databases)
        {
            var listed = await etlExecutor.ListTasksAsync(options.CredentialsId, database, cancellationToken);

            // A listing failure in any one database abandons placeholder creation: every declaring
            // path is marked unavailable and no temporary folder is created.
            if (!listed.TryRead(out var tasks, out var error))
            {
                Logger.LogWarning("Could not list the tasks of {Database}, so no placeholder is created for the ETL graphs linked across packages: {Error}", database, error.Message);

                foreach (var path in plan.DeclaringPaths)
                {
                    predecessors?.Unavailable(path, $"the tasks of {database} could not be listed ({error.Message})");
                }

                return predecessors;
            }

            // Task names are normalized through TaskKey so they compare with the plan's keys.
            existing.UnionWith(tasks.Select(task => placeholders.TaskKey(task.Name)));
        }

        predecessors?.Exist(existing);

        // The N format gives 32 hex digits without hyphens, so each run gets its own folder.
        var directory = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), $"scai-etl-placeholders-{Guid.NewGuid():N}");
        fileSystem.Directory.CreateDirectory(directory);

        try
        {
            // Drops built pairs whose path is not among the read files, then numbers the rest in
            // order.
            var built = plan.BuildWithKeys(existing, options.EtlCrossPackagePlaceholders)
                .Where(pair => files.ContainsKey(pair.Key))
                .Select((pair, index) => (pair, index));

            foreach (var ((path, (placeholderSql, taskKeys)), index) in built)
            {
                var (package, packageSql) = files[path];
                // The index prefix keeps script names distinct when two paths share a file name,
                // e.g. "0-pkg.sql" and "1-pkg.sql".
                var script = fileSystem.Path.Combine(directory, $"{index}-{fileSystem.Path.GetFileName(path)}");

                await fileSystem.File.WriteAllTextAsync(script, placeholderSql, cancellationToken);
                Logger.LogInformation("Creating placeholder tasks of ETL package {Name} named by another package's linked graph", package.Name);

                var created = await DeployBoundOrchestrationSqlAsync(options.CredentialsId, packageSql, ResolvePackageSchema(package.Schema, options.DatabaseBindings, aimDatabase), script, cancellationToken, null, options.EtlWarehouse, null, options.DatabaseBindings, aimDatabase, options.IdentityBindings);

                if (!created.Ok)
                {
                    Logger.LogWarning("Placeholder tasks of ETL package {Name} were not created: {Error}", package.Name, created.Error?.Message);
                    predecessors?.Unavailable(path, $"the placeholder tasks of ETL package {package.Name} were not created ({created.Error?.Message})");
                }
                else
                {
                    // Only after a successful deployment are the script's task keys recorded as
                    // existing.
                    predecessors?.Exist(taskKeys);
                }
            }

            // Runs for every declaring path of the plan once all scripts have been attempted.
            foreach (var path in plan.DeclaringPaths)
            {
                predecessors?.Unavailable(path, $"ETL package {files[path].Object.Name} is not deployed and the task is not in the generated multi-line form a placeholder is written from");
            }
        }
        finally
        {
            // Only IO and access failures are caught and logged, so cleanup does not replace the
            // method's result or an exception from the try block.
            try
            {
                fileSystem.Directory.Delete(directory, true);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                Logger.LogWarning(exception, "Could not remove the placeholder task files at {Directory}", directory);
            }
        }

        return predecessors;
    }
}
