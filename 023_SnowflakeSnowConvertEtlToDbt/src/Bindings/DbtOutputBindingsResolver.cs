/*
 * Finds and loads the single dbt-output-bindings.json under the ETL input folder when the object
 * is built, then answers per-mapping and orchestration binding queries from it. The MEF
 * constructor turns validation failures into ValidationError and AttemptedFilePath instead of
 * throwing. A failed or missing file therefore behaves like "no bindings": Resolve and
 * ResolveOrchestration return objects with every field null. The internal constructor skips the
 * file search entirely and takes a parsed model directly.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

[Export(typeof(IDbtOutputBindingsResolver))]
public sealed class DbtOutputBindingsResolver : IDbtOutputBindingsResolver
{
    public const string BindingsFileName = "dbt-output-bindings.json";

    private readonly IFileSystemService fileSystem;
    private readonly DbtOutputBindings? bindings;

    [ImportingConstructor]
    public DbtOutputBindingsResolver(IFileSystemService fileSystem,
        IMigrationDataService migrationDataService)
    {
        this.fileSystem = fileSystem;

        // ETL replatform writes paths to EtlInputPath (primary) and the base
        // migration writes to InputPath (fallback). EtlInputPath wins whenever
        // it is populated.
        var searchPath = !string.IsNullOrEmpty(migrationDataService.EtlInputPath)
            ? migrationDataService.EtlInputPath
            : migrationDataService.InputPath;

        // Only validation exceptions are caught. Both the multiple-files case and parse failures
        // carry the file path or paths, which is recorded as AttemptedFilePath.
        try
        {
            bindings = LoadBindings(searchPath, out var attempted);
            AttemptedFilePath = attempted;
        }
        catch (DbtOutputBindingsValidationException ex)
        {
            bindings = null;
            ValidationError = new DbtOutputBindingsValidationError(ex.AttemptedPath ?? string.Empty, ex.Message);
            AttemptedFilePath = ex.AttemptedPath;
        }
    }

    /// <summary>
    /// Internal ctor for callers in the same assembly.
    /// Pass <c>null</c> for the fallback path; pass a validation error for the place-anyway-but-flag path.
    /// </summary>
    internal DbtOutputBindingsResolver(DbtOutputBindings? bindings, DbtOutputBindingsValidationError? validationError = null)
    {
        this.bindings = bindings;
        ValidationError = validationError;
    }

    public bool HasBindings => bindings != null;

    public string? User => bindings?.DefaultTarget?.User;

    public DbtOutputBindingsValidationError? ValidationError { get; }

    public string? AttemptedFilePath { get; }

    /// <summary>
    /// Database and schema are chosen one field at a time: the mapping entry's value if set,
    /// otherwise defaultTarget's. For example, a mapping with only schema "STG" under a
    /// defaultTarget of DB/PUBLIC resolves to DB/STG. Role, warehouse and account always come from
    /// defaultTarget alone.
    /// </summary>
    public DbtBindingResolution Resolve(string mappingName)
    {
        if (bindings == null)
        {
            return new DbtBindingResolution();
        }

        bindings.Mappings.TryGetValue(mappingName, out var perMapping);
        var defaults = bindings.DefaultTarget;

        return new DbtBindingResolution
        {
            Database  = perMapping?.Database  ?? defaults?.Database,
            Schema    = perMapping?.Schema    ?? defaults?.Schema,
            Role      = defaults?.Role,
            Warehouse = defaults?.Warehouse,
            Account   = defaults?.Account,
        };
    }

    /// <summary>
    /// Each field falls back separately: orchestration.schema over defaultTarget.schema, and
    /// likewise for warehouse.
    /// </summary>
    public DbtOrchestrationBinding ResolveOrchestration()
    {
        var orch = bindings?.Orchestration;
        var defaults = bindings?.DefaultTarget;

        return new DbtOrchestrationBinding
        {
            Schema    = orch?.Schema    ?? defaults?.Schema,
            Warehouse = orch?.Warehouse ?? defaults?.Warehouse,
        };
    }

    /// <summary>
    /// Returns null without error when there is no search path, the folder does not exist, or no
    /// file is found.
    /// </summary>
    private DbtOutputBindings? LoadBindings(string? searchPath, out string? attemptedPath)
    {
        attemptedPath = null;

        if (fileSystem == null || string.IsNullOrEmpty(searchPath) || !fileSystem.DirectoryExists(searchPath))
        {
            return null;
        }

        // Use a recursive enumeration so the resolver finds the bindings file anywhere
        // under the ETL input path, not only at its top level.
        var matches = fileSystem.GetFiles(searchPath, BindingsFileName,
            new EnumerationOptions { RecurseSubdirectories = true });

        if (matches == null || matches.Length == 0)
        {
            return null;
        }

        // Two or more files anywhere in the tree are an error. The AttemptedPath becomes all the
        // matches joined by "; ".
        if (matches.Length > 1)
        {
            var paths = string.Join("\n  - ", matches.Select(p => p));
            throw new DbtOutputBindingsValidationException(
                $"Found {matches.Length} '{BindingsFileName}' files in the ETL input path. " +
                $"Exactly one is allowed. Found at:\n  - {paths}",
                string.Join("; ", matches));
        }

        attemptedPath = matches[0];
        var content = fileSystem.ReadAllText(matches[0]);
        try
        {
            return DbtOutputBindingsParser.Parse(content);
        }
        catch (DbtOutputBindingsValidationException ex)
        {
            // Rethrows with the file path attached, keeping any inner JSON exception, so the
            // constructor can report which file failed.
            throw ex.InnerException is not null
                ? new DbtOutputBindingsValidationException(ex.Message, ex.InnerException, matches[0])
                : new DbtOutputBindingsValidationException(ex.Message, matches[0]);
        }
    }
}
