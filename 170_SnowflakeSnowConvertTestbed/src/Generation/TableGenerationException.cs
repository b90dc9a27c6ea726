namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Wraps a failure that escaped a table's generation, naming the table AND the pipeline phase, and
/// keeping the inner exception reachable in <see cref="Exception.InnerException"/>.
/// </summary>
public sealed class TableGenerationException : Exception
{
    /// <summary>The table under generation.</summary>
    public string Table { get; }

    /// <summary>The generation phase that was running when the failure surfaced.</summary>
    public TableGenerationStage Stage { get; }

    /// <param name="table">The table under generation.</param>
    /// <param name="stage">The generation phase that was running when the failure surfaced.</param>
    /// <param name="inner">
    /// The wrapped failure — preserved as <see cref="Exception.InnerException"/> and also embedded
    /// into the message as an exception TYPE NAME and MESSAGE only (no backtrace).
    /// </param>
    public TableGenerationException(string table, TableGenerationStage stage, Exception inner)
        : base($"Generating table '{table}' failed during {StageName(stage)}: " +
               $"{inner.GetType().Name}: {inner.Message}", inner)
    {
        Table = table;
        Stage = stage;
    }

    private static string StageName(TableGenerationStage stage)
        => stage is TableGenerationStage.ValueGeneration ? "value generation" : "row assembly";
}
