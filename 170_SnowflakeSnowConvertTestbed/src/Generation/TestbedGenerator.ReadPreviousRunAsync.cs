using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Drives a generation run: flag validation, the previous-run inputs, loads the IR.</summary>
public sealed partial class TestbedGenerator
{
    /// <summary>
    /// Reads the previous-run manifest and, under <paramref name="incremental"/>, the tested-copy log. A
    /// failure from either read is returned as is. A previous manifest supplies the seed and the run date;
    /// without one, <paramref name="seed"/> and <paramref name="runDate"/> are used.
    /// </summary>
    private async Task<Result<PreviousRun>> ReadPreviousRunAsync(string manifestPath, string execLogPath, bool incremental, int? seed, DateOnly? runDate, CancellationToken cancellationToken)
    {
        // A failed manifest read stops the run before the exec log is read, so a broken manifest
        // never reports an exec-log error.
        Result<(GenerationManifest, string)?> previousManifest = await ReadPreviousManifestAsync(manifestPath, incremental, seed, cancellationToken);
        if (!previousManifest.Ok)
        {
            return Result<PreviousRun>.Failure(previousManifest.Error);
        }

        (GenerationManifest, string)? manifestRead = previousManifest.Data;
        // Both parts are null when no previous manifest was returned; the seed and run date then
        // fall back to the caller's values.
        GenerationManifest previousParsed = manifestRead?.Item1;
        string previousRunDirectory = manifestRead?.Item2;

        Result<IReadOnlyList<string>> previousExecLog = await ReadPreviousExecLogAsync(
            execLogPath, incremental, cancellationToken);
        if (!previousExecLog.Ok)
        {
            return Result<PreviousRun>.Failure(previousExecLog.Error);
        }

        // A previous manifest's seed and run date win over the arguments, so a resumed run
        // reproduces the earlier run's values.
        return Result<PreviousRun>.Success(new PreviousRun(
            previousParsed,
            previousRunDirectory,
            previousExecLog.Data,
            previousParsed?.Seed ?? seed,
            previousParsed?.RunDate ?? runDate));
    }
}
