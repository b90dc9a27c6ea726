/*
 * Validates the settings for a new sandbox instance, sends the built request to the sandbox
 * service, and reports the outcome either as the JSON envelope result or as a console field table
 * with a hint for the instance type. Execution first needs resolved Snowflake credentials. A
 * catalog base can then fill in the image, type, port, volume, bridge image and compute pool by
 * writing them back into the settings. TryBuildRequest then checks those settings in order and
 * stops at the first failure. It normalizes the type, rejects flags that belong to another type,
 * derives database and schema, and checks every identifier. Linux instances get a port, volume and
 * environment shape from TryBuildLinuxShape, and secrets are read from named environment variables
 * or generated.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

/// <summary>
/// Creates a sandbox service instance. Every identifier is validated before the
/// request is built.
/// </summary>
public class SandboxInstanceCreateCommand(
    CommandDependencies dependencies,
    ISandboxInstanceService sandboxService) : SandboxInstanceCommandBase<SandboxInstanceCreateSettings>(dependencies)
{
    private readonly ISandboxInstanceService _sandboxService = sandboxService;

    protected override string CommandName => "SandboxInstanceCreate";

    // `qa6` opts the instance onto the TEST instance family.
    protected override object GetTelemetryPayloadForStartedEvent(SandboxInstanceCreateSettings settings) =>
        new
        {
            type = SandboxInstanceType.Normalize(settings.Type),
            qa6 = settings.Qa6,
            externalAccess = !string.IsNullOrWhiteSpace(settings.ExternalAccessIntegration),
        };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SandboxInstanceCreateSettings settings,
        CancellationToken cancellationToken)
    {
        var credentials = ResolvedSnowflakeCredentials;
        if (credentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // A base resolves to its own image, so an explicit image alongside it would be ambiguous.
        if (!string.IsNullOrWhiteSpace(settings.Base) && !string.IsNullOrWhiteSpace(settings.Image))
        {
            return Invalid("--base and --image cannot be used together.");
        }

        if (!string.IsNullOrWhiteSpace(settings.Base))
        {
            var catalog = await _sandboxService.ResolveCatalogImageAsync(
                credentials,
                settings.Base,
                settings.Database,
                settings.Schema,
                cancellationToken);
            if (!catalog.TryRead(out var catalogImage, out var catalogError))
            {
                return Result.Failure(catalogError);
            }

            // The catalog values are written into the caller's settings object, which is how
            // TryBuildRequest sees them.
            settings.Image = catalogImage.Image;
            settings.Type = catalogImage.Type;
            // Only linux catalog images supply a port and volume. For other types, any user-given
            // port or volume stays set and is later rejected by LinuxOnlyFlag.
            if (catalogImage.Type == "linux")
            {
                // base: supplies the port and the keyed volume.
                settings.Port = catalogImage.Base.Port;
                settings.Volume = catalogImage.Base.Volume;
            }

            // The ??= operators let an explicit --bridge-image or --compute-pool win over the
            // catalog value. For example, a base named "my-db" yields the pool SCAI_MY_DB_CP.
            settings.BridgeImage ??= catalogImage.BridgeImage;
            settings.ComputePool ??= "SCAI_" + catalogImage.Base.Name.Replace('-', '_').ToUpperInvariant() + "_CP";
            // A missing bridge image only prints a warning, and the create still goes ahead.
            if (settings.BridgeImage is null)
            {
                Console.MarkupLine(ConsoleFormatters.Dim(
                    "No aim-sandbox-bridge tag in the image repository: the instance starts without a bridge, so probe and query will fail."));
            }
        }

        // On failure the Result already carries the message, so it is returned unchanged.
        if (!TryBuildRequest(settings, out var request, out var validationError))
        {
            return validationError;
        }

        var outcomeResult = await _sandboxService.CreateAsync(credentials, request, cancellationToken);
        if (!outcomeResult.TryRead(out var outcome, out var error))
        {
            return Result.Failure(error);
        }

        // In JSON mode the outcome object is the whole result, and no table or hint is printed.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(outcome);
            return Result.Success();
        }

        // Bridge is null for every type except windows-ssis. For windows-ssis, an empty
        // BridgeService is shown as absent.
        WriteFields("Sandbox instance", [
            ("Action", outcome.Action),
            ("Type", outcome.Type),
            ("Service", outcome.Service),
            ("Bridge", outcome.Type == "windows-ssis"
                ? outcome.BridgeService.Length > 0 ? outcome.BridgeService : "absent (bridge image unavailable)"
                : null),
            ("Compute pool", outcome.ComputePool + (outcome.PoolCreated ? " (created)" : string.Empty)),
            ("Instance family", outcome.InstanceFamily),
            ("KVM", outcome.Kvm ? "Y" : "N"),
            ("Network", outcome.Network),
            ("Private DNS", outcome.PrivateDns),
            ("Port", outcome.Port.ToString(CultureInfo.InvariantCulture)),
        ]);

        Console.Spacing();
        // "resumed" is matched first, so a resumed instance gets that message whatever its type.
        // The last arm covers windows-ssis and any other type.
        var message = outcome.Action switch
        {
            "resumed" =>
                "Resumed a paused instance this CLI owns. The block volume was kept, so it does not initialize again.",
            _ when outcome.Type == "oracle" =>
                "Cold Oracle start is minutes: the first start creates the database on the block volume (budget up to 10 minutes). " +
                "Connect to FREEPDB1 on port 1521 from inside the account. " +
                "Run 'scai sandbox instance pause' when finished so the next create resumes this volume.",
            _ when outcome.Type == "linux" =>
                $"The database initializes on the block volume on first start (minutes). Port {outcome.Port} is private to the account. " +
                "Ready means the container status is READY in 'scai sandbox instance list'. Run 'scai sandbox instance pause' when finished so the next start resumes this volume.",
            _ =>
                "Cold Windows boot is not seconds. With KVM and passt the SSIS proxy was ready in about a minute; without KVM it took about 12 minutes. Endpoints are private; reach SQL and SSIS through the bridge. Run 'scai sandbox instance pause' when finished so the next create resumes this disk.",
        };
        Console.MarkupLine(ConsoleFormatters.Dim(message));
        return Result.Success();
    }

    /// <summary>
    /// Returns true with a non-null request, or false with failure set by the first check that
    /// fails. failure starts as success so every true return carries a success result.
    /// </summary>
    internal static bool TryBuildRequest(
        SandboxInstanceCreateSettings settings,
        [NotNullWhen(true)] out SandboxInstanceCreateRequest? request,
        out Result failure)
    {
        request = null;
        failure = Result.Success();

        // Normalize returns null for a type it does not recognise, and that is reported with the
        // accepted list.
        var type = SandboxInstanceType.Normalize(settings.Type);
        if (type is null)
        {
            failure = Invalid("--type must be one of: "
                + string.Join(", ", SandboxInstanceType.All) + ".");
            return false;
        }

        // Type decides which flags mean anything; a flag outside that universe
        // belongs to the other arm, and silently ignoring it runs a different
        // image than the reader asked for.
        var windowsOnly = type != "windows-ssis";
        if (windowsOnly && settings.Qa6)
        {
            failure = Invalid($"--qa6 selects the KVM Windows shape; {type} is a plain Linux container and does not use it.");
            return false;
        }

        if (windowsOnly && WindowsOnlyFlag(settings) is { } mismatch)
        {
            failure = Invalid($"--type {type} does not use {mismatch}.");
            return false;
        }

        SandboxLinuxShape? linuxShape = null;
        // Linux gets its shape built here. Every other type, windows-ssis included, must not carry
        // the Linux-only flags.
        if (type == "linux")
        {
            if (!TryBuildLinuxShape(settings, out linuxShape, out failure))
            {
                return false;
            }
        }
        else if (LinuxOnlyFlag(settings) is { } linuxMismatch)
        {
            failure = Invalid($"--type {type} does not use {linuxMismatch}; it is for --type linux.");
            return false;
        }

        // The main image is always validated. The bridge image is validated for windows-ssis, and
        // for other types only when one was given.
        var imageError = SandboxInstanceSql.ValidateImage(settings.Image)
                         ?? (windowsOnly && settings.BridgeImage is null
                             ? null
                             : SandboxInstanceSql.ValidateImage(settings.BridgeImage));
        if (string.IsNullOrWhiteSpace(settings.Name) || string.IsNullOrWhiteSpace(settings.ComputePool))
        {
            failure = Invalid("--name and --compute-pool are required.");
            return false;
        }

        // Because the name and pool are checked first, a missing name is reported before a bad
        // image.
        if (imageError is not null || settings.Image is null)
        {
            failure = Invalid("--image/--bridge-image: " + (imageError ?? "image is required") + ".");
            return false;
        }

        var raw = settings.Name.Trim();
        // The raw, trimmed name may be qualified, so its location is checked against --database
        // and --schema before it is split.
        var locationError = SandboxInstanceSql.LocationConflict(raw, settings.Database, settings.Schema);
        if (locationError is not null)
        {
            failure = Invalid(locationError);
            return false;
        }

        var imageInSchema = SandboxInstanceSql.ImageLocation(settings.Image);
        var parts = SandboxInstanceSql.SplitName(raw, settings.Database, settings.Schema);
        // Database and schema come from the split name first, then from the image's location, and
        // otherwise fall back to empty. Both are uppercased.
        var database = (parts.Database ?? imageInSchema?.Database ?? string.Empty).ToUpperInvariant();
        var schema = (parts.Schema ?? imageInSchema?.Schema ?? string.Empty).ToUpperInvariant();

        // Default family: CPU_X64_S when windowsOnly is true; for windows-ssis, TEST with --qa6
        // and CPU_X64_M without. For example, windows-ssis with --qa6 and no --instance-family
        // gets TEST and passes the next two checks.
        var defaultFamily = windowsOnly ? "CPU_X64_S" : settings.Qa6 ? "TEST" : "CPU_X64_M";
        var instanceFamily = (settings.InstanceFamily ?? defaultFamily).ToUpperInvariant();
        if (settings.Qa6 && instanceFamily != "TEST")
        {
            failure = Invalid($"--qa6 runs on the TEST instance family; drop --instance-family {instanceFamily}.");
            return false;
        }

        if (windowsOnly && instanceFamily == "TEST")
        {
            failure = Invalid($"{type} does not need the TEST KVM family; use a CPU_X64_* family.");
            return false;
        }

        // Database, schema and family are checked after uppercasing. Name and pool are checked as
        // given and only uppercased when the request is built.
        foreach (var (flag, name) in new[]
                 {
                     ("--name", parts.Name), ("--compute-pool", settings.ComputePool),
                     ("--database", database), ("--schema", schema), ("--instance-family", instanceFamily),
                 })
        {
            if (!SandboxInstanceSql.IsValidIdentifier(name))
            {
                failure = Invalid($"{flag} must be an unquoted Snowflake identifier: '{name}'.");
                return false;
            }
        }

        // The protection check runs only after the identifiers are valid, on the uppercased
        // database and schema.
        if (SandboxInstanceSql.IsProtectedQualificationService(database, schema, parts.Name)
            || SandboxInstanceSql.IsProtectedQualificationPool(settings.ComputePool))
        {
            failure = Invalid("AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool SSIS_QA6_1027_TEST_CP are protected. scai will not create, pause, or delete them.");
            return false;
        }

        // These two flags are optional, so null skips validation and stays null in the request.
        foreach (var (flag, identifier) in new[]
                 {
                     ("--external-access-integration", settings.ExternalAccessIntegration),
                     ("--bridge-warehouse", settings.BridgeWarehouse),
                 })
        {
            if (identifier is not null && !SandboxInstanceSql.IsValidIdentifier(identifier))
            {
                failure = Invalid($"{flag} must be an unquoted Snowflake identifier: '{identifier}'.");
                return false;
            }
        }

        // An omitted --max-nodes defaults to 4. Any value outside 1 to 10 is rejected.
        var maxNodes = settings.MaxNodes ?? 4;
        if (maxNodes is < 1 or > 10)
        {
            failure = Invalid("--max-nodes must be between 1 and 10.");
            return false;
        }

        string? cloneOf = null;
        if (!string.IsNullOrWhiteSpace(settings.FromSnapshot))
        {
            // Only one or three dot-separated parts are accepted, so "A.B" fails. A single part is
            // placed in the instance's own location: "snap" with database DB and schema S gives
            // "DB.S.SNAP".
            var parsed = settings.FromSnapshot.Trim().ToUpperInvariant().Split('.');
            if (parsed.Length is not (1 or 3) || !parsed.All(SandboxInstanceSql.IsValidIdentifier))
            {
                failure = Invalid("--from-snapshot must be NAME or DB.SCHEMA.NAME with unquoted identifiers.");
                return false;
            }

            cloneOf = parsed.Length == 3
                ? string.Join('.', parsed)
                : $"{database}.{schema}.{parsed[0]}";
        }

        string? proxyTokenFrom = null;
        if (!string.IsNullOrWhiteSpace(settings.ProxyTokenFrom))
        {
            // A proxy token source is only meaningful for a clone. It also excludes
            // --proxy-token-env because both set the same token.
            if (cloneOf is null)
            {
                failure = Invalid("--proxy-token-from only applies to a clone; pass --from-snapshot too.");
                return false;
            }

            if (settings.ProxyTokenEnv is not null)
            {
                failure = Invalid("--proxy-token-from and --proxy-token-env set the same token; pass only one.");
                return false;
            }

            // This follows the same one-or-three-part rule and qualification as --from-snapshot.
            var parsed = settings.ProxyTokenFrom.Trim().ToUpperInvariant().Split('.');
            if (parsed.Length is not (1 or 3) || !parsed.All(SandboxInstanceSql.IsValidIdentifier))
            {
                failure = Invalid("--proxy-token-from must be NAME or DB.SCHEMA.NAME with unquoted identifiers.");
                return false;
            }

            proxyTokenFrom = parsed.Length == 3
                ? string.Join('.', parsed)
                : $"{database}.{schema}.{parsed[0]}";
        }

        // Because of ||, the proxy token is only read when the SQL password succeeded, and failure
        // then holds the error of whichever read failed.
        if (!TryReadSecret(settings.SqlPasswordEnv, out var sqlPassword, out failure)
            || !TryReadSecret(settings.ProxyTokenEnv, out var proxyToken, out failure))
        {
            return false;
        }

        // Name and pool are uppercased only here. A missing bridge image is sent as an empty
        // string.
        request = new SandboxInstanceCreateRequest(
            new SandboxInstanceDefinition(database, schema, parts.Name.ToUpperInvariant(), settings.ComputePool.ToUpperInvariant()),
            settings.Image,
            settings.BridgeImage ?? string.Empty,
            instanceFamily,
            maxNodes,
            settings.Qa6,
            settings.ExternalAccessIntegration?.ToUpperInvariant(),
            settings.BridgeWarehouse?.ToUpperInvariant(),
            sqlPassword,
            proxyToken,
            type,
            cloneOf,
            linuxShape,
            settings.KeepPoolResumed,
            proxyTokenFrom);
        return true;
    }

    /// <summary>
    /// Builds the port, volume and environment for a linux instance. Explicit flags win over the
    /// docker-compose.yml read from --recipe.
    /// </summary>
    private static bool TryBuildLinuxShape(
        SandboxInstanceCreateSettings settings,
        [NotNullWhen(true)] out SandboxLinuxShape? shape,
        out Result failure)
    {
        shape = null;
        failure = Result.Success();

        // --recipe points at a platform directory; its docker-compose.yml supplies the
        // port and volume defaults. Explicit --port/--volume still win.
        SandboxComposeService? compose = null;
        if (!string.IsNullOrWhiteSpace(settings.Recipe))
        {
            var directory = settings.Recipe.Trim();
            if (!Directory.Exists(directory))
            {
                failure = Invalid("--recipe must be a local platform directory: '" + directory + "'.");
                return false;
            }

            // Reading the compose file can succeed yet yield no service, which gets its own error
            // below.
            if (!SandboxImagePlanner.ReadCompose(directory).TryRead(out compose, out var composeError))
            {
                failure = Result.Failure(composeError);
                return false;
            }

            if (compose is null)
            {
                failure = Invalid("--recipe '" + directory + "' has no docker-compose.yml service.");
                return false;
            }
        }

        var port = settings.Port ?? compose?.Port;
        var volume = !string.IsNullOrWhiteSpace(settings.Volume) ? settings.Volume.Trim() : compose?.VolumePath;
        // The pattern matches a port that is missing or outside 1 to 65535.
        if (port is null or < 1 or > 65535)
        {
            failure = Invalid("--type linux needs --port (1-65535) or a --recipe whose docker-compose.yml publishes one.");
            return false;
        }

        // The volume must be absolute and must not break the dollar quoting. It also rejects
        // whitespace, quotes and ':', the last of which would split a volume spec.
        if (volume is null || !volume.StartsWith('/') || SandboxInstanceSql.BreaksDollarQuote(volume)
            || volume.Any(c => char.IsWhiteSpace(c) || c is '"' or '\'' or ':'))
        {
            failure = Invalid("--type linux needs --volume /absolute/path or a --recipe with a named volume.");
            return false;
        }

        // Compose variables whose name contains PASSWORD become secret keys and their values are
        // dropped. The rest are kept as plain environment.
        var environment = new List<KeyValuePair<string, string>>();
        var secretKeys = new List<string>();
        foreach (var pair in compose?.Environment ?? [])
        {
            if (pair.Key.Contains("PASSWORD", StringComparison.OrdinalIgnoreCase))
            {
                secretKeys.Add(pair.Key);
                continue;
            }

            environment.Add(pair);
        }

        foreach (var flag in settings.Env ?? [])
        {
            // separator <= 0 rejects both a missing '=' and an empty key such as "=x". Only the
            // first '=' splits, so "A=b=c" gives key A and value "b=c". The key is trimmed but the
            // value is not.
            var separator = flag.IndexOf('=');
            if (separator <= 0)
            {
                failure = Invalid("--env must be KEY=VALUE: '" + flag + "'.");
                return false;
            }

            var key = flag[..separator].Trim();
            if (key.Contains("PASSWORD", StringComparison.OrdinalIgnoreCase))
            {
                failure = Invalid("--env " + key + ": passwords are not passed on the command line; use --sql-password-env.");
                return false;
            }

            // A later --env replaces any earlier entry, from compose or a previous flag, with
            // exactly the same key, compared case-sensitively.
            environment.RemoveAll(existing => existing.Key.Equals(key, StringComparison.Ordinal));
            environment.Add(new KeyValuePair<string, string>(key, flag[(separator + 1)..]));
        }

        // Both plain and secret keys must be unquoted identifiers without '$'.
        var badKey = environment.Select(pair => pair.Key)
            .Concat(secretKeys)
            .FirstOrDefault(key => !SandboxInstanceSql.IsValidIdentifier(key) || key.Contains('$'));
        if (badKey is not null)
        {
            failure = Invalid("environment variable name is not supported: '" + badKey + "'.");
            return false;
        }

        // Env values travel as Snowflake dollar-quoted strings: $$ would end the literal and inject SQL.
        var badValue = environment.FirstOrDefault(pair => SandboxInstanceSql.BreaksDollarQuote(pair.Value)).Key;
        if (!string.IsNullOrEmpty(badValue))
        {
            failure = Invalid("environment variable " + badValue + " must not contain '$$'.");
            return false;
        }

        shape = new SandboxLinuxShape(port.Value, volume, environment, secretKeys);
        return true;
    }

    /// <summary>
    /// Returns the first Linux-only flag that is set, in this order. An empty --env array does not
    /// count.
    /// </summary>
    private static string? LinuxOnlyFlag(SandboxInstanceCreateSettings settings) =>
        settings.Recipe is not null ? "--recipe"
        : settings.Port is not null ? "--port"
        : settings.Volume is not null ? "--volume"
        : (settings.Env is { Length: > 0 } ? "--env" : null);

    /// <summary>
    /// Returns the first Windows-only flag that is set, in this order.
    /// </summary>
    private static string? WindowsOnlyFlag(SandboxInstanceCreateSettings settings) =>
        settings.ExternalAccessIntegration is not null ? "--external-access-integration"
        : settings.ProxyTokenEnv is not null ? "--proxy-token-env"
        : settings.ProxyTokenFrom is not null ? "--proxy-token-from"
        : null;

    /// <summary>
    /// An unnamed variable yields a generated secret of 64 hex characters from two GUIDs. A named
    /// variable that is unset reads as an empty string and is then validated like any other value.
    /// Failure reports SBX0007 with the variable name.
    /// </summary>
    private static bool TryReadSecret(string? environmentVariable, out string value, out Result failure)
    {
        failure = Result.Success();
        if (string.IsNullOrWhiteSpace(environmentVariable))
        {
            value = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            return true;
        }

        value = Environment.GetEnvironmentVariable(environmentVariable) ?? string.Empty;
        if (SandboxInstanceSql.IsValidSecretValue(value))
        {
            return true;
        }

        failure = Result.Failure("SBX0007", ("name", environmentVariable));
        return false;
    }
}
