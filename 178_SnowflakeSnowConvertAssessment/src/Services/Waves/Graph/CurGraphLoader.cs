using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// Loads a project root's Code Unit Registry and builds the queryable graph from it (SA-T71041
/// §5.4.1 step 3). This is the waves command layer's one <see cref="CodeUnit"/> consumer: it asks
/// the registry service for the units <i>init</i> indexed under the root — it never scans source
/// itself and never writes anything (SA-T71041 §5.1, §6).
/// </summary>
/// <remarks>
/// The registry is populated by SCAI's <c>init</c>, which <c>CodeConverter</c> runs as a backend
/// prerequisite before analysis; graph creation reads what it left on disk and returns every
/// structured issue (explanation/01-explanation.md §4.3).
/// </remarks>
internal sealed class CurGraphLoader
{
    private readonly ICodeUnitRegistryProvider registryProvider;
    private readonly IFileSystemService fileSystem;

    public CurGraphLoader(ICodeUnitRegistryProvider registryProvider, IFileSystemService fileSystem)
    {
        this.registryProvider = registryProvider;
        this.fileSystem = fileSystem;
    }

    /// <summary>Loads <paramref name="projectRoot"/>'s registry and builds the graph.</summary>
    /// <remarks>
    /// Fails — rather than returning an empty graph — when the root does not exist (A1) or its
    /// registry was never initialized (A3): a missing, unreadable, or unparsable registry is a
    /// structured issue, never a thrown exception (explanation/02-plan.md §3.3, D5).
    /// </remarks>
    public Result<CurGraph> Load(string projectRoot)
    {
        // The registry is loaded before enrichment because the enrichment reader takes the loaded
        // units as input.
        if (!LoadUnits(projectRoot).TryRead(out IReadOnlyList<CodeUnit> codeUnits, out Error unitsError))
        {
            return Result<CurGraph>.Failure(unitsError);
        }

        // A failure to read enrichment fails the whole load, so no graph is built without the
        // registry edges it is meant to add to.
        if (!WaveGraphEnrichmentReader.Read(fileSystem, projectRoot, codeUnits)
            .TryRead(out IReadOnlyList<WaveGraphEnrichmentEdge> enrichment, out Error enrichmentError))
        {
            return Result<CurGraph>.Failure(enrichmentError);
        }

        return Result<CurGraph>.Success(CurGraph.From(codeUnits, enrichment));
    }

    /// <summary>
    /// Loads <paramref name="projectRoot"/>'s registry as its code units, without building any
    /// graph — the units <i>init</i> indexed, including their relations and errors. Every check
    /// that needs only the registry (deprecation, preflight) reads from this.
    /// </summary>
    public Result<IReadOnlyList<CodeUnit>> LoadUnits(string projectRoot)
    {
        // A blank root is reported with the same code and message as a missing directory, so
        // callers cannot tell the two apart by code.
        if (string.IsNullOrWhiteSpace(projectRoot) || !fileSystem.DirectoryExists(projectRoot))
        {
            return Result<IReadOnlyList<CodeUnit>>.Failure(
                "ASM0011",
                $"Project root '{projectRoot}' does not exist.");
        }

        // This is checked before FindAll, so an uninitialized root gets its own message instead of
        // an empty or failed find.
        if (!registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result<IReadOnlyList<CodeUnit>>.Failure(
                "ASM0011",
                $"Registry is not initialized under '{projectRoot}'.");
        }

        // Dependencies are requested explicitly, since the graph's edges are built only from each
        // unit's Dependencies.
        if (!registryProvider
            .FindAll(projectRoot, new FindOptions { IncludeDependencies = true })
            .TryRead(out IReadOnlyList<CodeUnit> codeUnits, out Error registryError))
        {
            // Details is preferred over Message, and a fixed text is used when both are null, so
            // the failure message is never left with a blank reason.
            string details = registryError.Details ?? registryError.Message ?? "unknown error";
            return Result<IReadOnlyList<CodeUnit>>.Failure(
                "ASM0011",
                $"Failed to load code unit registry: {details}");
        }

        return Result<IReadOnlyList<CodeUnit>>.Success(codeUnits);
    }
}
