/*
 * Implements every exported entry point in managed code. Registry and logger calls look up their
 * object from a GC handle, run one method on it, and wrap the outcome in the result struct of the
 * binding. A handle's life has three steps: a new_init or new_open call allocates a GCHandle
 * around the created object, later calls resolve it through Target, and the matching destroy call
 * frees it. Failures never leave these methods as exceptions, except in the three string helpers
 * at the top. Text, Done, NewHandle and the is_enabled body catch every exception and turn it into
 * an Err through ErrorOf. The registry-free calls (checksum, bindings, script IO, id, error codes)
 * go straight to static methods.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// The bodies of the calls that CodeUnitRegistry.g.cs declares for the native library "scai_state".
/// That library is not in the tree, so the calls run in managed code instead: the registry in
/// <see cref="ManagedRegistry"/>, the filter language in <see cref="RegistryFilter"/>, the log in
/// <see cref="ManagedLogger"/>. The project file turns off the LibraryImport source generator, so the
/// [LibraryImport] declarations are plain partial methods whose other half is here. Every call keeps
/// the contract of the bindings: the result is Ok with the value, or Err with a <see cref="ScaiError"/>
/// whose info JSON holds the <see cref="ErrorCode"/> and message; handles are GC handles of the
/// managed objects.
/// </summary>
public static partial class Interop
{
    /// <summary>
    /// The schema version reported here is the same constant ManagedRegistry writes into the
    /// registry file and checks when reading it.
    /// </summary>
    public static partial int scai_current_schema_version() => ManagedRegistry.CurrentSchemaVersion;

    /// <summary>
    /// Returns 0 as the status code. A zero pointer gives an empty string whatever len says.
    /// </summary>
    public static partial long interoptopus_string_create(nint utf8, ulong len, ref Utf8String rval)
    {
        unsafe
        {
            // checked() makes a length above int.MaxValue throw OverflowException instead of
            // wrapping to a negative count. That exception is not caught here.
            rval = new Utf8String(utf8 == 0 ? "" : Encoding.UTF8.GetString((byte*)utf8, checked((int)len)));
        }
        return 0;
    }

    public static partial long interoptopus_string_destroy(Utf8String utf8)
    {
        // The null-conditional call lets a null string be destroyed without error.
        utf8?.Dispose();
        return 0;
    }

    public static partial long interoptopus_string_clone(ref Utf8String utf8, ref Utf8String rval)
    {
        // rval gets a new Utf8String built from the source's text.
        rval = new Utf8String(utf8.IntoString());
        return 0;
    }

    public static partial Utf8String scai_generate_id() => new(ManagedRegistry.NewId());

    /// <summary>
    /// Produces one JSON object per ErrorCode member in enum order. For example, a member with
    /// value 3 becomes {"code":3,"name":"&lt;member name&gt;"}.
    /// </summary>
    public static partial Utf8String scai_list_error_codes() =>
        new(JsonSerializer.Serialize(Enum.GetValues<ErrorCode>().Select(code => new { code = (int)code, name = code.ToString() })));

    public static partial ResultUtf8StringScaiError scai_compute_file_checksum(string path) =>
        Text(() => ManagedRegistry.ComputeChecksum(path));

    public static partial Utf8String scai_query_reference() => new(RegistryFilter.Reference);

    /// <summary>
    /// The answer is a byte, 1 or 0, rather than a bool. No error result is possible; a blank path
    /// simply yields 0.
    /// </summary>
    public static partial byte scai_registry_exists(string path) => ManagedRegistry.Exists(path) ? (byte)1 : (byte)0;

    public static partial ResultUtf8StringScaiError scai_validate_bindings(string script_json, string provided_json) =>
        Text(() => ManagedRegistry.ValidateBindings(script_json, provided_json));

    /// <summary>
    /// The arguments are never read. Every call produces an Err result carrying ValidationError.
    /// </summary>
    public static partial ResultUtf8StringScaiError scai_parse_database_bindings(string yaml_ptr, string source_wrappers_json) =>
        Text(() => throw new RegistryException(ErrorCode.ValidationError, "Reading databases.yaml is not supported by this registry."));

    public static partial ResultUtf8StringScaiError scai_validate_script_io(string script_json, string provided_json) =>
        Text(() => ManagedRegistry.ValidateScriptIo(script_json, provided_json));

    /// <summary>
    /// Freeing the handle cannot fail as a result. Ok(0) hands back a zero pointer that the caller
    /// can store in place of the old handle.
    /// </summary>
    public static partial ResultConstPtrScaiRegistryScaiError scai_registry_destroy(nint _context)
    {
        Release(_context);
        return ResultConstPtrScaiRegistryScaiError.Ok(0);
    }

    /// <summary>
    /// Init fails with RegistryAlreadyExists when the file is already there. Open, below, fails
    /// with RegistryNotFound when it is not.
    /// </summary>
    public static partial ResultConstPtrScaiRegistryScaiError scai_registry_new_init(string path) =>
        NewHandle(() => ManagedRegistry.Init(path), ResultConstPtrScaiRegistryScaiError.Ok, ResultConstPtrScaiRegistryScaiError.Err);

    public static partial ResultConstPtrScaiRegistryScaiError scai_registry_new_open(string path) =>
        NewHandle(() => ManagedRegistry.Open(path), ResultConstPtrScaiRegistryScaiError.Ok, ResultConstPtrScaiRegistryScaiError.Err);

    public static partial ResultUtf8StringScaiError scai_registry_create(nint _context, string json, string options_json) =>
        Text(() => Registry(_context).Create(json, options_json));

    public static partial ResultUtf8StringScaiError scai_registry_create_batch(nint _context, string batch_json, string options_json) =>
        Text(() => Registry(_context).CreateBatch(batch_json, options_json));

    public static partial ResultUtf8StringScaiError scai_registry_get_by_id(nint _context, string id, string include) =>
        Text(() => Registry(_context).GetById(id, include));

    public static partial ResultUtf8StringScaiError scai_registry_find_all(nint _context, string options_json) =>
        Text(() => Registry(_context).FindAll(options_json));

    public static partial ResultUtf8StringScaiError scai_registry_find_by_object(nint _context, string partial_json, string include) =>
        Text(() => Registry(_context).FindByObject(partial_json, include));

    /// <summary>
    /// Update yields no value, so it goes through Done and returns a bare Ok on success.
    /// </summary>
    public static partial ResultScaiError scai_registry_update(nint _context, string id, string updates_json, string options_json) =>
        Done(() => Registry(_context).Update(id, updates_json, options_json));

    public static partial ResultUtf8StringScaiError scai_registry_update_batch(nint _context, string batch_json, string options_json) =>
        Text(() => Registry(_context).UpdateBatch(batch_json, options_json));

    /// <summary>
    /// The result is a batch JSON listing which matched units were updated and which failed.
    /// </summary>
    public static partial ResultUtf8StringScaiError scai_registry_update_where(nint _context, string filter, string updates_json, string options_json) =>
        Text(() => Registry(_context).UpdateWhere(filter, updates_json, options_json));

    public static partial ResultUtf8StringScaiError scai_registry_upsert(nint _context, string json, string options_json) =>
        Text(() => Registry(_context).Upsert(json, options_json));

    public static partial ResultUtf8StringScaiError scai_registry_upsert_batch(nint _context, string batch_json, string options_json) =>
        Text(() => Registry(_context).UpsertBatch(batch_json, options_json));

    public static partial ResultScaiError scai_registry_update_checksum(nint _context, string id, string checksum_mode) =>
        Done(() => Registry(_context).UpdateChecksum(id, checksum_mode));

    public static partial ResultUtf8StringScaiError scai_registry_validate_checksum(nint _context, string id, string checksum_mode) =>
        Text(() => Registry(_context).ValidateChecksum(id, checksum_mode));

    public static partial ResultUtf8StringScaiError scai_registry_validate(nint _context, string checksum_mode) =>
        Text(() => Registry(_context).Validate(checksum_mode));

    public static partial ResultUtf8StringScaiError scai_registry_validate_unit(nint _context, string id, string checksum_mode) =>
        Text(() => Registry(_context).ValidateUnit(id, checksum_mode));

    public static partial ResultUtf8StringScaiError scai_registry_find_sql_file_changes(nint _context, string checksum_mode, string filter) =>
        Text(() => Registry(_context).FindSqlFileChanges(checksum_mode, filter));

    public static partial ResultScaiError scai_registry_delete(nint _context, string id) =>
        Done(() => Registry(_context).Delete(id));

    public static partial ResultScaiError scai_registry_refresh_dependencies(nint _context) =>
        Done(() => Registry(_context).RefreshDependencies());

    public static partial ResultUtf8StringScaiError scai_registry_migrate_schema_all(nint _context) =>
        Text(() => Registry(_context).MigrateSchemaAll());

    public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_destroy(nint _context)
    {
        Release(_context);
        return ResultConstPtrScaiLoggerServiceScaiError.Ok(0);
    }

    /// <summary>
    /// The four logger constructors differ only in which of project id, session id and log folder
    /// they pass. Each one passes null for the others.
    /// </summary>
    public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init(string process, string session_id) =>
        NewHandle(() => ManagedLogger.Create(process, null, session_id, null), ResultConstPtrScaiLoggerServiceScaiError.Ok, ResultConstPtrScaiLoggerServiceScaiError.Err);

    public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_with_project_id(string process, string project_id, string session_id) =>
        NewHandle(() => ManagedLogger.Create(process, project_id, session_id, null), ResultConstPtrScaiLoggerServiceScaiError.Ok, ResultConstPtrScaiLoggerServiceScaiError.Err);

    public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_in_dir(string process, string log_dir) =>
        NewHandle(() => ManagedLogger.Create(process, null, null, log_dir), ResultConstPtrScaiLoggerServiceScaiError.Ok, ResultConstPtrScaiLoggerServiceScaiError.Err);

    public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_in_dir_with_project_id(string process, string project_id, string log_dir) =>
        NewHandle(() => ManagedLogger.Create(process, project_id, null, log_dir), ResultConstPtrScaiLoggerServiceScaiError.Ok, ResultConstPtrScaiLoggerServiceScaiError.Err);

    /// <summary>
    /// The result type here is ResultU8ScaiError, which none of Text, Done or NewHandle produce, so
    /// the try/catch is written inline. An unknown level yields Ok(0), not an error.
    /// </summary>
    public static partial ResultU8ScaiError scai_logger_service_is_enabled(nint _context, string level)
    {
        try
        {
            // IsEnabled maps an unknown level to false, so only a closed or wrong handle reaches
            // the catch.
            return ResultU8ScaiError.Ok(Logger(_context).IsEnabled(level) ? (byte)1 : (byte)0);
        }
        catch (Exception e)
        {
            return ResultU8ScaiError.Err(ErrorOf(e));
        }
    }

    /// <summary>
    /// "debug" is below the logger's minimum level. The call returns Ok and writes nothing.
    /// </summary>
    public static partial ResultScaiError scai_logger_service_debug(nint _context, string message) =>
        Done(() => Logger(_context).Log("debug", message, null));

    public static partial ResultScaiError scai_logger_service_info(nint _context, string message) =>
        Done(() => Logger(_context).Log("info", message, null));

    public static partial ResultScaiError scai_logger_service_warn(nint _context, string message) =>
        Done(() => Logger(_context).Log("warn", message, null));

    public static partial ResultScaiError scai_logger_service_error(nint _context, string message) =>
        Done(() => Logger(_context).Log("error", message, null));

    /// <summary>
    /// The context argument must be JSON text or blank. Non-JSON text comes back as Err with
    /// JsonError.
    /// </summary>
    public static partial ResultScaiError scai_logger_service_log(nint _context, string level, string message, string context) =>
        Done(() => Logger(_context).Log(level, message, context));

    public static partial ResultUtf8StringScaiError scai_logger_service_log_path(nint _context) =>
        Text(() => Logger(_context).LogPath);

    // ------------------------------------------------------------------ plumbing

    private static ManagedRegistry Registry(nint context) => Target<ManagedRegistry>(context, "registry");

    /// <summary>
    /// The what argument only names the handle in the error message.
    /// </summary>
    private static ManagedLogger Logger(nint context) => Target<ManagedLogger>(context, "logger");

    /// <summary>
    /// A handle to the other kind of object fails the type test and gets the same "handle is
    /// closed" error as a zero handle. For example, a logger handle passed to a registry call is
    /// rejected this way.
    /// </summary>
    private static T Target<T>(nint context, string what) where T : class =>
        context != 0 && GCHandle.FromIntPtr(context).Target is T target
            ? target
            : throw new RegistryException(ErrorCode.ValidationError, $"The {what} handle is closed.");

    private static void Release(nint context)
    {
        // A second destroy gets the handle already cleared to zero and has nothing to free.
        if (context != 0)
        {
            // Free releases the GCHandle, after which the object is no longer kept alive by this
            // handle.
            GCHandle.FromIntPtr(context).Free();
        }
    }

    /// <summary>
    /// The ok and err factories let one helper serve both the registry and logger result types. If
    /// create throws, no handle is allocated.
    /// </summary>
    private static TResult NewHandle<T, TResult>(Func<T> create, Func<nint, TResult> ok, Func<ScaiError, TResult> err) where T : class
    {
        try
        {
            // GCHandle.Alloc with no type argument creates a normal handle, which keeps the
            // managed object alive between native calls.
            return ok(GCHandle.ToIntPtr(GCHandle.Alloc(create())));
        }
        catch (Exception e)
        {
            return err(ErrorOf(e));
        }
    }

    /// <summary>
    /// Used by every call that returns a string. Any exception, not only RegistryException, becomes
    /// an Err through ErrorOf.
    /// </summary>
    private static ResultUtf8StringScaiError Text(Func<string> call)
    {
        try
        {
            return ResultUtf8StringScaiError.Ok(new Utf8String(call()));
        }
        catch (Exception e)
        {
            return ResultUtf8StringScaiError.Err(ErrorOf(e));
        }
    }

    /// <summary>
    /// Used by calls that return nothing. Ok is returned only after the action finishes without
    /// throwing.
    /// </summary>
    private static ResultScaiError Done(Action call)
    {
        try
        {
            call();
            return ResultScaiError.Ok;
        }
        catch (Exception e)
        {
            return ResultScaiError.Err(ErrorOf(e));
        }
    }

    /// <summary>A registry error keeps its code; any other failure is reported as a storage error with its message.</summary>
    private static ScaiError ErrorOf(Exception e) => ScaiError.From(e is RegistryException registryError
        ? registryError.ToErrorInfo()
        : new ErrorInfo { Code = (int)ErrorCode.StorageError, Message = e.Message });
}
