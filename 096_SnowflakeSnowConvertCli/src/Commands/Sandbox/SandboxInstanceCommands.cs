/*
 * Six console commands act on sandbox instances through ISandboxInstanceService: list, pause,
 * delete, snapshot, query and run a package. Every command first requires resolved Snowflake
 * credentials. All but the list command then resolve a database, schema and name target through
 * the shared base class. Each command calls the service and unwraps the outcome with TryRead, so a
 * service error becomes Result.Failure and bad input becomes Invalid. On success it either stores
 * the value in the JSON envelope or prints a header, table or label/value fields. The snapshot and
 * package commands validate their options in static helpers before any service call, and both have
 * internal hooks that set a connection and run the command directly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.Json;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

public sealed class SandboxInstanceListCommand : SandboxInstanceCommandBase<SandboxInstanceListSettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstanceListCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstanceList";

    /// <summary>
    /// Lists instances matching a filter built from the options, and renders them as a JSON
    /// collection or as a console table.
    /// </summary>
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstanceListSettings settings, CancellationToken cancellationToken)
    {
        // Returning Invalid here means no service call is attempted without a resolved connection;
        // every command in this file starts with the same guard.
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // The null-conditional Trim keeps an omitted option null, but a whitespace-only value
        // becomes an empty string rather than null.
        var filter = new SandboxInstanceListFilter(settings.Name?.Trim(), settings.ComputePool?.Trim(), settings.All);
        var listing = await _sandboxService.ListAsync(ResolvedSnowflakeCredentials, filter, cancellationToken);
        if (!listing.TryRead(out var entries, out var error))
        {
            return Result.Failure(error);
        }

        // In JSON mode the entries become the whole result and the console header, empty-list hint
        // and table are all skipped.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new JsonCollectionResult<IReadOnlyList<SandboxInstanceListEntry>>(entries));
            return Result.Success();
        }

        this.Console.Header("Sandbox instances");
        // The hint names --all, --name and --compute-pool as the ways to see services beyond those
        // it describes as created by scai.
        if (entries.Count == 0)
        {
            this.Console.MarkupLine(
                ConsoleFormatters.Dim(
                    "No sandbox instances created by scai. Pass --all, --name or --compute-pool to see other services."));
            return Result.Success();
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Service")
            .AddColumn("Role")
            .AddColumn("Status")
            .AddColumn("Containers")
            .AddColumn("Compute pool")
            .AddColumn("Owned by scai");
        foreach (var entry in entries)
        {
            // A status error replaces the container list; otherwise each container is shown as
            // name=status, for example "web=READY, proxy=PENDING".
            var containers = entry.StatusError is null
                ? string.Join(", ", entry.Containers.Select(c => c.ContainerName + "=" + c.Status))
                : entry.StatusError;
            // Service data is escaped because Spectre treats square brackets as markup; the last
            // cell is a fixed yes/no and needs no escaping.
            table.AddRow(
                entry.Service.EscapeMarkup(),
                entry.Role.EscapeMarkup(),
                entry.Status.EscapeMarkup(),
                containers.EscapeMarkup(),
                $"{entry.ComputePool} ({entry.PoolState ?? "?"}, {entry.PoolInstanceFamily ?? "?"}, max {entry.PoolMaxNodes?.ToString() ?? "?"})".EscapeMarkup(),
                (entry.Owned ? "yes" : "no"));
        }

        this.Console.Write(table);
        return Result.Success();
    }
}

public sealed class SandboxInstancePauseCommand : SandboxInstanceCommandBase<SandboxInstancePauseSettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstancePauseCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstancePause";

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstancePauseSettings settings, CancellationToken cancellationToken)
    {
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // TryResolveTarget yields either the database, schema and name, or an already built
        // Invalid result that is returned as is.
        if (!TryResolveTarget(settings, out var target, out var invalid))
        {
            return invalid;
        }

        var outcome = await _sandboxService.PauseAsync(ResolvedSnowflakeCredentials,
            target.Database, target.Schema, target.Name, cancellationToken);
        if (!outcome.TryRead(out var paused, out var error))
        {
            return Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(paused);
            return Result.Success();
        }

        // Without JSON output the paused service, its bridge service, the pool and the pool note
        // are shown as label/value rows.
        WriteFields("Sandbox instance paused",
            ("Service", paused.Service), ("Bridge", paused.BridgeService),
            ("Compute pool", paused.ComputePool), ("Pool", paused.PoolNote));
        return Result.Success();
    }
}

public sealed class SandboxInstanceDeleteCommand : SandboxInstanceCommandBase<SandboxInstanceDeleteSettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstanceDeleteCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstanceDelete";

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstanceDeleteSettings settings, CancellationToken cancellationToken)
    {
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        if (!TryResolveTarget(settings, out var target, out var invalid))
        {
            return invalid;
        }

        var outcome = await _sandboxService.DeleteAsync(ResolvedSnowflakeCredentials,
            target.Database, target.Schema, target.Name, cancellationToken);
        if (!outcome.TryRead(out var deleted, out var error))
        {
            return Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(deleted);
            return Result.Success();
        }

        // The Pool row shows "dropped" only when the pool itself was dropped, otherwise the
        // service's note; absent secret and snapshot notes print as "-".
        WriteFields("Sandbox instance delete",
            ("Action", deleted.Action), ("Service", deleted.Service),
            ("Dropped", string.Join(", ", deleted.Dropped)),
            ("Pool", deleted.PoolDropped ? "dropped" : deleted.PoolNote),
            ("Proxy secret", deleted.ProxySecretNote ?? "-"),
            ("Backup snapshot", deleted.BackupSnapshotNote ?? "-"));
        return Result.Success();
    }
}

public sealed class SandboxInstanceSnapshotCommand : SandboxInstanceCommandBase<SandboxInstanceSnapshotSettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstanceSnapshotCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstanceSnapshot";

    /// <summary>
    /// Marks a connection as resolved with the given credentials so a test run passes the
    /// credentials guard in ExecuteCommandAsync.
    /// </summary>
    internal void UseCredentialsForTest(Snowflake.SnowConvert.Jobs.Services.Credentials.Models.BaseSnowflakeCredentials credentials)
    {
        SetResolvedSnowflakeConnection("test-connection", true, credentials);
    }

    /// <summary>
    /// Lets tests call the protected ExecuteCommandAsync directly, without going through the base
    /// command's own execution path.
    /// </summary>
    internal Task<Result> ExecuteForTestAsync(CommandContext context,
        SandboxInstanceSnapshotSettings settings, CancellationToken cancellationToken)
    {
        return ExecuteCommandAsync(context, settings, cancellationToken);
    }

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstanceSnapshotSettings settings, CancellationToken cancellationToken)
    {
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        if (!TryResolveTarget(settings, out var target, out var invalid))
        {
            return invalid;
        }

        // Mode is checked after the target, so a bad target is reported before a bad option
        // combination.
        if (!TryValidateMode(settings, out var modeInvalid))
        {
            return modeInvalid;
        }

        // TryValidateMode guarantees exactly one of drop, list and create is set, so these
        // branches never compete. The drop branch returns the service Result as is, with no JSON
        // or console output here.
        if (!string.IsNullOrWhiteSpace(settings.Drop))
        {
            return await _sandboxService.DropSnapshotAsync(ResolvedSnowflakeCredentials,
                target.Database, target.Schema, settings.Drop.Trim(), cancellationToken);
        }

        if (settings.List)
        {
            var listing = await _sandboxService.ListSnapshotsAsync(ResolvedSnowflakeCredentials,
                target.Database, target.Schema, cancellationToken);
            if (!listing.TryRead(out var snapshots, out var error))
            {
                return Result.Failure(error);
            }

            if (JsonEnvelope.IsActive)
            {
                // Snapshot names are wrapped as an items result in JSON mode, or joined with ", "
                // on the console.
                JsonEnvelope.SetResult(new JsonItemsResult<IReadOnlyList<string>>(snapshots));
            }
            else
            {
                WriteFields("Sandbox snapshots", ("Snapshots", string.Join(", ", snapshots)));
            }

            return Result.Success();
        }

        // Create mode is the only remaining case, so As is non-empty here; it is trimmed and
        // upper-cased, so " snap_1 " is sent as "SNAP_1".
        var asName = (settings.As ?? string.Empty).Trim().ToUpperInvariant();
        var outcome = await _sandboxService.CreateSnapshotAsync(ResolvedSnowflakeCredentials,
            target.Database, target.Schema, target.Name, asName, settings.KeepSuspended,
            cancellationToken);
        if (!outcome.TryRead(out var created, out var createError))
        {
            return Result.Failure(createError);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(created);
        }
        else
        {
            WriteFields("Sandbox snapshot", ("Snapshot", created.Snapshot),
                ("Service", created.Service), ("Source state", created.KeptSuspended ? "suspended" : "resumed"));
        }

        return Result.Success();
    }

    /// <summary>
    /// Counts the selected modes: --as X with --list gives 2 and no option gives 0, and both fail.
    /// A whitespace-only --as or --drop counts as absent. failure starts as Success so the out
    /// value is set on the success path too.
    /// </summary>
    internal static bool TryValidateMode(SandboxInstanceSnapshotSettings settings, out Result failure)
    {
        failure = Result.Success();
        var asName = settings.As?.Trim();
        var createMode = !string.IsNullOrEmpty(asName);
        var dropMode = !string.IsNullOrWhiteSpace(settings.Drop);
        var modes = (createMode ? 1 : 0) + (settings.List ? 1 : 0) + (dropMode ? 1 : 0);
        if (modes != 1)
        {
            failure = Invalid("Pass exactly one of --as, --list, or --drop.");
            return false;
        }

        // --keep-suspended is passed only to CreateSnapshotAsync, so it is rejected with --list or
        // --drop.
        if (settings.KeepSuspended && !createMode)
        {
            failure = Invalid("--keep-suspended only applies with --as.");
            return false;
        }

        // The identifier check runs on the trimmed value before upper-casing; the non-null
        // assertion holds because createMode implies a non-empty asName.
        if (createMode && !SandboxInstanceSql.IsValidIdentifier(asName!))
        {
            failure = Invalid("--as must be an unquoted snapshot identifier.");
            return false;
        }

        return true;
    }
}

public sealed class SandboxInstanceQueryCommand : SandboxInstanceCommandBase<SandboxInstanceQuerySettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstanceQueryCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstanceQuery";

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstanceQuerySettings settings, CancellationToken cancellationToken)
    {
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        if (!TryResolveTarget(settings, out var target, out var invalid))
        {
            return invalid;
        }

        // SQL is required and is trimmed before it is sent; the target's Base option is passed
        // along unchanged.
        if (string.IsNullOrWhiteSpace(settings.Sql))
        {
            return Invalid("--sql is required.");
        }

        var outcome = await _sandboxService.QueryAsync(ResolvedSnowflakeCredentials,
            target.Database, target.Schema, target.Name, settings.Base, settings.Sql.Trim(),
            null, cancellationToken);
        if (!outcome.TryRead(out var queried, out var error))
        {
            return Result.Failure(error);
        }

        return WriteOutcome(queried);
    }

    /// <summary>
    /// Kept internal so the output step can be exercised on its own. Ports use the invariant
    /// culture, and a missing package-proxy port is passed to WriteFields as null.
    /// </summary>
    internal Result WriteOutcome(SandboxQueryOutcome outcome)
    {
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(outcome);
            return Result.Success();
        }

        WriteFields("Sandbox query",
            ("Service", outcome.Service), ("Engine", outcome.Engine),
            ("Port", outcome.Port.ToString(CultureInfo.InvariantCulture)),
            ("Package proxy", outcome.SsisPort?.ToString(CultureInfo.InvariantCulture)),
            ("Status", outcome.Status), ("Result", outcome.Result), ("Record", outcome.RecordPath));
        return Result.Success();
    }
}

public sealed class SandboxInstancePackageCommand : SandboxInstanceCommandBase<SandboxInstancePackageSettings>
{
    private readonly ISandboxInstanceService _sandboxService;

    public SandboxInstancePackageCommand(CommandDependencies dependencies,
        ISandboxInstanceService sandboxService) : base(dependencies)
    {
        _sandboxService = sandboxService;
    }

    protected override string CommandName => "SandboxInstancePackage";

    internal void UseCredentialsForTest(Snowflake.SnowConvert.Jobs.Services.Credentials.Models.BaseSnowflakeCredentials credentials)
    {
        SetResolvedSnowflakeConnection("test-connection", true, credentials);
    }

    internal Task<Result> ExecuteForTestAsync(CommandContext context,
        SandboxInstancePackageSettings settings, CancellationToken cancellationToken)
    {
        return ExecuteCommandAsync(context, settings, cancellationToken);
    }

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context,
        SandboxInstancePackageSettings settings, CancellationToken cancellationToken)
    {
        if (ResolvedSnowflakeCredentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        if (!TryResolveTarget(settings, out var target, out var invalid))
        {
            return invalid;
        }

        // TryBuildRequest reports a plain message, which is wrapped in Invalid here, so every
        // option problem is caught before any service call.
        if (!TryBuildRequest(settings, out var request, out var building))
        {
            return Invalid(building);
        }

        var outcome = await _sandboxService.PackageAsync(ResolvedSnowflakeCredentials,
            target.Database, target.Schema, target.Name, settings.Base, request,
            null, cancellationToken);
        if (!outcome.TryRead(out var run, out var error))
        {
            return Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(run);
            return Result.Success();
        }

        WriteFields("Sandbox package",
            ("Service", run.Service),
            ("Package proxy", run.SsisPort?.ToString(CultureInfo.InvariantCulture)),
            ("Job", run.JobId), ("Status", run.Status), ("Result", run.Result),
            ("Record", run.RecordPath));
        return Result.Success();
    }

    /// <summary>
    /// Checks run in order: package given and present, package name, the two JSON maps, the
    /// password check, then the file count and each input file. A failure returns the first problem
    /// found, and contents are read only after a file's own checks pass.
    /// </summary>
    internal static bool TryBuildRequest(SandboxInstancePackageSettings settings,
        [NotNullWhen(true)] out SandboxPackageRequest? request,
        [NotNullWhen(false)] out string? message)
    {
        request = null;
        if (string.IsNullOrWhiteSpace(settings.Package))
        {
            message = "--package is required.";
            return false;
        }

        var packagePath = settings.Package.Trim();
        if (!File.Exists(packagePath))
        {
            message = "--package file not found: " + packagePath;
            return false;
        }

        // With no --package-name the file name of the path is used, e.g. "pkgs/Load.dtsx" gives
        // "Load.dtsx". The name must end in .dtsx in any case, be at most 128 characters and use
        // ASCII letters, digits, '-', '.' and '_', so "My Pkg.dtsx" fails on the space.
        var packageName = string.IsNullOrWhiteSpace(settings.PackageName)
            ? Path.GetFileName(packagePath)
            : settings.PackageName.Trim();
        if (!packageName.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase) ||
            packageName.Length > 128 ||
            !packageName.All(c => char.IsAsciiLetterOrDigit(c) || c is '-' or '.' or '_'))
        {
            message = "--package-name must be a file name ending in .dtsx (letters, digits, '.', '_', '-'): '" +
                      packageName + "'.";
            return false;
        }

        // Short-circuit evaluation means --connections is not parsed when --parameters already
        // failed; message then comes from the failing call.
        if (!TryReadMap(settings.Parameters, "--parameters", out var parameters, out message) ||
            !TryReadMap(settings.Connections, "--connections", out var connections, out message))
        {
            return false;
        }

        // Parameters are scanned before connections, and the first value holding a
        // connection-string password wins. When nothing matches, FirstOrDefault gives a default
        // pair whose Key is null, so the pattern below does not match.
        var carries = parameters.Concat(connections)
            .FirstOrDefault(pair => SandboxInstanceSql.HasConnectionStringPassword(pair.Value)).Key;
        if (carries is { Length: > 0 })
        {
            message = "'" + carries + "' carries a password. The bridge job row is plain text; " +
                      "use integrated authentication or a connection without Password=/Pwd=.";
            return false;
        }

        // An absent --file list is treated as empty; up to 50 entries are accepted and 51 fails.
        var inputPaths = settings.Files ?? Array.Empty<string>();
        if (inputPaths.Length > 50)
        {
            message = $"--file was given {inputPaths.Length} times; at most " +
                      "50 files are allowed.";
            return false;
        }

        var inputs = new List<SandboxPackageFile>();
        // The name set is case-insensitive and seeded with the package name, so an input named
        // "load.DTSX" collides with a package named "Load.dtsx".
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { packageName };
        long totalBytes = 0;
        foreach (var id in inputPaths)
        {
            var fullPath = id.Trim();
            var info = new FileInfo(fullPath);
            if (!info.Exists)
            {
                message = "--file not found: " + fullPath;
                return false;
            }

            // 10485760 is 10 × 1024 × 1024 bytes per file. The running total is capped at
            // 52428800, which is 50 × 1024 × 1024, so five files of exactly 10 MB pass and a sixth
            // byte fails.
            if (info.Length > 10485760L)
            {
                message = $"--file {fullPath} is larger than 10 MB.";
                return false;
            }

            totalBytes += info.Length;
            if (totalBytes > 52428800L)
            {
                message = "--file inputs total more than 50 MB.";
                return false;
            }

            // info.Name drops the directory, so two inputs with the same file name in different
            // folders are rejected as duplicates.
            if (!names.Add(info.Name))
            {
                message = $"--file {fullPath}: another file or the package already uses the name {info.Name}.";
                return false;
            }

            // Each input is read in full as text and sent under its bare file name.
            inputs.Add(new SandboxPackageFile(info.Name, File.ReadAllText(fullPath)));
        }

        // The package body is read last, after every check has passed; message is cleared to
        // satisfy the NotNullWhen(false) contract.
        request = new SandboxPackageRequest(File.ReadAllText(packagePath), packageName,
            parameters, connections, inputs);
        message = null;
        return true;
    }

    /// <summary>
    /// Parses an optional JSON object of string values. Empty or whitespace input gives an empty
    /// map and success. A non-object root, a non-string value such as {"A":"1","B":2} (fails at B)
    /// or malformed JSON gives a message naming the option, with map set to null.
    /// </summary>
    private static bool TryReadMap(string? json, string option,
        [NotNullWhen(true)] out Dictionary<string, string>? map,
        [NotNullWhen(false)] out string? message)
    {
        // Keys are compared ordinally, so "Conn" and "conn" are kept as separate entries.
        map = new Dictionary<string, string>(StringComparer.Ordinal);
        message = null;
        if (string.IsNullOrWhiteSpace(json))
        {
            return true;
        }

        try
        {
            using var document = JsonDocument.Parse(json);
            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                map = null;
                message = option + " must be a JSON object of names to string values.";
                return false;
            }

            foreach (var pair in document.RootElement.EnumerateObject())
            {
                if (pair.Value.ValueKind != JsonValueKind.String)
                {
                    map = null;
                    message = option + " value for '" + pair.Name + "' must be a string.";
                    return false;
                }

                // Indexer assignment means a key repeated in the JSON keeps its last value instead
                // of throwing.
                map[pair.Name] = pair.Value.GetString() ?? string.Empty;
            }

            return true;
        }
        catch (JsonException error)
        {
            map = null;
            message = option + " is not valid JSON: " + error.Message;
            return false;
        }
    }
}
