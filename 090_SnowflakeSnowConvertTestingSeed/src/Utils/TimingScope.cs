using System;
using System.Diagnostics;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

/// <summary>
/// Logs how long a scope took under the given label when it's disposed.
/// </summary>
internal sealed class TimingScope : IDisposable
{
    private readonly IScaiLogger logger;
    private readonly string label;
    private readonly Stopwatch stopwatch;

    public TimingScope(IScaiLogger logger, string label)
    {
        this.logger = logger;
        this.label = label;
        stopwatch = Stopwatch.StartNew();
    }

    public long ElapsedMilliseconds => stopwatch.ElapsedMilliseconds;

    public void Dispose()
    {
        logger.Info($"[timing] {label}: {stopwatch.ElapsedMilliseconds}ms");
    }
}
