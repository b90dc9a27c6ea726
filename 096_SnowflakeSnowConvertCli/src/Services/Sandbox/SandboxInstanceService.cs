/*
 * Manages sandbox services on Snowflake by issuing SQL through an IDbExecutor. It resolves a
 * catalog image, creates or resumes a sandbox with its compute pool, secrets and optional bridge,
 * and can list, pause, delete and snapshot sandboxes. It also runs SQL, health and package jobs
 * through the bridge's jobs table. Each public operation builds an executor from the credentials,
 * looks the service up by name, refuses the fixed protected names and any service whose row is not
 * marked owned, and then sends DDL built by SandboxInstanceSql. Errors come back as Result values
 * with SBX codes rather than exceptions; only OperationCanceledException gets past the catch
 * filters. Create records what it makes so a failed create can roll back objects not yet in use.
 * Pause and delete touch the compute pool only when it is owned and no other service still needs
 * it, and every wait and deadline goes through an injectable delay and clock.
 */
using System.Globalization;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Telemetry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Keeps no per-call state: each operation builds its executor from the credentials it is given.
/// The only fields are the executor provider, the logger and the optional delay and clock
/// overrides, so one instance can serve successive commands.
/// </summary>
public sealed class SandboxInstanceService : ISandboxInstanceService
{
    /// <summary>
    /// Source of every IDbExecutor. GetExecutorAsync asks it for one per connection string, so a
    /// bridge job that switches warehouse gets a different executor from the one used to look the
    /// service up.
    /// </summary>
    private readonly IExecutorProvider executorProvider;
    private readonly ILogger<SandboxInstanceService> logger;

    #region Roles & operations

    /// <summary>
    /// Labels that RoleOf returns for a service's comment when listing. RoleLinux also tags the
    /// Linux create outcome and the non-Windows catalog image, and RoleWindows builds the --type
    /// hint in the package error.
    /// </summary>
    private const string RoleWindows = "windows";
    private const string RoleBridge = "bridge";
    private const string RoleOracle = "oracle";
    private const string RoleLinux = "linux";
    private const string RoleOther = "other";

    /// <summary>
    /// Operation names written into the bridge jobs table. OperationSql requires a non-blank --sql,
    /// OperationHealth is retried up to 300 times while the guest boots, and OperationSsisExecute
    /// carries a package payload instead of a statement.
    /// </summary>
    private const string OperationSql = "sql";
    private const string OperationHealth = "health";
    private const string OperationSsisExecute = "ssis_execute";

    /// <summary>
    /// Statuses RunOneBridgeJobAsync compares, ignoring case, with a job row's STATUS column. Any
    /// other value, such as a running job, keeps the poll going until the deadline; QUEUED at the
    /// deadline also makes the job be closed.
    /// </summary>
    private const string JobSucceeded = "SUCCEEDED";
    private const string JobFailed = "FAILED";
    private const string JobQueued = "QUEUED";

    /// <summary>
    /// Engines TryResolveEngine fixes from a sandbox's comment: SQL Server for a Windows sandbox
    /// and Oracle for an Oracle one. Other sandboxes take their engine from --base.
    /// </summary>
    private const string EngineSqlServer = "sqlserver";
    private const string EngineOracle = "oracle";

    #endregion Roles & operations

    /// <summary>
    /// delay and utcNow are optional. When null, WaitAsync falls back to Task.Delay and UtcNow to
    /// DateTime.UtcNow, so a caller that passes both can drive every polling loop and deadline in
    /// this class without waiting real time.
    /// </summary>
    public SandboxInstanceService(
        IExecutorProvider executorProvider,
        ILogger<SandboxInstanceService> logger,
        Func<TimeSpan, CancellationToken, Task>? delay = null,
        Func<DateTime>? utcNow = null)
    {
        this.executorProvider = executorProvider;
        this.logger = logger;
        this.delay = delay;
        this.utcNow = utcNow;
    }

    private readonly Func<TimeSpan, CancellationToken, Task>? delay;
    private readonly Func<DateTime>? utcNow;

    /// <summary>
    /// Every deadline below (service suspend, snapshot creation, bridge job timeout) is computed
    /// and checked through this property, so a replaced clock moves all of them together.
    /// </summary>
    private DateTime UtcNow => utcNow?.Invoke() ?? DateTime.UtcNow;

    #region Catalog

    /// <inheritdoc />
    public Task<Result<SandboxCatalogImage>> ResolveCatalogImageAsync(
        BaseSnowflakeCredentials credentials,
        string? baseName,
        string? database,
        string? schema,
        CancellationToken cancellationToken)
        => Try("resolve base", async () =>
        {
            // A Windows SSIS base skips the catalog lookup and gets a fixed entry built here. Any
            // other name has to be found by SandboxCatalog.Find, otherwise the call fails with
            // SBX0001 before any connection is opened.
            var windows = SandboxCatalog.IsWindowsSsis(baseName);
            var entry = windows
                ? new SandboxCatalogBase("windows-ssis", "aim-windows-sqlserver-ssis", 1433, "/storage")
                : SandboxCatalog.Find(baseName);
            if (entry is null)
            {
                return Result<SandboxCatalogImage>.Failure("SBX0001", ("message", "Unknown sandbox base '" + baseName + "'. Run 'scai sandbox catalog' for names."));
            }
            // The image repository comes from the explicit database and schema when given,
            // otherwise from the credentials' defaults. A failed resolution returns its error
            // unchanged, again before connecting.
            if (!SandboxImagePlanner.ResolveLocation(
                    credentials.Database,
                    credentials.Schema,
                    database,
                    schema,
                    null).TryRead(out var repo, out var error))
            {
                return Result<SandboxCatalogImage>.Failure(error);
            }

            var executor = await GetExecutorAsync(credentials, cancellationToken);
            // The query yields one row per image name, and a row's tags value can list several
            // tags. SelectMany therefore expands each row into one SandboxRepositoryImage per tag,
            // all sharing the row's name and creation time.
            var rows = await executor.ExecuteQueryAsync(SandboxImagePlanner.ShowImagesSql(repo), null);
            var images = rows.SelectMany(row =>
            {
                var name = Read(row, "image_name") ?? string.Empty;
                // The tags and created_on values are taken raw rather than through Read, because
                // Read turns every value into trimmed text and ReadTags and the switch below need
                // the original object.
                var tagsRow = row.FirstOrDefault(pair => pair.Key.Equals("tags", StringComparison.OrdinalIgnoreCase)).Value;
                var createdRow = row.FirstOrDefault(pair => pair.Key.Equals("created_on", StringComparison.OrdinalIgnoreCase)).Value;
                // created_on may come back as DateTimeOffset, DateTime or text. Text is parsed
                // with the invariant culture, a DateTime is wrapped with the offset its kind
                // implies, and any other value or unparseable text leaves the creation time null
                // rather than failing the lookup.
                var created = createdRow switch
                {
                    DateTimeOffset value => (DateTimeOffset?)value,
                    DateTime value => new DateTimeOffset(value),
                    string value when DateTimeOffset.TryParse(
                        value,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out var parsed) => parsed,
                    _ => null
                };
                // A row whose tags yield nothing adds no image at all, even when it has a name.
                return SandboxImagePlanner.ReadTags(tagsRow).Select(tag => new SandboxRepositoryImage(name, tag, created));
            })
                .Where(image => image.Name.Length > 0)
                .ToList();
            // The bridge image path is looked up for every base, Windows or not, and may be null
            // when no bridge image is published. Only a missing main image fails the call.
            var bridgePath = SandboxCatalog.NewestImagePath(repo, images, "aim-sandbox-bridge");
            // For Windows the newest tag of the fixed SSIS image is taken. Any other base needs
            // its exact name:tag among the published ones: images (foo, 1) and (foo, 2) give the
            // strings foo:1 and foo:2 for IsPublished to check. A miss leaves imagePath null and
            // fails with NotPublished below.
            var imagePath = windows
                ? SandboxCatalog.NewestImagePath(repo, images, "aim-windows-sqlserver-ssis")
                : SandboxCatalog.IsPublished(entry, images.Select(image => image.Name + ":" + image.Tag))
                ? SandboxCatalog.ImagePath(repo, entry)
                : null;
            if (imagePath is null)
            {
                return Result<SandboxCatalogImage>.Failure(SandboxCatalog.NotPublished(entry.Name));
            }
            // The type label is "windows-ssis" for the Windows base and RoleLinux for every other
            // base, including those whose create later takes the Oracle path.
            return Result<SandboxCatalogImage>.Success(new SandboxCatalogImage(
                entry,
                imagePath,
                bridgePath,
                windows ? "windows-ssis" : RoleLinux));
        });

    #endregion Catalog

    #region Create

    /// <inheritdoc />
    public Task<Result<SandboxCreateOutcome>> CreateAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceCreateRequest request,
        CancellationToken cancellationToken)
        => Try("create", () => CreateCoreAsync(credentials, request, cancellationToken));

    /// <summary>
    /// The container path (linux, oracle): same compute pool and the same private SQL secret, and a bridge
    /// when --bridge-image names one.
    /// </summary>
    private async Task<Result<SandboxCreateOutcome>> CreateContainerAsync(
        IDbExecutor executor,
        SandboxInstanceCreateRequest request,
        SandboxPoolRow? pool,
        SandboxLinuxShape? linux)
    {
        // Shared by the Linux and Oracle create; CreateCoreAsync sends every container request
        // here after it has checked the protected names, looked for an existing service and read
        // the pool.
        var instance = request.Instance;
        // A Linux request must carry its port and volume shape, and failing this check creates
        // nothing. An Oracle request passes linux as null and skips it.
        if (request.IsLinux && linux is null)
        {
            return Result<SandboxCreateOutcome>.Failure("SBX0001", ("message", "--type linux needs a port and a volume."));
        }
        // On this path the bridge is optional: only a non-blank --bridge-image asks for one. Only
        // then is the warehouse checked, before anything exists, so a bad warehouse creates
        // nothing.
        var wantsBridge = !string.IsNullOrWhiteSpace(request.BridgeImage);
        var warehouse = string.Empty;
        if (wantsBridge)
        {
            var warehousePreflight = await PreflightBridgeWarehouseAsync(executor, request);
            warehouse = warehousePreflight.Warehouse;
            if (warehousePreflight.Error is not null)
            {
                return Result<SandboxCreateOutcome>.Failure(warehousePreflight.Error);
            }
        }
        // Records only what this call creates: the pool when it was new, and the SQL secret.
        // RollBackAsync acts on this record alone, so objects that existed before the call are
        // never dropped by a rollback.
        var made = new CreatedObjects();
        try
        {
            // A null pool means the lookup found no pool with this name, so it is created and
            // remembered for rollback.
            if (pool is null)
            {
                logger.LogInformation("Creating compute pool {Pool}", instance.ComputePool);
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreatePool(request), null!);
                made.Pool = instance.ComputePool;
            }
            else
            {
                // An existing pool is not recorded in made. A later rollback therefore leaves it,
                // whatever happens to the service.
                await KeepPoolResumedIfAskedAsync(executor, request, pool);
            }
            // The pool is resumed even when it was just created. An "already running" style
            // refusal counts as success, and any other failure becomes the rollback message with
            // action "resume pool".
            var poolResumed = await ResumeIgnoringAlreadyRunningAsync(executor, SandboxInstanceSql.ResumePool(instance.ComputePool));
            if (poolResumed is not null)
            {
                return await RollBackAsync(executor, instance, made, "resume pool", poolResumed);
            }
            // The login stored in the SQL secret is "system" for Oracle and "sandbox" otherwise,
            // matching the SqlUser that BuildCreateOutcome reports for each type.
            await executor.ExecuteNonQueryAsync(
                SandboxInstanceSql.CreateSqlSecret(
                    instance,
                    request.SqlPassword,
                    request.IsOracle ? "system" : "sandbox"),
                null!);
            // The secret is recorded as soon as its DDL returns, so a failure in the service
            // create below drops it again.
            made.Secrets.Add(instance.SqlSecretFqn);
            logger.LogInformation("Creating {Type} sandbox service {Service}", request.Type, instance.Fqn);
            // Only a Linux request with its shape reaches CreateLinuxService; every other request
            // on this path gets the Oracle service.
            await executor.ExecuteNonQueryAsync(
                request.IsLinux && linux is not null
                    ? SandboxInstanceSql.CreateLinuxService(request, linux)
                    : SandboxInstanceSql.CreateOracleService(request),
                null!);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "Sandbox instance create failed");
            // Any exception other than cancellation during pool, secret or service creation ends
            // in a rollback, reported as SBX0005 with action "create" and the exception message.
            return await RollBackAsync(executor, instance, made, "create", ex.Message);
        }
        // The service is looked up again to read its private DNS name, which the bridge needs as
        // its target host. With no name the create is reported as failed, without a rollback, so
        // the objects made so far stay in place.
        var existing = await FindServiceAsync(executor, instance.Database, instance.Schema, instance.Name);
        var host = existing?.DnsName;
        if (host is null or { Length: 0 })
        {
            return Result<SandboxCreateOutcome>.Failure(
                "SBX0005",
                ("action", "create"),
                ("message", instance.Fqn + " did not report a private DNS name"));
        }
        // Bridge failures after the sandbox exists are logged as warnings and only leave
        // bridgeAvailable false. The sandbox is still reported as created, without bridge names in
        // the outcome.
        var bridgeAvailable = false;
        if (wantsBridge)
        {
            try
            {
                // On this path the proxy secret is created together with the bridge, followed by
                // the stage, the jobs table and finally the bridge service. If a step throws, the
                // steps already done stay in place.
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateProxySecret(instance, request.ProxyToken), null!);
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeStage(instance), null!);
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeJobs(instance), null!);
                logger.LogInformation("Creating private bridge {Bridge}", instance.BridgeFqn);
                await executor.ExecuteNonQueryAsync(
                    SandboxInstanceSql.CreateBridgeService(request, host, warehouse),
                    null!);
                bridgeAvailable = true;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                logger.LogWarning(ex, "Sandbox {Service} created, but bridge {Bridge} is unavailable", instance.Fqn, instance.BridgeFqn);
            }
        }
        // poolCreated reflects whether the pool lookup came back empty, not whether the pool
        // create statement ran.
        return Result<SandboxCreateOutcome>.Success(BuildCreateOutcome(
            "created",
            request,
            poolCreated: pool is null,
            host,
            warehouse,
            bridgeAvailable));
    }

    private async Task<Result<SandboxCreateOutcome>> CreateCoreAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceCreateRequest request,
        CancellationToken cancellationToken)
    {
        var instance = request.Instance;
        // The protected names are checked on the request alone, before any connection is opened,
        // so nothing is queried or created for them.
        if (SandboxInstanceSql.IsProtectedQualificationService(instance.Database, instance.Schema, instance.Name)
            || SandboxInstanceSql.IsProtectedQualificationPool(instance.ComputePool))
        {
            return Protected<SandboxCreateOutcome>();
        }

        var executor = await GetExecutorAsync(credentials, cancellationToken);

        // If a service with this name already exists, create becomes a resume. ResumeExistingAsync
        // checks ownership, type and pool first and may add a missing bridge.
        var existing = await FindServiceAsync(executor, instance.Database, instance.Schema, instance.Name);
        if (existing is not null)
        {
            return await ResumeExistingAsync(executor, request, existing);
        }

        // Read once and reused below: a null result decides whether the pool is created and
        // whether the outcome reports it as created.
        var pool = await FindPoolAsync(executor, instance.ComputePool);

        // The container path (linux, oracle) has its own create; everything below is the Windows path.
        if (request.IsContainer)
        {
            return await CreateContainerAsync(executor, request, pool, request.Linux);
        }

        // The Windows path always builds a bridge, so its warehouse is checked up front on every
        // create, unlike the container path.
        var warehousePreflight = await PreflightBridgeWarehouseAsync(executor, request);
        var warehouse = warehousePreflight.Warehouse;
        if (warehousePreflight.Error is not null)
        {
            return Result<SandboxCreateOutcome>.Failure(warehousePreflight.Error);
        }
        // Starts true because the bridge is not optional here; only a failure in the bridge block
        // below clears it.
        var bridgeAvailable = true;
        var made = new CreatedObjects();
        try
        {
            if (pool is null)
            {
                logger.LogInformation("Creating compute pool {Pool}", instance.ComputePool);
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreatePool(request), null!);
                made.Pool = instance.ComputePool;
            }
            else
            {
                await KeepPoolResumedIfAskedAsync(executor, request, pool);
            }
            var poolResumed = await ResumeIgnoringAlreadyRunningAsync(executor, SandboxInstanceSql.ResumePool(instance.ComputePool));
            if (poolResumed is not null)
            {
                return await RollBackAsync(executor, instance, made, "resume pool", poolResumed);
            }
            // The Windows guest's login is "aim_sandbox", the SqlUser BuildCreateOutcome reports
            // for this type.
            await executor.ExecuteNonQueryAsync(
                SandboxInstanceSql.CreateSqlSecret(
                    instance,
                    request.SqlPassword,
                    "aim_sandbox"),
                null!);
            made.Secrets.Add(instance.SqlSecretFqn);
            // When the request inherits a proxy token, no proxy secret is created and none is
            // recorded. A rollback then cannot drop a secret another sandbox may rely on.
            if (!request.InheritsProxyToken)
            {
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateProxySecret(instance, request.ProxyToken), null!);
                made.Secrets.Add(instance.ProxySecretFqn);
            }
            logger.LogInformation("Creating Windows sandbox service {Service}", instance.Fqn);
            // This statement is the last one inside the rollback scope. If it throws, the secrets
            // and a newly created pool are dropped, unless the service turns out to exist anyway.
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateWindowsService(request), null!);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "Sandbox instance create failed");
            return await RollBackAsync(executor, instance, made, "create", ex.Message);
        }

        // As on the container path, the private DNS name is read back from the new service, and
        // its absence fails the create with no rollback.
        var service = await FindServiceAsync(executor, instance.Database, instance.Schema, instance.Name);
        var host = service?.DnsName;
        if (host is null or { Length: 0 })
        {
            return Result<SandboxCreateOutcome>.Failure(
                "SBX0005",
                ("action", "create"),
                ("message", instance.Fqn + " did not report a private DNS name"));
        }

        // The stage and jobs table are created before the bridge service. A failure at any step
        // leaves the earlier steps in place and only marks the bridge unavailable, since the
        // Windows sandbox itself already exists.
        try
        {
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeStage(instance), null!);
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeJobs(instance), null!);
            logger.LogInformation("Creating private bridge {Bridge}", instance.BridgeFqn);
            await executor.ExecuteNonQueryAsync(
                SandboxInstanceSql.CreateBridgeService(request, host, warehouse),
                null!);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Windows sandbox {Service} created, but bridge {Bridge} is unavailable", instance.Fqn, instance.BridgeFqn);
            bridgeAvailable = false;
        }
        return Result<SandboxCreateOutcome>.Success(BuildCreateOutcome(
            "created",
            request,
            poolCreated: pool is null,
            host,
            warehouse,
            bridgeAvailable));
    }

    /// <summary>
    /// Undoes a failed create using the CreatedObjects record and returns SBX0005 whose message
    /// lists what was rolled back and what was left. The service is looked up first, because a
    /// service that did appear still uses the secrets and pool.
    /// </summary>
    private async Task<Result<SandboxCreateOutcome>> RollBackAsync(
        IDbExecutor executor,
        SandboxInstanceDefinition instance,
        CreatedObjects made,
        string action,
        string message)
    {
        var dropped = new List<string>();
        var kept = new List<string>();
        try
        {
            // If the service exists despite the failure, nothing is dropped and every recorded
            // secret, plus the pool when it was created, is reported as left in place.
            if (await FindServiceAsync(executor, instance.Database, instance.Schema, instance.Name) is not null)
            {
                kept.AddRange(made.Secrets);
                kept.AddRange(made.Pool is null ? [] : new[] { made.Pool });
            }
            else
            {
                // Each secret is added to dropped only after its DROP succeeds. If a DROP throws,
                // the catch below can tell which secrets are gone.
                foreach (var secret in made.Secrets)
                {
                    await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropSecret(secret), null!);
                    dropped.Add(secret);
                }
                // A pool created by this call is dropped only when it is not the protected pool
                // and hosts no service at all. Otherwise it is reported as kept.
                if (made.Pool is not null && !SandboxInstanceSql.IsProtectedQualificationPool(made.Pool))
                {
                    if ((await ServicesInPoolAsync(executor, made.Pool)).Count == 0)
                    {
                        await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropPool(made.Pool), null!);
                        dropped.Add(made.Pool);
                    }
                    else
                    {
                        kept.Add(made.Pool);
                    }
                }
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // A rollback that throws part-way reports every recorded secret not yet dropped as
            // kept, plus the pool when it was neither dropped nor already listed. This covers a
            // failure in the service lookup itself, where nothing was dropped.
            logger.LogWarning(ex, "Rollback after failed create of {Service} did not finish", instance.Fqn);
            kept.AddRange(made.Secrets.Except(dropped));
            // The Contains checks stop the pool being listed twice, for example when the lookup
            // found the service, listed the pool as kept, and a later step threw.
            if (made.Pool is not null && !dropped.Contains(made.Pool) && !kept.Contains(made.Pool))
            {
                kept.Add(made.Pool);
            }
        }
        // Appended to the original message. For example, message "boom" with dropped [a.b.s1, P1]
        // and nothing kept gives "boom Rolled back: a.b.s1, P1.", and with both lists empty the
        // message is unchanged.
        var detail = (dropped.Count > 0 ? " Rolled back: " + string.Join(", ", dropped) + "." : string.Empty)
                     + (kept.Count > 0 ? " Left in place: " + string.Join(", ", kept) + "." : string.Empty);
        return Result<SandboxCreateOutcome>.Failure(
            "SBX0005",
            ("action", action),
            ("message", message + detail));
    }

    /// <summary>
    /// Turns a create against an existing name into a resume. The service must be owned, of the
    /// requested type and in the requested pool. Pool, sandbox and bridge are resumed in that
    /// order, and a missing bridge is built when --bridge-image asks for one.
    /// </summary>
    private async Task<Result<SandboxCreateOutcome>> ResumeExistingAsync(
        IDbExecutor executor,
        SandboxInstanceCreateRequest request,
        SandboxServiceRow existing)
    {
        var instance = request.Instance;
        // A service not marked owned is never reused, even when its name matches, and the call
        // fails with SBX0003.
        if (!existing.Owned)
        {
            return NotOwned<SandboxCreateOutcome>(existing.Fqn, "reuse");
        }
        // The service's comment records its type. For example, a Linux request against a service
        // commented "scai sandbox instance: windows" fails with SBX0001 instead of resuming a
        // sandbox of another type.
        var expectedComment = request.IsOracle
            ? "scai sandbox instance: oracle"
            : request.IsLinux
                ? "scai sandbox instance: linux"
                : "scai sandbox instance: windows";
        if (!string.Equals(existing.Comment, expectedComment, StringComparison.OrdinalIgnoreCase))
        {
            return Result<SandboxCreateOutcome>.Failure(
                "SBX0001",
                ("message", existing.Fqn + " exists as a different instance type than " + request.Type + "."));
        }
        // The pool is compared ignoring case. A request naming a different pool than the one the
        // service runs in fails rather than moving the service.
        if (!existing.ComputePool.Equals(instance.ComputePool, StringComparison.OrdinalIgnoreCase))
        {
            return Result<SandboxCreateOutcome>.Failure(
                "SBX0001",
                ("message", $"{existing.Fqn} already runs in compute pool {existing.ComputePool}, not {instance.ComputePool}."));
        }

        // A sandbox without a bridge can grow one on a later create against the same name.
        var bridge = await FindServiceAsync(executor, instance.Database, instance.Schema, instance.BridgeService);
        // A bridge with the sandbox's bridge name that is not marked owned blocks the resume
        // entirely, just as an unowned sandbox does.
        if (bridge is not null && !bridge.Owned)
        {
            return NotOwned<SandboxCreateOutcome>(bridge.Fqn, "reuse");
        }
        // A bridge is rebuilt only when none exists and a bridge image was given. An existing
        // bridge is only resumed, never replaced.
        var recreateBridge = bridge is null && !string.IsNullOrWhiteSpace(request.BridgeImage);
        // An existing bridge keeps the warehouse it was created with. Otherwise --bridge-warehouse
        // is used, or an empty string, which the preflight below replaces when a bridge is
        // rebuilt.
        var warehouse = bridge?.QueryWarehouse ?? request.BridgeWarehouse ?? string.Empty;
        if (recreateBridge)
        {
            var warehousePreflight = await PreflightBridgeWarehouseAsync(executor, request);
            warehouse = warehousePreflight.Warehouse;
            if (warehousePreflight.Error is not null)
            {
                return Result<SandboxCreateOutcome>.Failure(warehousePreflight.Error);
            }
        }

        // The pool is looked up again here, since the resume path never read it, and
        // KeepPoolResumedIfAskedAsync marks it only when it is owned and not yet marked.
        if (request.KeepPoolResumed)
        {
            await KeepPoolResumedIfAskedAsync(executor, request, await FindPoolAsync(executor, instance.ComputePool));
        }

        // Resume pool, sandbox, then bridge; a service that is already running is not an error.
        var resumes = new List<string> { SandboxInstanceSql.ResumePool(instance.ComputePool) };
        // Pool, sandbox and bridge are resumed in that order; the bridge is included only when it
        // already exists.
        resumes.Add(SandboxInstanceSql.ResumeService(instance.Fqn));
        if (bridge is not null)
        {
            resumes.Add(SandboxInstanceSql.ResumeService(instance.BridgeFqn));
        }
        // Stops at the first resume that fails for a reason other than "already running" and
        // returns SBX0005 with action "resume". Resumes already done are not undone.
        foreach (var sql in resumes)
        {
            var failure = await ResumeIgnoringAlreadyRunningAsync(executor, sql);
            if (failure is not null)
            {
                return Result<SandboxCreateOutcome>.Failure("SBX0005", ("action", "resume"), ("message", failure));
            }
        }

        // An existing bridge counts as available once it resumed. Otherwise availability depends
        // on the rebuild below.
        var bridgeAvailable = bridge is not null;
        // May be replaced so the bridge reads the proxy secret the running Windows guest uses. The
        // outcome is then built from the replaced request, so it reports that secret.
        var bridgeRequest = request;
        // A sandbox with no private DNS name gets no rebuilt bridge: the block is skipped silently
        // and bridgeAvailable stays false.
        if (recreateBridge && existing.DnsName is { Length: > 0 } host)
        {
            try
            {
                // A container sandbox gets a new proxy secret with its rebuilt bridge. A Windows
                // sandbox keeps whatever secret its running guest reads, found by
                // WithTheGuestProxySecretAsync.
                if (request.IsContainer)
                {
                    await executor.ExecuteNonQueryAsync(
                        SandboxInstanceSql.CreateProxySecret(instance, request.ProxyToken),
                        null!);
                }
                else
                {
                    bridgeRequest = await WithTheGuestProxySecretAsync(executor, request, existing.Fqn);
                }
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeStage(instance), null!);
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.CreateBridgeJobs(instance), null!);
                logger.LogInformation("Recreating private bridge {Bridge}", instance.BridgeFqn);
                await executor.ExecuteNonQueryAsync(
                    SandboxInstanceSql.CreateBridgeService(bridgeRequest, host, warehouse),
                    null!);
                bridgeAvailable = true;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                logger.LogWarning(ex, "Sandbox {Service} resumed, but bridge {Bridge} is unavailable", instance.Fqn, instance.BridgeFqn);
            }
        }
        // poolCreated is always false on this path, and the host falls back to an empty string
        // when the service reported no DNS name.
        return Result<SandboxCreateOutcome>.Success(BuildCreateOutcome(
            "resumed",
            bridgeRequest,
            poolCreated: false,
            existing.DnsName ?? string.Empty,
            warehouse,
            bridgeAvailable));
    }

    /// <summary>
    /// The proxy secret the bridge should read for a resumed sandbox: the one named in the sandbox's own
    /// spec, when that differs from the request's.
    /// </summary>
    private async Task<SandboxInstanceCreateRequest> WithTheGuestProxySecretAsync(
        IDbExecutor executor,
        SandboxInstanceCreateRequest request,
        string serviceFqn)
    {
        string? guestSecret;
        try
        {
            // The first non-blank spec column among the DESCRIBE rows is taken; ProxySecretInSpec
            // extracts the secret name from it, or null.
            var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.DescribeService(serviceFqn), null!);
            var spec = rows
                .Select(row => Read(row, "spec"))
                .FirstOrDefault(s => s is not null);
            guestSecret = SandboxInstanceSql.ProxySecretInSpec(spec);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // When the spec cannot be read, the request is returned unchanged, so the bridge uses
            // the request's own proxy secret.
            logger.LogWarning(ex, "Could not read the proxy secret of {Service}; the bridge uses {Secret}", serviceFqn, request.ProxySecretFqn);
            return request;
        }
        // The request is kept when the guest names no secret, names the one the request already
        // uses, or names one that does not end in _PROXY_TOKEN, since only that suffix can be
        // turned back into a ProxyTokenFrom prefix.
        if (guestSecret is null
            || guestSecret.Equals(request.ProxySecretFqn, StringComparison.OrdinalIgnoreCase)
            || !guestSecret.EndsWith("_PROXY_TOKEN", StringComparison.OrdinalIgnoreCase))
        {
            return request;
        }
        // Strips the suffix: a guest secret DB.SC.OTHER_PROXY_TOKEN gives the prefix DB.SC.OTHER.
        var from = guestSecret[..^"_PROXY_TOKEN".Length];
        // When the guest reads this instance's own proxy secret, ProxyTokenFrom is cleared.
        // Otherwise it is set to the stripped prefix of the secret the guest reads.
        var resumedRequest = !guestSecret.Equals(request.Instance.ProxySecretFqn, StringComparison.OrdinalIgnoreCase)
            ? request with { ProxyTokenFrom = from }
            : request with { ProxyTokenFrom = null };
        logger.LogInformation("Bridge {Bridge} reads {Secret}, the proxy secret {Service} uses", request.Instance.BridgeFqn, resumedRequest.ProxySecretFqn, serviceFqn);
        return resumedRequest;
    }

    /// <summary>
    /// The warehouse a bridge job can run in: --bridge-warehouse when given, otherwise the connection's
    /// default warehouse.
    /// </summary>
    private static async Task<string> ResolveBridgeWarehouseAsync(IDbExecutor executor, SandboxInstanceCreateRequest request)
    {
        // An explicit --bridge-warehouse is trimmed and used as given, without asking the session.
        if (!string.IsNullOrWhiteSpace(request.BridgeWarehouse))
        {
            return request.BridgeWarehouse.Trim();
        }
        return await ReadCurrentWarehouseAsync(executor);
    }

    private static async Task<string> ReadCurrentWarehouseAsync(IDbExecutor executor)
    {
        // A NULL result, meaning the session has no current warehouse, becomes an empty string.
        // The identifier checks in the callers then turn that into a warehouse error.
        var value = await executor.ExecuteScalarAsync<object?>("SELECT CURRENT_WAREHOUSE()", null);
        return value is null or DBNull ? string.Empty : value.ToString()?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// Returns the warehouse together with an error or null. Callers take the warehouse even on
    /// error, and on error return before creating anything.
    /// </summary>
    private async Task<(string Warehouse, Error? Error)> PreflightBridgeWarehouseAsync(
        IDbExecutor executor,
        SandboxInstanceCreateRequest request)
    {
        var warehouse = await ResolveBridgeWarehouseAsync(executor, request);
        // The name is checked as an identifier before it is placed in any USE statement. A failing
        // name gets the generic warehouse message, which names no role.
        if (!SandboxInstanceSql.IsValidIdentifier(warehouse))
        {
            return (warehouse, BridgeWarehouseError());
        }
        // Only a syntactically valid warehouse is tested against the primary role.
        var error = await PrimaryRoleWarehouseErrorAsync(executor, warehouse);
        return (warehouse, error);
    }

    private async Task<Error?> PrimaryRoleWarehouseErrorAsync(IDbExecutor executor, string warehouse)
    {
        // Read before the try, so a failure to read the role is not caught here and reaches the
        // Try wrapper as an SBX0005 failure.
        var role = await ReadCurrentRoleAsync(executor);
        try
        {
            // Secondary roles are switched off first, so the USE WAREHOUSE that follows shows
            // whether the primary role alone can use the warehouse. Both statements change the
            // session these later statements run in.
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.UseSecondaryRolesNone, null!);
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.UseWarehouse(warehouse), null!);
            return null;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // A restricted session, one that cannot run USE SECONDARY ROLES NONE, gets SBX0005
            // explaining the check could not be made. Any other refusal gets SBX0001 naming the
            // role and warehouse.
            return IsRestrictedSession(ex)
                ? SecondaryRolesError(role, warehouse, ex.Message)
                : BridgeWarehouseError(role, warehouse);
        }
    }

    /// <summary>
    /// Whether the session refused the statement because it is restricted.
    /// </summary>
    private static bool IsRestrictedSession(Exception ex)
        => ex.Message.Contains("session is restricted", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Turns a JSON document with a string "value" into a USE SECONDARY ROLES statement.
    /// {"value":"ALL"} gives ALL; {"value":"R1, R2"} gives the two roles when both are valid
    /// identifiers. Blank input, invalid JSON, a missing or non-string value, an empty list, or any
    /// invalid role gives NONE.
    /// </summary>
    internal static string RestoreSecondaryRolesSql(string? secondaryRoles)
    {
        var value = string.Empty;
        if (!string.IsNullOrWhiteSpace(secondaryRoles))
        {
            try
            {
                // A JSON string or array root has no properties, and TryGetProperty on it throws
                // InvalidOperationException rather than JsonException, so that case is not turned
                // into NONE here.
                using var document = JsonDocument.Parse(secondaryRoles);
                if (document.RootElement.TryGetProperty("value", out var element) && element.ValueKind == JsonValueKind.String)
                {
                    value = element.GetString()?.Trim() ?? string.Empty;
                }
            }
            catch (JsonException)
            {
                value = string.Empty;
            }
        }
        // ALL is matched ignoring case, so "all" also restores every secondary role.
        if (value.Equals("ALL", StringComparison.OrdinalIgnoreCase))
        {
            return "USE SECONDARY ROLES ALL";
        }
        // TrimEntries and RemoveEmptyEntries make "R1,,R2 " split into R1 and R2. Every role must
        // pass the identifier check, or NONE is used for the whole list.
        var roles = value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return roles.Length == 0 || !roles.All(SandboxInstanceSql.IsValidIdentifier)
            ? "USE SECONDARY ROLES NONE"
            : SandboxInstanceSql.UseSecondaryRoles(roles);
    }

    private static async Task<string> ReadCurrentRoleAsync(IDbExecutor executor)
    {
        var value = await executor.ExecuteScalarAsync<object?>("SELECT CURRENT_ROLE()", null);
        // A NULL role becomes the text "current role", which only appears inside error messages.
        return value is null or DBNull ? "current role" : value.ToString()?.Trim() ?? "current role";
    }

    /// <summary>
    /// With no role or no warehouse, the message asks for --bridge-warehouse or a default
    /// warehouse. With both, it names the role and the warehouse it could not use.
    /// </summary>
    private static Error BridgeWarehouseError(string? role = null, string? warehouse = null) =>
        Result.CreateError(
            "SBX0001",
            ("message", role is null || warehouse is null
                ? "The bridge needs a warehouse: pass --bridge-warehouse or use a connection with a default warehouse."
                : $"The bridge needs a warehouse usable by role {role}: {warehouse}. Pass --bridge-warehouse with a warehouse that role can use."));

    /// <summary>
    /// Uses SBX0005, not SBX0001: the statement failed on the server side, and the message says
    /// that nothing was created.
    /// </summary>
    private static Error SecondaryRolesError(string role, string warehouse, string message) =>
        Result.CreateError(
            "SBX0005",
            ("action", "bridge warehouse check"),
            ("message", $"role {role} could not run USE SECONDARY ROLES NONE, so scai cannot check that {role} alone can use " +
                        $"warehouse {warehouse}. Nothing was created. Snowflake said: {message}"));

    #endregion Create

    #region List

    /// <inheritdoc />
    public Task<Result<IReadOnlyList<SandboxInstanceListEntry>>> ListAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceListFilter filter,
        CancellationToken cancellationToken)
        => Try("list", () => ListCoreAsync(credentials, filter, cancellationToken));

    /// <summary>
    /// Reads all services and all compute pools once, then issues one status query per matching
    /// service for its containers.
    /// </summary>
    private async Task<Result<IReadOnlyList<SandboxInstanceListEntry>>> ListCoreAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceListFilter filter,
        CancellationToken cancellationToken)
    {
        var executor = await GetExecutorAsync(credentials, cancellationToken);

        List<SandboxServiceRow> services;
        Dictionary<string, SandboxPoolRow> pools;
        try
        {
            // Every service in the account is read. Rows without a name are dropped by ReadService
            // returning null and OfType filtering it out.
            services = (await executor.ExecuteQueryAsync("SHOW SERVICES IN ACCOUNT", null))
                .Select(ReadService)
                .OfType<SandboxServiceRow>()
                .ToList();
            // Pools are keyed by name ignoring case for the lookup below. A duplicate key would
            // make ToDictionary throw, and the catch turns that into a list failure like any query
            // error.
            pools = (await executor.ExecuteQueryAsync("SHOW COMPUTE POOLS", null))
                .Select(ReadPool)
                .OfType<SandboxPoolRow>()
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return SnowflakeFailure<IReadOnlyList<SandboxInstanceListEntry>>("list", ex);
        }

        var entries = new List<SandboxInstanceListEntry>();
        // Matches applies the name and pool filters and, unless a filter or --all was given, keeps
        // only services marked owned.
        foreach (var service in services.Where(service => Matches(service, filter)))
        {
            // A service whose pool is not visible still gets an entry, with null pool state,
            // family and size and pool ownership false.
            pools.TryGetValue(service.ComputePool, out var pool);
            // A failed status read does not fail the list: the entry gets no containers and the
            // error text instead.
            var (containers, containerError) = await ReadContainersAsync(executor, service.Fqn);
            entries.Add(new SandboxInstanceListEntry(
                service.Fqn,
                service.Name,
                service.Database,
                service.Schema,
                RoleOf(service),
                service.Status,
                service.ComputePool,
                pool?.State,
                pool?.InstanceFamily,
                pool?.MaxNodes,
                pool?.Owned ?? false,
                service.DnsName,
                service.Owned,
                containers,
                containerError));
        }
        return Result<IReadOnlyList<SandboxInstanceListEntry>>.Success(entries);
    }

    #endregion List

    #region Pause

    /// <inheritdoc />
    public Task<Result<SandboxPauseOutcome>> PauseAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        CancellationToken cancellationToken)
        => Try("pause", () => PauseCoreAsync(credentials, database, schema, name, cancellationToken));

    private async Task<Result<SandboxPauseOutcome>> PauseCoreAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        CancellationToken cancellationToken)
    {
        // The protected check runs on the raw arguments before connecting.
        if (SandboxInstanceSql.IsProtectedQualificationService(database, schema, name))
        {
            return Protected<SandboxPauseOutcome>();
        }

        var executor = await GetExecutorAsync(credentials, cancellationToken);

        var service = await FindServiceAsync(executor, database, schema, name);
        if (service is null)
        {
            // The name in the message is built from the raw arguments, so a null schema shows as
            // an empty part, as in DB..NAME.
            return NotFound<SandboxPauseOutcome>($"{database}.{schema}.{name}");
        }
        // RefuseUnlessOwned also refuses any service running in the protected pool, even one that
        // is owned.
        var unsafeEntity = RefuseUnlessOwned<SandboxPauseOutcome>(service, "pause");
        if (unsafeEntity is not null)
        {
            return unsafeEntity;
        }

        // name is non-null here because FindServiceAsync only returns a row whose name equals it.
        // The pool comes from the service row, not from any request.
        var instance = new SandboxInstanceDefinition(database!, schema!, name!, service.ComputePool);

        // Only a non-container sandbox's bridge is paused with it.
        SandboxServiceRow? bridge = null;
        // Container sandboxes skip the bridge lookup and job check, and only their service is
        // suspended.
        if (!service.IsContainer)
        {
            bridge = await FindServiceAsync(executor, database, schema, instance.BridgeService);
            if (bridge is not null && !bridge.Owned)
            {
                return NotOwned<SandboxPauseOutcome>(bridge.Fqn, "pause");
            }
            if (bridge is not null)
            {
                // A failure to read the jobs table or count its jobs fails the pause, rather than
                // suspending under running jobs.
                if (!(await CountActiveJobsAsync(executor, instance)).TryRead(out var active, out var error))
                {
                    return Result<SandboxPauseOutcome>.Failure(error);
                }
                // Any active bridge job blocks the pause with SBX0004, reporting how many there
                // are.
                if (active > 0)
                {
                    return Result<SandboxPauseOutcome>.Failure(
                        "SBX0004",
                        ("count", active),
                        ("service", service.Fqn));
                }
            }
        }

        try
        {
            // The bridge is suspended before the sandbox. If the sandbox suspend then fails, the
            // bridge stays suspended and the call returns SBX0005.
            if (bridge is not null)
            {
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.SuspendService(instance.BridgeFqn), null!);
            }
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.SuspendService(instance.Fqn), null!);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return SnowflakeFailure<SandboxPauseOutcome>("pause", ex);
        }

        // Runs only after both suspends succeeded. Its note says why the pool was or was not
        // suspended, and is returned even when the pool is left running.
        var (poolSuspended, poolNote) = await SuspendPoolIfOnlyOursAsync(executor, instance);
        return Result<SandboxPauseOutcome>.Success(new SandboxPauseOutcome(
            instance.Fqn,
            instance.BridgeFqn,
            instance.ComputePool,
            poolSuspended,
            poolNote));
    }

    #endregion Pause

    #region Delete

    /// <inheritdoc />
    public Task<Result<SandboxDeleteOutcome>> DeleteAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        CancellationToken cancellationToken)
        => Try("delete", () => DeleteCoreAsync(credentials, database, schema, name, cancellationToken));

    private async Task<Result<SandboxDeleteOutcome>> DeleteCoreAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        CancellationToken cancellationToken)
    {
        // Built from the raw arguments for the "absent" outcome, before any lookup.
        var fqn = $"{database}.{schema}.{name}";
        if (SandboxInstanceSql.IsProtectedQualificationService(database, schema, name))
        {
            return Protected<SandboxDeleteOutcome>();
        }

        var executor = await GetExecutorAsync(credentials, cancellationToken);

        var service = await FindServiceAsync(executor, database, schema, name);
        // Deleting a service that does not exist succeeds with action "absent" and nothing
        // dropped, so repeating a delete is not an error.
        if (service is null)
        {
            return Result<SandboxDeleteOutcome>.Success(new SandboxDeleteOutcome(
                "absent", fqn, [], false, null, null, null, null));
        }
        var unsafeEntity = RefuseUnlessOwned<SandboxDeleteOutcome>(service, "delete");
        if (unsafeEntity is not null)
        {
            return unsafeEntity;
        }

        var instance = new SandboxInstanceDefinition(database!, schema!, name!, service.ComputePool);

        // True for any container sandbox, Linux as well as Oracle, since IsContainer covers both;
        // such a sandbox has no bridge objects to check or drop.
        var oracle = service.IsContainer;
        if (!oracle)
        {
            // An unowned bridge with this sandbox's bridge name blocks the delete before anything
            // is dropped.
            var bridge = await FindServiceAsync(executor, database, schema, instance.BridgeService);
            if (bridge is not null && !bridge.Owned)
            {
                return NotOwned<SandboxDeleteOutcome>(bridge.Fqn, "delete");
            }
        }

        // Existence and holders of the proxy secret are checked while the service still exists.
        // Container sandboxes never drop a proxy secret here.
        var ownsProxySecret = !oracle && await ProxySecretExistsAsync(executor, instance);
        // When the secret does not exist, the holders are an empty list with no note, and the
        // proxy secret is left out of the cleanup.
        var (holders, proxySecretNote) = ownsProxySecret
            ? await ProxySecretHoldersAsync(executor, instance)
            : ([], null);

        var dropped = new List<string>();
        try
        {
            // The sandbox service is dropped first. If this fails, nothing else is touched and the
            // remaining objects stay in place.
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropService(instance.Fqn), null!);
            dropped.Add(instance.Fqn);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Plain DROP SERVICE refused for {Service}", instance.Fqn);
            // A refusal mentioning block storage, a block volume or FORCE becomes SBX0006, naming
            // the service and Snowflake's message. Any other refusal is a plain SBX0005.
            if (NeedsForceToDrop(ex))
            {
                return Result<SandboxDeleteOutcome>.Failure(
                    "SBX0006",
                    ("service", instance.Fqn),
                    ("message", ex.Message));
            }
            return SnowflakeFailure<SandboxDeleteOutcome>("delete", ex);
        }

        // The Windows sandbox has a bridge, a stage, a jobs table, and the proxy secret besides
        // its SQL secret; the container sandbox has only its SQL secret.
        try
        {
            // Each cleanup entry pairs the DROP statement with the name recorded in dropped. The
            // first failing DROP ends the loop and the call returns SBX0005, although the service
            // is already gone.
            var cleanup = oracle
                ? new[]
                {
                    (SandboxInstanceSql.DropSecret(instance.SqlSecretFqn), instance.SqlSecretFqn),
                }
                : new[]
                {
                    (SandboxInstanceSql.DropService(instance.BridgeFqn), instance.BridgeFqn),
                    (SandboxInstanceSql.DropStage(instance.BridgeStageFqn), instance.BridgeStageFqn),
                    (SandboxInstanceSql.DropTable(instance.BridgeJobsFqn), instance.BridgeJobsFqn),
                    (SandboxInstanceSql.DropSecret(instance.SqlSecretFqn), instance.SqlSecretFqn),
                };
            foreach (var (sql, objectName) in cleanup)
            {
                await executor.ExecuteNonQueryAsync(sql, null!);
                dropped.Add(objectName);
            }
            // The proxy secret is dropped only when it exists and proxySecretNote is null, meaning
            // no other service was found reading it and the check itself did not fail.
            if (ownsProxySecret && proxySecretNote is null)
            {
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropSecret(instance.ProxySecretFqn), null!);
                dropped.Add(instance.ProxySecretFqn);
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return SnowflakeFailure<SandboxDeleteOutcome>("delete", ex);
        }

        // Snapshots that get dropped are appended to the same dropped list. The returned note is
        // null only when every matching snapshot was dropped.
        var backupNote = await DropBackupOnDeleteSnapshotsAsync(executor, instance.Fqn, dropped);
        // The pool is dropped only when owned and empty; when it is, its name joins the dropped
        // list.
        var (poolDeleted, poolNote) = await DropPoolIfOwnedAndEmptyAsync(executor, instance.ComputePool);
        if (poolDeleted)
        {
            dropped.Add(instance.ComputePool);
        }
        // Holders are reported only when there are any, so an empty list becomes null in the
        // outcome.
        return Result<SandboxDeleteOutcome>.Success(new SandboxDeleteOutcome(
            "deleted",
            instance.Fqn,
            dropped,
            poolDeleted,
            poolNote,
            holders.Count > 0 ? holders : null,
            proxySecretNote,
            backupNote));
    }

    /// <summary>
    /// Which other Windows sandboxes and bridges read this sandbox's proxy secret. One secret can back
    /// several sandboxes, so it is dropped only when no other service reads it.
    /// </summary>
    private async Task<(IReadOnlyList<string> Holders, string? Note)> ProxySecretHoldersAsync(
        IDbExecutor executor,
        SandboxInstanceDefinition instance)
    {
        // The sandbox and its own bridge are excluded, so their own reads of the secret never
        // count as holders.
        var ours = new HashSet<string>([instance.Fqn, instance.BridgeFqn], StringComparer.OrdinalIgnoreCase);
        var holders = new List<string>();
        try
        {
            // Only services whose comment marks them as a Windows sandbox or a bridge are checked,
            // since only those are compared against a proxy secret here.
            var containers = (await executor.ExecuteQueryAsync("SHOW SERVICES IN ACCOUNT", null))
                .Select(ReadService)
                .OfType<SandboxServiceRow>()
                .Where(s => !ours.Contains(s.Fqn)
                            && (string.Equals(s.Comment, "scai sandbox instance: windows", StringComparison.OrdinalIgnoreCase)
                                || string.Equals(s.Comment, "scai sandbox instance: bridge", StringComparison.OrdinalIgnoreCase)));
            foreach (var other in containers)
            {
                // One DESCRIBE per candidate service, taking the first non-blank spec.
                // ProxySecretInSpec's result is compared, ignoring case, with this instance's
                // proxy secret name.
                var spec = (await executor.ExecuteQueryAsync(SandboxInstanceSql.DescribeService(other.Fqn), null))
                    .Select(row => Read(row, "spec"))
                    .FirstOrDefault(s => s is not null);
                if (string.Equals(
                    SandboxInstanceSql.ProxySecretInSpec(spec),
                    instance.ProxySecretFqn,
                    StringComparison.OrdinalIgnoreCase))
                {
                    holders.Add(other.Fqn);
                }
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // When any query fails, the secret is kept: the returned note is non-null, which stops
            // DeleteCoreAsync from dropping it. The holders found so far are still returned.
            logger.LogWarning(ex, "Could not check which services read {Secret}; keeping it", instance.ProxySecretFqn);
            return (holders, $"{instance.ProxySecretFqn} kept: could not check which services read it: {ex.Message}");
        }
        // An empty holder list gives a null note, which lets the secret be dropped.
        var note = holders.Count == 0
            ? null
            : $"{instance.ProxySecretFqn} kept: still read by {string.Join(", ", holders)}";
        return (holders, note);
    }

    /// <summary>
    /// Drops SPCS's SYS_BACKUP_ON_DELETE* snapshots of the deleted service. Any that cannot be dropped are
    /// reported as kept, with the note that SPCS deletes them after a day.
    /// </summary>
    private async Task<string?> DropBackupOnDeleteSnapshotsAsync(IDbExecutor executor, string serviceFqn, List<string> dropped)
    {
        // Appended to every note this method returns, so each kept or unknown snapshot carries the
        // expiry.
        const string expires = "SPCS deletes it after 1d";
        List<string> backups;
        try
        {
            // SHOW SNAPSHOTS LIKE applies LIKE pattern matching, so the results are filtered again
            // below by an exact name prefix and by service.
            var rows = await executor.ExecuteQueryAsync(
                """
                SHOW SNAPSHOTS LIKE 'SYS_BACKUP_ON_DELETE%' IN ACCOUNT
                """, null);
            // service_name has its double quotes removed before the comparison: "DB"."SC"."X"
            // becomes DB.SC.X and matches the service FQN DB.SC.X, ignoring case. Each match is
            // named database.schema.name.
            backups = rows
                .Where(row =>
                    (Read(row, "name")?.StartsWith("SYS_BACKUP_ON_DELETE", StringComparison.OrdinalIgnoreCase) ?? false)
                    && string.Equals(Read(row, "service_name")?.Replace("\"", string.Empty), serviceFqn, StringComparison.OrdinalIgnoreCase))
                .Select(row => $"{Read(row, "database_name")}.{Read(row, "schema_name")}.{Read(row, "name")}")
                .ToList();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Could not look up the backup snapshot of {Service}", serviceFqn);
            return $"could not look up the SYS_BACKUP_ON_DELETE* snapshot of {serviceFqn} ({ex.Message}); {expires}";
        }
        // When no snapshot is found, a note is still returned, since one may appear after this
        // check.
        if (backups.Count == 0)
        {
            return $"no SYS_BACKUP_ON_DELETE* snapshot of {serviceFqn} is visible yet; if SPCS takes one, {expires}";
        }
        var kept = new List<string>();
        // Each snapshot is handled on its own. A failed DROP is logged and listed as kept, and the
        // rest are still tried.
        foreach (var backup in backups)
        {
            // Only a name made of plain identifiers is dropped.
            if (!backup.Split('.').All(SandboxInstanceSql.IsValidIdentifier))
            {
                kept.Add(backup);
                continue;
            }
            try
            {
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropSnapshot(backup), null!);
                dropped.Add(backup);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                logger.LogWarning(ex, "Could not drop backup snapshot {Snapshot}", backup);
                kept.Add(backup);
            }
        }
        // null only when every matching snapshot was dropped. Otherwise for example "DB.SC.S1
        // kept; SPCS deletes it after 1d".
        return kept.Count == 0 ? null : string.Join(", ", kept) + " kept; " + expires;
    }

    #endregion Delete

    #region Snapshot

    /// <inheritdoc />
    public Task<Result<SandboxSnapshotOutcome>> CreateSnapshotAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string snapshot,
        bool keepSuspended,
        CancellationToken cancellationToken)
        => Try("snapshot", () => CreateSnapshotCoreAsync(credentials, database, schema, name, snapshot, keepSuspended, cancellationToken));

    private async Task<Result<SandboxSnapshotOutcome>> CreateSnapshotCoreAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string snapshot,
        bool keepSuspended,
        CancellationToken cancellationToken)
    {
        // Snapshotting follows the same protected, not-found and ownership checks as pause.
        if (SandboxInstanceSql.IsProtectedQualificationService(database, schema, name))
        {
            return Protected<SandboxSnapshotOutcome>();
        }

        var executor = await GetExecutorAsync(credentials, cancellationToken);

        var service = await FindServiceAsync(executor, database, schema, name);
        if (service is null)
        {
            return NotFound<SandboxSnapshotOutcome>($"{database}.{schema}.{name}");
        }
        var unsafeEntity = RefuseUnlessOwned<SandboxSnapshotOutcome>(service, "snapshot");
        if (unsafeEntity is not null)
        {
            return unsafeEntity;
        }

        var instance = new SandboxInstanceDefinition(database!, schema!, name!, service.ComputePool);
        // As with pause, only a non-container sandbox is checked for active bridge jobs, and any
        // active job blocks the snapshot with SBX0004.
        if (!service.IsContainer)
        {
            if (!(await CountActiveJobsAsync(executor, instance)).TryRead(out var active, out var error))
            {
                return Result<SandboxSnapshotOutcome>.Failure(error);
            }
            if (active > 0)
            {
                return Result<SandboxSnapshotOutcome>.Failure(
                    "SBX0004",
                    ("count", active),
                    ("service", service.Fqn));
            }
        }

        // Qualifies the snapshot name by counting dots. "snap" becomes DB.SC.snap, "SC2.snap"
        // becomes DB.SC2.snap, and "A.B.C" is kept as given.
        var qualified = snapshot.Count(c => c == '.') >= 2
            ? snapshot
            : snapshot.Contains('.') ? $"{database}.{snapshot}" : $"{database}.{schema}.{snapshot}";
        try
        {
            // The service is suspended before the snapshot. An early return after this point,
            // including a timeout waiting for the snapshot, leaves the service suspended.
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.SuspendService(instance.Fqn), null!);
            // Returns null once the service reports SUSPENDED. Otherwise it returns a message
            // after the 1800-second deadline, which becomes SBX0005.
            var suspended = await WaitForServiceSuspendedAsync(executor, instance, cancellationToken);
            if (suspended is not null)
            {
                return Result<SandboxSnapshotOutcome>.Failure(
                    "SBX0005",
                    ("action", "snapshot"),
                    ("message", suspended));
            }
            // Give the suspended service's volumes time to settle before the snapshot.
            await WaitAsync(TimeSpan.FromSeconds(30), cancellationToken).ConfigureAwait(false);
            // VolumeFor picks the volume to snapshot from the service's comment, which records its
            // type.
            await executor.ExecuteNonQueryAsync(
                SandboxInstanceSql.CreateSnapshot(qualified, instance, SandboxInstanceSql.VolumeFor(service.Comment)),
                null!);
            // CREATE SNAPSHOT returns before the image exists, so success is reported only once
            // the snapshot shows CREATED.
            var created = await WaitForSnapshotAsync(executor, qualified, cancellationToken);
            if (created is not null)
            {
                return Result<SandboxSnapshotOutcome>.Failure(
                    "SBX0005",
                    ("action", "snapshot"),
                    ("message", created));
            }
            // The service is resumed only after the snapshot is CREATED, and only when
            // keepSuspended is false.
            if (!keepSuspended)
            {
                await executor.ExecuteNonQueryAsync(SandboxInstanceSql.ResumeService(instance.Fqn), null!);
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return SnowflakeFailure<SandboxSnapshotOutcome>("snapshot", ex);
        }
        return Result<SandboxSnapshotOutcome>.Success(new SandboxSnapshotOutcome(qualified, instance.Fqn, keepSuspended));
    }

    /// <summary>
    /// Waits until the sandbox service reports SUSPENDED before its volumes are snapshotted.
    /// </summary>
    private async Task<string?> WaitForServiceSuspendedAsync(
        IDbExecutor executor,
        SandboxInstanceDefinition instance,
        CancellationToken cancellationToken)
    {
        // The deadline is 1800 seconds ahead, polled every 15 seconds, so about 120 polls at most.
        // The status is checked before the deadline, so the last poll still counts.
        var deadline = UtcNow.AddSeconds(1800);
        var state = "not visible";
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var service = await FindServiceAsync(executor, instance.Database, instance.Schema, instance.Name);
            // A service that disappears from SHOW SERVICES reads as "not visible" and keeps the
            // loop waiting until the deadline.
            state = service?.Status ?? "not visible";
            if (state.Equals("SUSPENDED", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (UtcNow >= deadline)
            {
                return instance.Fqn + " is still " + state + "; it did not suspend before snapshot.";
            }
            await WaitAsync(TimeSpan.FromSeconds(15), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Create SNAPSHOT is asynchronous: the DDL returns while the volume image is still being taken.
    /// Follow the snapshot object until Snowflake reports CREATED, so the success message is accurate
    /// and a following clone never races a half-built image.
    /// </summary>
    private async Task<string?> WaitForSnapshotAsync(
        IDbExecutor executor,
        string qualified,
        CancellationToken cancellationToken)
    {
        // Part 2 is compared with each row's name, so the snapshot is matched by its bare name
        // within the given database and schema.
        var parts = qualified.Split('.');
        // This assumes a name with exactly three parts. CreateSnapshotCoreAsync always passes a
        // qualified name, adding the database to a name with one dot.
        var sql = SandboxInstanceSql.ShowSnapshotsLike(parts[0], parts[1], parts[2]);
        // Same 1800-second deadline and 15-second interval as the suspend wait.
        var deadline = UtcNow.AddSeconds(1800);
        var state = "not visible";
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var rows = await executor.ExecuteQueryAsync(sql, null!);
            // A row with a blank state reads "unknown", and no matching row reads "not visible".
            // Both keep the loop polling until CREATED, a failure or the deadline.
            state = rows.FirstOrDefault(r => string.Equals(Read(r, "name"), parts[2], StringComparison.OrdinalIgnoreCase))
                        is { } row
                ? Read(row, "state") ?? "unknown"
                : "not visible";
            if (state.Equals("CREATED", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // Any state containing FAIL or ERROR, in any case, ends the wait at once with that
            // state in the message.
            if (state.Contains("FAIL", StringComparison.OrdinalIgnoreCase)
                || state.Contains("ERROR", StringComparison.OrdinalIgnoreCase))
            {
                return "snapshot " + qualified + " is " + state;
            }
            // The deadline is checked after the state, so a snapshot that reaches CREATED on the
            // last poll still succeeds.
            if (UtcNow >= deadline)
            {
                return $"snapshot {qualified} is still {state} after 1800s; "
                       + "wait until SHOW SNAPSHOTS reports CREATED before cloning";
            }
            logger.LogInformation("Snapshot {Snapshot} is {State}; waiting", qualified, state);
            await WaitAsync(TimeSpan.FromSeconds(15), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <inheritdoc />
    public Task<Result<IReadOnlyList<string>>> ListSnapshotsAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        CancellationToken cancellationToken)
        => Try("list snapshots", async () =>
        {
            var executor = await GetExecutorAsync(credentials, cancellationToken);
            // Only the names are returned; rows whose name is blank are dropped because Read
            // returns null for them.
            var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.ShowSnapshots(database, schema), null!);
            return Result<IReadOnlyList<string>>.Success(rows
                .Select(row => Read(row, "name"))
                .OfType<string>()
                .ToList());
        });

    /// <inheritdoc />
    public Task<Result> DropSnapshotAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string snapshot,
        CancellationToken cancellationToken)
        => DropSnapshotCoreAsync(credentials, database, schema, snapshot, cancellationToken);

    private async Task<Result> DropSnapshotCoreAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string snapshot,
        CancellationToken cancellationToken)
    {
        // Not wrapped in Try, so this method catches its own failures and reports them with action
        // "drop snapshot".
        try
        {
            // Only the snapshot name is checked as an identifier; the database and schema are used
            // as given, and null parts become empty text in the name.
            if (!SandboxInstanceSql.IsValidIdentifier(snapshot))
            {
                return Result.Failure("SBX0001", ("message", "snapshot must be an unquoted identifier."));
            }

            var executor = await GetExecutorAsync(credentials, cancellationToken);

            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropSnapshot($"{database}.{schema}.{snapshot}"), null!);
            return Result.Success();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return Result.Failure(
                "SBX0005",
                ("action", "drop snapshot"),
                ("message", ex.Message));
        }
    }

    #endregion Snapshot

    #region SQL & probe

    /// <inheritdoc />
    public Task<Result<SandboxQueryOutcome>> QueryAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string? engine,
        string? sql,
        string? recordRoot,
        CancellationToken cancellationToken)
        => Try("query", () => RunBridgeJobAsync(credentials, database, schema, name, engine, OperationSql, sql, recordRoot, cancellationToken));

    /// <inheritdoc />
    public Task<Result<SandboxQueryOutcome>> ProbeAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string? engine,
        string? recordRoot,
        CancellationToken cancellationToken)
        => Try("probe", () => RunBridgeJobAsync(credentials, database, schema, name, engine, OperationHealth, null, recordRoot, cancellationToken));

    /// <inheritdoc />
    public Task<Result<SandboxQueryOutcome>> PackageAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string? engine,
        SandboxPackageRequest request,
        string? recordRoot,
        CancellationToken cancellationToken)
        => Try("package", async () =>
        {
            // Runs the package as a bridge job. The job can succeed while the package itself
            // fails, so its return code is read from the job result below.
            var queued = await RunBridgeJobAsync(credentials, database, schema, name, engine, OperationSsisExecute, null, recordRoot, cancellationToken, request);
            if (!queued.TryRead(out var outcome, out var error))
            {
                return queued;
            }
            // Only a return code of exactly 0 passes. For example a result {"return_code":1} fails
            // with "returned 1", and a result with no readable code fails with "no return_code".
            var returnCode = PackageReturnCode(outcome.Result);
            return returnCode is 0
                ? queued
                : Result<SandboxQueryOutcome>.Failure(
                    "SBX0005",
                    ("action", "package"),
                    ("message", $"bridge job {outcome.JobId} finished but the package returned "
                        + (returnCode is null ? "no return_code" : returnCode.Value.ToString(CultureInfo.InvariantCulture))
                        + $": {outcome.Result}"));
        });

    /// <summary>
    /// Reads return_code from a JSON object. {"return_code":0} gives 0, while blank text, invalid
    /// JSON, a non-object root, a missing property or a non-integer value all give null.
    /// </summary>
    internal static int? PackageReturnCode(string? result)
    {
        if (string.IsNullOrWhiteSpace(result))
        {
            return null;
        }
        try
        {
            using var document = JsonDocument.Parse(result);
            return document.RootElement.ValueKind == JsonValueKind.Object
                   && document.RootElement.TryGetProperty("return_code", out var code)
                   && code.TryGetInt32(out var value)
                ? value
                : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the package job's JSON with snake_case property names, a fixed version "V" and
    /// use32bit_runtime false. Each file becomes a name and content pair.
    /// </summary>
    internal static string PackagePayload(SandboxPackageRequest request) => JsonSerializer.Serialize(new
    {
        package_content = request.PackageContent,
        package_name = request.PackageName,
        parameters = request.Parameters,
        connections = request.Connections,
        version = "V",
        use32bit_runtime = false,
        files = request.Files
            .Select(file => new { name = file.Name, content = file.Content })
            .ToArray(),
    });

    /// <summary>
    /// Shared by query, probe and package. It checks the target, writes a local record, picks the
    /// warehouse, validates the payload, then inserts and polls bridge jobs, retrying a health
    /// probe while the guest still boots.
    /// </summary>
    private async Task<Result<SandboxQueryOutcome>> RunBridgeJobAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? name,
        string? requestedEngine,
        string operation,
        string? sql,
        string? recordRoot,
        CancellationToken cancellationToken,
        SandboxPackageRequest? package = null)
    {
        // The protected names are refused before any check on the operation or the connection.
        if (SandboxInstanceSql.IsProtectedQualificationService(database, schema, name))
        {
            return Protected<SandboxQueryOutcome>();
        }
        // A missing statement would otherwise queue a payload the bridge rejects a minute later.
        if (operation == OperationSql && string.IsNullOrWhiteSpace(sql))
        {
            return Result<SandboxQueryOutcome>.Failure("SBX0001", ("message", "--sql is required."));
        }

        var executor = await GetExecutorAsync(credentials, cancellationToken);

        // Only scai's own sandboxes may be driven through the bridge.
        var service = await FindServiceAsync(executor, database, schema, name);
        if (service is null)
        {
            return NotFound<SandboxQueryOutcome>($"{database}.{schema}.{name}");
        }
        if (!service.Owned)
        {
            return NotOwned<SandboxQueryOutcome>(service.Fqn, operation);
        }

        // A windows or oracle comment fixes the engine; any other sandbox must name its engine
        // with --base, or the call fails with SBX0001.
        if (!TryResolveEngine(service.Comment, requestedEngine, out var engine, out var port, out var ssisPort, out var engineError))
        {
            return Result<SandboxQueryOutcome>.Failure("SBX0001", ("message", engineError));
        }

        // Only the Windows sandbox has a package endpoint.
        if (package is not null && ssisPort is null)
        {
            // A non-null ssisPort is set only for a sandbox whose comment marks it as Windows.
            return Result<SandboxQueryOutcome>.Failure(
                "SBX0001",
                ("message", $"{service.Fqn} has no package proxy. package runs only on a sandbox created with --type {RoleWindows}-ssis."));
        }

        // name is non-null because the service lookup matched it; the pool comes from the service
        // row.
        var instance = new SandboxInstanceDefinition(database!, schema!, name!, service.ComputePool);

        // Jobs queue on the sandbox's own bridge.
        var bridge = await FindServiceAsync(executor, database, schema, instance.BridgeService);
        // Usable means the bridge exists, is marked owned and is not SUSPENDED. Any other status,
        // such as one still starting, still counts as usable here.
        var bridgeUsable = bridge is not null && bridge.Owned && !string.Equals(bridge.Status, "SUSPENDED", StringComparison.OrdinalIgnoreCase);
        // The record is written before the bridge check, so a run against an unusable bridge still
        // leaves a record, with empty bridge names and status "skipped". Without recordRoot it
        // goes under .scai/sandbox in the working directory.
        var record = SandboxInstanceRecord.Write(
            recordRoot ?? Path.Combine(Directory.GetCurrentDirectory(), ".scai", "sandbox"),
            service.Fqn,
            service.DnsName ?? string.Empty,
            engine,
            port,
            ssisPort,
            bridgeUsable ? instance.BridgeJobsFqn : string.Empty,
            bridgeUsable ? instance.BridgeFqn : string.Empty,
            bridgeUsable ? "queued" : "skipped");
        // A failure to write the record ends the call before any job is queued.
        if (!record.TryRead(out var recordPath, out var recordError))
        {
            return Result<SandboxQueryOutcome>.Failure(recordError);
        }
        if (!bridgeUsable || bridge is null)
        {
            // The reported state is "absent", "not created by scai", or the bridge's status in
            // lower case, for example "suspended".
            var missing = bridge is null ? "absent" : !bridge.Owned ? "not created by scai" : bridge.Status.ToLowerInvariant();
            return Result<SandboxQueryOutcome>.Failure(
                "SBX0008",
                ("service", service.Fqn),
                ("state", missing));
        }

        // The warehouse the sandbox's bridge was created with; otherwise this connection's own.
        var warehouse = bridge.QueryWarehouse
                        ?? credentials.Warehouse?.Trim()
                        ?? string.Empty;
        // A blank warehouse from the bridge and the credentials falls back to the session's
        // current warehouse, which may itself be empty.
        if (string.IsNullOrWhiteSpace(warehouse))
        {
            warehouse = await ReadCurrentWarehouseAsync(executor);
        }
        // The identifier check stops an empty or unusual warehouse name before it reaches the
        // connection settings.
        if (!SandboxInstanceSql.IsValidIdentifier(warehouse))
        {
            return Result<SandboxQueryOutcome>.Failure(
                "SBX0001",
                ("message", operation + " needs a warehouse for " + instance.BridgeJobsFqn
                           + ": pass --warehouse or use a connection with a default warehouse."));
        }
        // A warehouse other than the credentials' own, compared ignoring case, gets a new executor
        // from credentials carrying that warehouse. The bridge job and its polls then run there.
        if (!warehouse.Equals(credentials.Warehouse?.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            executor = await GetExecutorAsync(credentials.WithWarehouse(warehouse), cancellationToken);
        }

        // A package run sends the package payload; every other operation sends the engine-specific
        // SQL or health payload.
        var payload = package is null
            ? BridgePayload(operation, engine, port, sql!)
            : PackagePayload(package);
        // Refuses any payload containing the JSON key "password" in any case, and any package
        // parameter or connection whose value carries a connection-string password. The SQL text
        // itself is part of the payload, so a statement containing "password" in quotes is refused
        // too.
        if (payload.Contains("\"password\"", StringComparison.OrdinalIgnoreCase)
            || (package is not null && package.Parameters.Concat(package.Connections).Any(
                pair => SandboxInstanceSql.HasConnectionStringPassword(pair.Value))))
        {
            return Result<SandboxQueryOutcome>.Failure("SBX0001", ("message", "bridge payload must not contain a password."));
        }
        // The bridge takes payloads of at most 2 MB.
        if (Encoding.UTF8.GetByteCount(payload) > 2 * 1024 * 1024)
        {
            return Result<SandboxQueryOutcome>.Failure(
                "SBX0001",
                ("message", $"{operation} payload is larger than the bridge's 2 MB job limit."));
        }
        // A package run gets a longer deadline than a statement.
        var timeoutSeconds = package is null
            ? 120
            : 600;
        // Only a health probe is retried: 300 attempts 5 seconds apart, plus each attempt's own
        // polling time. Each attempt inserts a new job with a new id.
        var attempts = operation == OperationHealth ? 300 : 1;
        for (var attempt = 1; ; attempt++)
        {
            var attemptResult = await RunOneBridgeJobAsync(
                executor, instance, service, engine, port, ssisPort, operation, payload, recordPath,
                timeoutSeconds, cancellationToken);
            // Returns at once on success, on the last attempt, or on an error that does not look
            // like a guest still booting.
            if (attemptResult.Ok || attempt >= attempts || !GuestStillBooting(attemptResult.Error))
            {
                return attemptResult;
            }
            logger.LogInformation(
                "{Service} is not answering yet (attempt {Attempt} of {Attempts}); retrying probe in {Seconds}s",
                service.Fqn,
                attempt,
                attempts,
                5);
            await WaitAsync(TimeSpan.FromSeconds(5), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The bridge's answers for a guest that is not accepting connections yet.
    /// </summary>
    internal static bool GuestStillBooting(Error? error)
    {
        // An error counts as booting when its message shows a refused, reset or timed-out
        // connection, or SQL Server not accepting connections yet. An HTTP 401, 500 or 503 counts
        // only when the message also names /sql/execute, so "503 Server Error ... /sql/execute"
        // retries while a 503 naming another path does not.
        var message = error?.Message;
        return message is not null
               && (message.Contains("Connection refused", StringComparison.OrdinalIgnoreCase)
                   || message.Contains("Connection reset by peer", StringComparison.OrdinalIgnoreCase)
                   || message.Contains("Read timed out", StringComparison.OrdinalIgnoreCase)
                   || message.Contains("SQL Server is not accepting connections yet", StringComparison.OrdinalIgnoreCase)
                   || ((message.Contains("401 Client Error", StringComparison.OrdinalIgnoreCase)
                       || message.Contains("500 Server Error", StringComparison.OrdinalIgnoreCase)
                       || message.Contains("503 Server Error", StringComparison.OrdinalIgnoreCase))
                       && message.Contains("/sql/execute", StringComparison.OrdinalIgnoreCase)));
    }

    private async Task<Result<SandboxQueryOutcome>> RunOneBridgeJobAsync(
        IDbExecutor executor,
        SandboxInstanceDefinition instance,
        SandboxServiceRow service,
        string engine,
        int port,
        int? ssisPort,
        string operation,
        string payload,
        string recordPath,
        int timeoutSeconds,
        CancellationToken cancellationToken)
    {
        // A new 32-character hex id per attempt, written with the job and used to find its row
        // again.
        var jobId = Guid.NewGuid().ToString("N");
        // The job is inserted with its id, the service FQN, the operation and the payload, through
        // the executor chosen for the warehouse.
        await executor.ExecuteNonQueryAsync(
            SandboxInstanceSql.InsertBridgeJob(instance.BridgeJobsFqn, jobId, service.Fqn, operation, payload),
            null!);

        // The bridge writes results back through this same table.
        var deadline = UtcNow.AddSeconds(timeoutSeconds);
        // Keeps the last status seen, so the timeout can tell a job never claimed (QUEUED) from
        // one that was claimed but did not finish.
        var lastStatus = string.Empty;
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.SelectBridgeJob(instance.BridgeJobsFqn, jobId), null!);
            // No row yet is not an error; the loop keeps polling until the deadline.
            if (rows.Count > 0)
            {
                // STATUS is matched against SUCCEEDED and FAILED ignoring case. Any other value
                // only updates lastStatus.
                var status = Read(rows[0], "STATUS") ?? string.Empty;
                lastStatus = status;
                if (status.Equals(JobSucceeded, StringComparison.OrdinalIgnoreCase))
                {
                    // The outcome carries the job's RESULT column as text, which PackageAsync
                    // later parses for a return code.
                    return Result<SandboxQueryOutcome>.Success(new SandboxQueryOutcome(
                        service.Fqn,
                        engine,
                        port,
                        ssisPort,
                        jobId,
                        JobSucceeded,
                        Read(rows[0], "RESULT"),
                        recordPath));
                }
                if (status.Equals(JobFailed, StringComparison.OrdinalIgnoreCase))
                {
                    // A FAILED job ends the attempt with the job's ERROR column, or "bridge job
                    // failed" when it is blank. RunBridgeJobAsync may then retry a health probe.
                    return Result<SandboxQueryOutcome>.Failure(
                        "SBX0005",
                        ("action", operation),
                        ("message", Read(rows[0], "ERROR") ?? "bridge job failed"));
                }
            }
            // For example a 120-second timeout polled every 2 seconds allows about 60 reads of the
            // job row before giving up.
            if (UtcNow >= deadline)
            {
                // Only a job the bridge never claimed is safe for scai to close; once RUNNING, the
                // sandbox may still write a result.
                if (lastStatus.Equals(JobQueued, StringComparison.OrdinalIgnoreCase))
                {
                    // The job is marked failed only when its last seen status was QUEUED. A job
                    // with no row seen, or a RUNNING one, is left as it is.
                    await executor.ExecuteNonQueryAsync(
                        SandboxInstanceSql.FailUnclaimedBridgeJob(instance.BridgeJobsFqn, jobId),
                        null!);
                }

                return Result<SandboxQueryOutcome>.Failure(
                    "SBX0005",
                    ("action", operation),
                    ("message", lastStatus.Equals(JobQueued, StringComparison.OrdinalIgnoreCase)
                        ? $"bridge job {jobId} is still QUEUED: {instance.BridgeFqn} did not claim it. Check that service's logs."
                        : "bridge job " + jobId + " did not finish"));
            }
            // The job row is polled every 2 seconds through the injectable delay.
            await WaitAsync(TimeSpan.FromSeconds(2), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The engine and port of a sandbox: remembered from its comment for windows and oracle,
    /// otherwise taken from --base.
    /// </summary>
    private static bool TryResolveEngine(string comment, string? requested, out string engine, out int port, out int? ssisPort, [System.Diagnostics.CodeAnalysis.NotNullWhen(false)] out string? error)
    {
        // The out values are reset first so every failing return leaves them empty, zero or null.
        engine = string.Empty;
        port = 0;
        ssisPort = null;
        error = null;
        // A Windows comment fixes the engine to SQL Server and later gives the package port; an
        // Oracle comment fixes Oracle. A --base given for such a sandbox is ignored.
        var remembered = string.Equals(comment, "scai sandbox instance: windows", StringComparison.OrdinalIgnoreCase);
        var oracle = string.Equals(comment, "scai sandbox instance: oracle", StringComparison.OrdinalIgnoreCase);
        if (remembered)
        {
            engine = EngineSqlServer;
        }
        else if (oracle)
        {
            engine = EngineOracle;
        }
        else if (!string.IsNullOrWhiteSpace(requested))
        {
            // The requested engine is trimmed and lowered, so " SqlServer " is looked up as
            // "sqlserver".
            engine = requested.Trim().ToLowerInvariant();
        }
        else
        {
            error = "pass --base for this instance.";
            return false;
        }
        if (!string.IsNullOrWhiteSpace(requested) && !requested.Trim().Equals(engine, StringComparison.OrdinalIgnoreCase) && !remembered && !oracle)
        {
            error = "pass --base for this instance.";
            return false;
        }

        // The engine must be a catalog base name; its catalog entry supplies the port the bridge
        // job targets.
        var entry = SandboxCatalog.Find(engine);
        if (entry is null)
        {
            error = "Unknown sandbox base '" + engine + "'. Run 'scai sandbox catalog' for names.";
            return false;
        }
        port = entry.Port;
        // Only a Windows sandbox gets package port 5001; every other sandbox gets null, which
        // makes package runs fail in RunBridgeJobAsync.
        ssisPort = remembered ? 5001 : null;
        return true;
    }

    /// <summary>
    /// Engines that speak SQL Server's protocol.
    /// </summary>
    private static bool SpeaksSqlServer(string engine) =>
        engine == EngineSqlServer || engine == "synapse" || engine == "synapse-sandbox";

    /// <summary>
    /// Builds the JSON for a SQL or health job. SQL Server engines address the database master;
    /// others carry engine and port, as in {"sql":"SELECT
    /// 1","engine":"oracle","port":1521,"parameters":[],"timeout":1000}.
    /// </summary>
    private static string BridgePayload(string operation, string engine, int port, string sql)
    {
        // SQL Server takes a database and a timeout; the other engines take engine, port and a timeout.
        if (operation == OperationHealth)
        {
            // A health probe on a SQL Server engine sends an empty object. Other engines send only
            // their engine and port, such as {"engine":"oracle","port":1521}.
            return SpeaksSqlServer(engine)
                ? "{}"
                : JsonSerializer.Serialize(new { engine, port });
        }
        return SpeaksSqlServer(engine)
            ? JsonSerializer.Serialize(new { sql, database = "master", parameters = Array.Empty<string>(), timeout = 1000 })
            : JsonSerializer.Serialize(new { sql, engine, port, parameters = Array.Empty<string>(), timeout = 1000 });
    }

    /// <summary>
    /// Marks an existing pool scai created as kept resumed when --keep-pool-resumed asks for it.
    /// </summary>
    private async Task KeepPoolResumedIfAskedAsync(IDbExecutor executor, SandboxInstanceCreateRequest request, SandboxPoolRow? pool)
    {
        // Does nothing unless --keep-pool-resumed was given for an owned pool that is not already
        // marked. A pool created in the same call is still null here, and no pool is ever marked
        // when it is not owned.
        if (!request.KeepPoolResumed
            || pool is null
            || !pool.Owned
            || SandboxInstanceSql.IsPoolKeptResumed(pool.Comment))
        {
            return;
        }
        logger.LogInformation("Keeping compute pool {Pool} resumed; its node costs credits until it is suspended", pool.Name);
        // Marks the pool kept resumed, which SuspendPoolIfOnlyOursAsync later reads from its
        // comment and then leaves the pool running.
        await executor.ExecuteNonQueryAsync(SandboxInstanceSql.KeepPoolResumed(request.Instance.ComputePool), null!);
    }

    /// <summary>
    /// Suspends the pool only when nothing else is running on it: a pool shared with other running
    /// services keeps running for them.
    /// </summary>
    private async Task<(bool PoolSuspended, string? Note)> SuspendPoolIfOnlyOursAsync(
        IDbExecutor executor,
        SandboxInstanceDefinition instance)
    {
        // Each early return gives false and a note saying why the pool was left as it is.
        var pool = await FindPoolAsync(executor, instance.ComputePool);
        if (pool is null)
        {
            return (false, "compute pool not visible to this role");
        }
        if (!pool.Owned)
        {
            // A pool not marked owned is never suspended by a pause.
            return (false, $"compute pool was not created by scai; left as is (it auto-suspends if configured)");
        }
        if (SandboxInstanceSql.IsPoolKeptResumed(pool.Comment))
        {
            // A pool marked kept resumed stays running on pause, even when no other service uses
            // it.
            return (false, "compute pool was created with --keep-pool-resumed; left running and still costing credits");
        }

        var inPool = await ServicesInPoolAsync(executor, instance.ComputePool);
        // Our sandbox and its bridge are excluded by name, and so is any service already SUSPENDED
        // or SUSPENDING. For example one other RUNNING service in the pool keeps the pool running
        // and is named in the note.
        var others = inPool
            .Where(s => !new[] { instance.Fqn, instance.BridgeFqn }.Contains(s.Fqn, StringComparer.OrdinalIgnoreCase)
                        && !IsStopped(s.Status))
            .Select(s => s.Fqn)
            .ToList();
        if (others.Count > 0)
        {
            return (false, "compute pool also hosts " + string.Join(", ", others) + "; left running");
        }

        try
        {
            // The suspend is attempted only when nothing else is running in the pool. A failure is
            // reported in the note rather than failing the pause.
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.SuspendPool(instance.ComputePool), null!);
            return (true, "compute pool suspended");
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Could not suspend compute pool {Pool}", instance.ComputePool);
            return (false, "compute pool suspend failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Treats both SUSPENDED and SUSPENDING as stopped, so a service still winding down does not
    /// keep the pool running.
    /// </summary>
    private static bool IsStopped(string status) =>
        string.Equals(status, "SUSPENDED", StringComparison.OrdinalIgnoreCase)
        || string.Equals(status, "SUSPENDING", StringComparison.OrdinalIgnoreCase);

    private async Task<(bool PoolDeleted, string? Note)> DropPoolIfOwnedAndEmptyAsync(IDbExecutor executor, string poolName)
    {
        var pool = await FindPoolAsync(executor, poolName);
        if (pool is null)
        {
            return (false, "compute pool not visible to this role");
        }
        if (!pool.Owned)
        {
            return (false, "compute pool was not created by scai; kept");
        }

        // Unlike pause, any remaining service counts, even a suspended one. An owned pool is
        // dropped only when no service at all is left in it.
        var remaining = await ServicesInPoolAsync(executor, poolName);
        if (remaining.Count > 0)
        {
            return (false, "compute pool still hosts " + string.Join(", ", remaining.Select(s => s.Fqn)) + "; kept");
        }

        try
        {
            await executor.ExecuteNonQueryAsync(SandboxInstanceSql.DropPool(poolName), null!);
            // A dropped pool returns no note; DeleteCoreAsync adds the pool's name to its dropped
            // list instead.
            return (true, null);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Could not drop compute pool {Pool}", poolName);
            return (false, "compute pool drop failed: " + ex.Message);
        }
    }

    #endregion SQL & probe

    #region Helpers

    private async Task<Result<long>> CountActiveJobsAsync(IDbExecutor executor, SandboxInstanceDefinition instance)
    {
        // No jobs table means no jobs, not an error.
        List<Dictionary<string, object?>> jobsTable;
        try
        {
            // The SHOW query looks for the jobs table itself. If it throws, the count fails with
            // SBX0005, which blocks pause and snapshot.
            jobsTable = await executor.ExecuteQueryAsync(SandboxInstanceSql.ShowBridgeJobsTable(instance), null!);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Could not look up bridge jobs table for {Service}", instance.Fqn);
            return Result<long>.Failure(
                "SBX0005",
                ("action", "count bridge jobs"),
                ("message", ex.Message));
        }
        // No visible jobs table reads as zero active jobs, so a sandbox whose bridge objects were
        // never made can still be paused or snapshotted.
        if (jobsTable.Count == 0)
        {
            logger.LogWarning("Bridge jobs table {Table} is not visible; treating active jobs as 0", instance.BridgeJobsFqn);
            return Result<long>.Success(0L);
        }
        try
        {
            var value = await executor.ExecuteScalarAsync<object?>(SandboxInstanceSql.ActiveBridgeJobs(instance), null!);
            // A NULL count reads as 0. Convert.ToInt64 accepts whatever numeric type the driver
            // returns, such as a decimal count.
            return Result<long>.Success(value is null ? 0L : Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Could not count bridge jobs for {Service}", instance.Fqn);
            return Result<long>.Failure(
                "SBX0005",
                ("action", "count bridge jobs"),
                ("message", ex.Message));
        }
    }

    private async Task<SandboxServiceRow?> FindServiceAsync(IDbExecutor executor, string? database, string? schema, string? name)
    {
        // Only the row whose name equals the requested name, ignoring case, is returned; other
        // rows the query returns are dropped. With a null name nothing can match, so the result is
        // null.
        var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.ShowServicesLike(database, schema, name), null);
        return rows.Select(ReadService)
            .OfType<SandboxServiceRow>()
            .FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    private static async Task<bool> ProxySecretExistsAsync(IDbExecutor executor, SandboxInstanceDefinition instance)
    {
        var rows = await executor.ExecuteQueryAsync(
            SandboxInstanceSql.ShowSecretsLike(instance.Database, instance.Schema, instance.ProxySecretName),
            null!);
        // Existence is decided by exact name, ignoring case, among the rows the SHOW SECRETS query
        // returns.
        return rows.Any(row => string.Equals(Read(row, "name"), instance.ProxySecretName, StringComparison.OrdinalIgnoreCase));
    }

    private async Task<SandboxPoolRow?> FindPoolAsync(IDbExecutor executor, string pool)
    {
        var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.ShowComputePoolsLike(pool), null);
        // As with services, only the pool whose name equals the requested one, ignoring case, is
        // returned.
        return rows.Select(ReadPool)
            .OfType<SandboxPoolRow>()
            .FirstOrDefault(p => p.Name.Equals(pool, StringComparison.OrdinalIgnoreCase));
    }

    private async Task<List<SandboxServiceRow>> ServicesInPoolAsync(IDbExecutor executor, string pool)
    {
        var rows = await executor.ExecuteQueryAsync(SandboxInstanceSql.ShowServicesInPool(pool), null);
        // Rows without a name are dropped. Callers count the rest or name them in pool notes.
        return rows.Select(ReadService).OfType<SandboxServiceRow>().ToList();
    }

    private async Task<(IReadOnlyList<SandboxContainerStatus> Containers, string? Error)> ReadContainersAsync(
        IDbExecutor executor,
        string fqn)
    {
        try
        {
            // The service status comes back as a JSON text scalar. Any failure is returned as text
            // and shown per entry in the list.
            var raw = await executor.ExecuteScalarAsync<string?>(SandboxInstanceSql.ServiceStatus(fqn), null!);
            return (ParseContainers(raw), null);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return ([], ex.Message);
        }
    }

    /// <summary>
    /// Parses the service status document, a JSON array, into one status per container.
    /// </summary>
    internal static IReadOnlyList<SandboxContainerStatus> ParseContainers(string? raw)
    {
        // Blank text, invalid JSON or a root that is not an array all give an empty list rather
        // than an error. Non-object items are skipped.
        if (string.IsNullOrWhiteSpace(raw))
        {
            return [];
        }
        try
        {
            using var document = JsonDocument.Parse(raw);
            if (document.RootElement.ValueKind != JsonValueKind.Array)
            {
                return [];
            }
            return document.RootElement.EnumerateArray()
                .Where(item => item.ValueKind == JsonValueKind.Object)
                .Select(item =>
                {
                    var name = ReadString(item, "containerName");
                    var status = ReadString(item, "status");
                    var message = ReadString(item, "message");
                    // restartCount is kept only when it is an integer that fits in Int32.
                    // Otherwise it is null, just as missing string properties are null.
                    int? restarts = item.TryGetProperty("restartCount", out var count) && count.TryGetInt32(out var value)
                        ? value
                        : null;
                    return new SandboxContainerStatus(name, status, message, restarts);
                })
                .ToList();
        }
        catch (JsonException)
        {
            return [];
        }
    }

    private static string? ReadString(JsonElement item, string property) =>
        item.TryGetProperty(property, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    private static bool Matches(SandboxServiceRow service, SandboxInstanceListFilter filter)
    {
        // The name filter matches either the bare service name or its full FQN, ignoring case. For
        // example MYBOX and DB.SC.MYBOX both select DB.SC.MYBOX.
        if (filter.Name is { Length: > 0 } name
            && !service.Name.Equals(name, StringComparison.OrdinalIgnoreCase)
            && !service.Fqn.Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        if (filter.ComputePool is { Length: > 0 } pool && !service.ComputePool.Equals(pool, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        // A name or pool filter, or --all, also shows services scai did not create.
        var asked = filter.Name is { Length: > 0 } || filter.ComputePool is { Length: > 0 };
        // An unowned service is listed only when --all or a name or pool filter was given.
        return filter.All || asked || service.Owned;
    }

    private static string RoleOf(SandboxServiceRow service)
    {
        // A null comment reads as empty and falls through to RoleOther. Each known comment is
        // matched ignoring case.
        var comment = service.Comment ?? string.Empty;
        if (comment.Equals("scai sandbox instance: bridge", StringComparison.OrdinalIgnoreCase))
        {
            return RoleBridge;
        }
        if (comment.Equals("scai sandbox instance: oracle", StringComparison.OrdinalIgnoreCase))
        {
            return RoleOracle;
        }
        if (comment.Equals("scai sandbox instance: linux", StringComparison.OrdinalIgnoreCase))
        {
            return RoleLinux;
        }
        return comment.Equals("scai sandbox instance: windows", StringComparison.OrdinalIgnoreCase) ? RoleWindows : RoleOther;
    }

    internal static SandboxServiceRow? ReadService(Dictionary<string, object?> row)
    {
        // A row without a usable name gives null, which the callers' OfType filters drop. Other
        // missing text becomes empty, except DNS name, comment and warehouse, which stay null.
        var name = Read(row, "name");
        if (name is null)
        {
            return null;
        }
        return new SandboxServiceRow(
            name,
            Read(row, "database_name") ?? string.Empty,
            Read(row, "schema_name") ?? string.Empty,
            Read(row, "compute_pool") ?? string.Empty,
            Read(row, "status") ?? string.Empty,
            Read(row, "dns_name"),
            Read(row, "comment"),
            Read(row, "query_warehouse"));
    }

    internal static SandboxPoolRow? ReadPool(Dictionary<string, object?> row)
    {
        // As with services, a nameless row gives null. min_nodes and max_nodes that are missing or
        // not integers become null.
        var name = Read(row, "name");
        if (name is null)
        {
            return null;
        }
        return new SandboxPoolRow(
            name,
            Read(row, "state") ?? string.Empty,
            Read(row, "instance_family"),
            ReadInt(row, "min_nodes"),
            ReadInt(row, "max_nodes"),
            Read(row, "comment"));
    }

    /// <summary>
    /// Finds the first key equal to the column ignoring case, so "STATUS" and "status" read the
    /// same value. Text that is null or blank gives null; anything else is trimmed, as " x " gives
    /// "x".
    /// </summary>
    private static string? Read(Dictionary<string, object?> row, string column)
    {
        foreach (var (key, value) in row)
        {
            if (key.Equals(column, StringComparison.OrdinalIgnoreCase))
            {
                var text = value?.ToString();
                return string.IsNullOrWhiteSpace(text) ? null : text.Trim();
            }
        }
        return null;
    }

    /// <summary>
    /// A missing or blank column reaches TryParse as null, which fails, so the result is null.
    /// </summary>
    private static int? ReadInt(Dictionary<string, object?> row, string column)
        => int.TryParse(Read(row, column), out var value) ? value : null;

    /// <summary>
    /// Returns null on success or when the refusal only says the object is already running.
    /// Otherwise it returns the error text for the caller to report.
    /// </summary>
    private async Task<string?> ResumeIgnoringAlreadyRunningAsync(IDbExecutor executor, string sql)
    {
        try
        {
            await executor.ExecuteNonQueryAsync(sql, null!);
            return null;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            if (IsAlreadyRunning(ex))
            {
                logger.LogDebug(ex, "Already running, ignored {Sql}", sql);
                return null;
            }
            logger.LogWarning(ex, "Resume failed for {Sql}", sql);
            return ex.Message;
        }
    }

    private static bool IsAlreadyRunning(Exception ex)
    {
        var message = ex.Message;
        // Matches any of four phrases, ignoring case, in the refusal message. Any other failure is
        // treated as a real resume error.
        return message.Contains("not suspended", StringComparison.OrdinalIgnoreCase)
               || message.Contains("already running", StringComparison.OrdinalIgnoreCase)
               || message.Contains("already started", StringComparison.OrdinalIgnoreCase)
               || message.Contains("already resumed", StringComparison.OrdinalIgnoreCase);
    }

    private static bool NeedsForceToDrop(Exception ex)
    {
        var message = ex.Message;
        // FORCE is matched case-sensitively, while the block storage and block volume phrases
        // ignore case.
        return message.Contains("block storage", StringComparison.OrdinalIgnoreCase)
               || message.Contains("block volume", StringComparison.OrdinalIgnoreCase)
               || message.Contains("FORCE", StringComparison.Ordinal);
    }

    #endregion Helpers

    #region Result helpers

    /// <summary>
    /// Wraps an operation so any exception except cancellation becomes a logged SBX0005 with the
    /// action name. Cancellation still propagates to the caller.
    /// </summary>
    private async Task<Result<T>> Try<T>(string action, Func<Task<Result<T>>> body)
    {
        try
        {
            return await body();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return SnowflakeFailure<T>(action, ex);
        }
    }

    /// <summary>
    /// Used for create, pause, delete, snapshot and bridge jobs alike, so every refused call
    /// returns the same SBX0001 message.
    /// </summary>
    private static Result<T> Protected<T>() => Result<T>.Failure(
        "SBX0001",
        ("message", "AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool SSIS_QA6_1027_TEST_CP are protected. scai will not create, pause, or delete them."));

    private static SandboxCreateOutcome BuildCreateOutcome(
        string action,
        SandboxInstanceCreateRequest request,
        bool poolCreated,
        string host,
        string warehouse,
        bool bridgeAvailable)
    {
        var instance = request.Instance;
        // A Linux outcome reports bridge names and warehouse only when the bridge is available, no
        // proxy secret, the login "sandbox" and the port from the Linux shape, or 0 when there is
        // none.
        if (request.IsLinux)
        {
            var withBridge = bridgeAvailable;
            return new SandboxCreateOutcome(
                Action: action,
                Service: instance.Fqn,
                Name: instance.Name,
                Database: instance.Database,
                Schema: instance.Schema,
                ComputePool: instance.ComputePool,
                PoolCreated: poolCreated,
                InstanceFamily: request.InstanceFamily,
                Kvm: false,
                Network: "container",
                Image: request.Image,
                BridgeService: withBridge ? instance.BridgeFqn : string.Empty,
                BridgeStage: withBridge ? instance.BridgeStageFqn : string.Empty,
                BridgeJobs: withBridge ? instance.BridgeJobsFqn : string.Empty,
                BridgeWarehouse: withBridge ? warehouse : string.Empty,
                PrivateDns: host,
                SqlSecret: instance.SqlSecretFqn,
                ProxySecret: string.Empty,
                SqlUser: "sandbox",
                Type: RoleLinux,
                Port: request.Linux?.Port ?? 0,
                DatabaseService: null);
        }
        // An Oracle outcome reports bridge details the same way, no proxy secret, the login
        // "system", port 1521 and service FREEPDB1.
        if (request.IsOracle)
        {
            var withBridge = bridgeAvailable;
            return new SandboxCreateOutcome(
                Action: action,
                Service: instance.Fqn,
                Name: instance.Name,
                Database: instance.Database,
                Schema: instance.Schema,
                ComputePool: instance.ComputePool,
                PoolCreated: poolCreated,
                InstanceFamily: request.InstanceFamily,
                Kvm: false,
                Network: "container",
                Image: request.Image,
                BridgeService: withBridge ? instance.BridgeFqn : string.Empty,
                BridgeStage: withBridge ? instance.BridgeStageFqn : string.Empty,
                BridgeJobs: withBridge ? instance.BridgeJobsFqn : string.Empty,
                BridgeWarehouse: withBridge ? warehouse : string.Empty,
                PrivateDns: host,
                SqlSecret: instance.SqlSecretFqn,
                ProxySecret: string.Empty,
                SqlUser: "system",
                Type: RoleOracle,
                Port: 1521,
                DatabaseService: "FREEPDB1");
        }
        // The Windows outcome reports the warehouse even when the bridge is unavailable, and the
        // proxy secret from the request, which ResumeExistingAsync may have replaced with the
        // guest's.
        return new SandboxCreateOutcome(
            Action: action,
            Service: instance.Fqn,
            Name: instance.Name,
            Database: instance.Database,
            Schema: instance.Schema,
            ComputePool: instance.ComputePool,
            PoolCreated: poolCreated,
            InstanceFamily: request.InstanceFamily,
            Kvm: request.Kvm,
            Network: "passt",
            Image: request.Image,
            BridgeService: bridgeAvailable ? instance.BridgeFqn : string.Empty,
            BridgeStage: bridgeAvailable ? instance.BridgeStageFqn : string.Empty,
            BridgeJobs: bridgeAvailable ? instance.BridgeJobsFqn : string.Empty,
            BridgeWarehouse: warehouse,
            PrivateDns: host,
            SqlSecret: instance.SqlSecretFqn,
            ProxySecret: request.ProxySecretFqn,
            SqlUser: "aim_sandbox",
            Type: "windows-ssis",
            Port: 1433,
            DatabaseService: null);
    }

    /// <summary>
    /// Every wait in this class goes through here, so an injected delay replaces the suspend,
    /// snapshot, job-poll and probe-retry waits together.
    /// </summary>
    private async Task WaitAsync(TimeSpan wait, CancellationToken cancellationToken)
    {
        if (delay is not null)
        {
            await delay(wait, cancellationToken);
        }
        else
        {
            await Task.Delay(wait, cancellationToken);
        }
    }

    /// <summary>
    /// SBX0003 names the service and the refused action, for example "reuse", "pause" or "delete".
    /// </summary>
    private static Result<T> NotOwned<T>(string service, string action) => Result<T>.Failure(
        "SBX0003",
        ("service", service),
        ("action", action));

    private static Result<T>? RefuseUnlessOwned<T>(SandboxServiceRow service, string action)
    {
        // The protected pool is checked first, so an owned service in that pool still gets the
        // protected message rather than proceeding.
        if (SandboxInstanceSql.IsProtectedQualificationPool(service.ComputePool))
        {
            return Protected<T>();
        }
        return service.Owned ? null : NotOwned<T>(service.Fqn, action);
    }

    /// <summary>
    /// SBX0002 carries only the service name the caller built.
    /// </summary>
    private static Result<T> NotFound<T>(string service) => Result<T>.Failure(
        "SBX0002",
        ("service", service));

    /// <summary>
    /// Logs the exception as an error and returns SBX0005 carrying the action and the exception
    /// message.
    /// </summary>
    private Result<T> SnowflakeFailure<T>(string action, Exception ex)
    {
        logger.LogError(ex, "Sandbox instance {Action} failed", action);
        return Result<T>.Failure("SBX0005", ("action", action), ("message", ex.Message));
    }

    #endregion Result helpers

    #region Executors

    private async Task<IDbExecutor> GetExecutorAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken)
    {
        // Cancellation is checked once here, before the connection string is built. The executor
        // calls that follow take no token, so later checks happen in the wait loops.
        cancellationToken.ThrowIfCancellationRequested();
        var connectionString = await credentials.ToConnectionString();
        return executorProvider.GetOrCreateExecutorAsync(connectionString, null);
    }

    #endregion Executors


    /// <summary>
    /// Filled by a create as it goes, and read only by RollBackAsync to decide what may be dropped.
    /// </summary>
    private sealed class CreatedObjects
    {
        /// <summary>
        /// Set only when the pool was created by the same call, so an existing pool is never a
        /// rollback candidate.
        /// </summary>
        public string? Pool { get; set; }
        /// <summary>
        /// Only secrets whose CREATE has already returned are added, in creation order.
        /// </summary>
        public List<string> Secrets { get; } = [];
    }
}
