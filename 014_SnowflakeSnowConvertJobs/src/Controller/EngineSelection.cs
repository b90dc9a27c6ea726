namespace Snowflake.SnowConvert.Jobs.Controller;

/// <summary>
/// Which engine runs a code processor (legacy tools, or the Rust core).
/// <para>
/// The decision is made when the controller is built.
/// </para>
/// </summary>
public sealed class EngineSelection
{
    /// <summary>
    /// Name of the command-line flag; it also labels errors when the flag supplied the value.
    /// </summary>
    public const string FlagName = "--engine";
    public const string LegacyChoice = "--engine legacy";

    /// <summary>
    /// The default engine for each processor type. Types not listed, such as Python and Druid,
    /// resolve to Legacy through KindFor.
    /// </summary>
    internal static readonly IReadOnlyDictionary<IsolatedCodeProcessorType, EngineKind> DefaultKinds =
        new Dictionary<IsolatedCodeProcessorType, EngineKind>
        {
            [IsolatedCodeProcessorType.SqlServer] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.AzureSynapse] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Sybase] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Teradata] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Oracle] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.BigQuery] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Postgresql] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Redshift] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Greenplum] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Hive] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Spark] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Databricks] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Netezza] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Db2] = EngineKind.Legacy,
            [IsolatedCodeProcessorType.Vertica] = EngineKind.Legacy
        };

    private readonly IReadOnlyDictionary<IsolatedCodeProcessorType, EngineKind> defaults;

    private EngineSelection(
        IReadOnlyDictionary<IsolatedCodeProcessorType, EngineKind> defaults,
        EngineKind? forced)
    {
        this.defaults = defaults;
        Forced = forced;
    }

    /// <summary>
    /// The engine forced from the command line, or <c>null</c> when each processor keeps its own default.
    /// </summary>
    public EngineKind? Forced { get; }

    /// <summary>
    /// Which engine runs this processor. The operator's choice wins completely.
    /// </summary>
    public EngineKind KindFor(IsolatedCodeProcessorType type)
    {
        // Forced overrides every default. Without it, a type missing from defaults runs on Legacy.
        return Forced ?? defaults.GetValueOrDefault(type, EngineKind.Legacy);
    }

    public override string ToString()
    {
        // Produces "legacy" or "rust" when an engine is forced, otherwise "default".
        return Forced?.ToString().ToLowerInvariant() ?? "default";
    }

    /// <summary>
    /// Resolves the flag, falling back to the environment variable.
    /// <para>
    /// An unknown value is told back as a message.
    /// </para>
    /// </summary>
    public static bool TryResolve(string? flagValue, string? environmentValue, out EngineSelection selection, out string? error)
    {
        // Default is set before any check, so callers get a usable selection even when the method
        // returns false.
        selection = Default;
        error = null;

        // A blank flag, meaning null, empty or whitespace only, defers to the environment value.
        // When both are blank, the defaults are kept and the method returns true.
        var requested = string.IsNullOrWhiteSpace(flagValue) ? environmentValue : flagValue;
        var source = string.IsNullOrWhiteSpace(flagValue) ? "SCAI_ENGINE" : FlagName;
        if (string.IsNullOrWhiteSpace(requested))
        {
            return true;
        }

        // Matching ignores case and surrounding spaces, so " Rust " is accepted.
        var kind = requested.Trim().ToLowerInvariant() switch
        {
            "legacy" => (EngineKind?)EngineKind.Legacy,
            "rust" => (EngineKind?)EngineKind.Rust,
            _ => null
        };
        if (kind is null)
        {
            error = $"The value '{requested.Trim()}' of {source} is not an engine. Use legacy or rust.";
            return false;
        }

        selection = new EngineSelection(DefaultKinds, kind);
        return true;
    }

    /// <summary>
    /// Lets the per-type defaults be replaced while nothing is forced.
    /// </summary>
    internal static EngineSelection WithDefaults(IReadOnlyDictionary<IsolatedCodeProcessorType, EngineKind> defaults)
    {
        return new EngineSelection(defaults, forced: null);
    }

    /// <summary>
    /// The application default: every processor on its normal engine.
    /// </summary>
    public static EngineSelection Default { get; } = new(DefaultKinds, forced: null);
}
