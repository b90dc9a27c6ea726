using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Generation;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SyntheticTestbed;

/// <summary>
///     SCAI-exclusive <see cref="IValueGenerator" />: fills columns through the Faker .NET API
///     (the bundled Python environment), asking once per fill and pulling values column by column as the writer
///     consumes them. Columns that were not requested, Faker faults on, or Faker returns too few values for, fall
///     back to the fallback generator, so no column ever receives an empty value list. The fallback columns
///     are counted and reported through <see cref="GenerationDiagnostics" /> rather than vanishing into a warning.
/// </summary>
public sealed class FakerValueGenerator : IValueGenerator
{
    /// <summary>
    /// Semantic hints are matched case-insensitively, and several hints share one provider, so
    /// "phone" and "phone_number" both map to phone_number.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> ProviderByHint =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["email"] = "email",
            ["name"] = "name",
            ["full_name"] = "name",
            ["first_name"] = "first_name",
            ["last_name"] = "last_name",
            ["city"] = "city",
            ["country"] = "country",
            ["address"] = "address",
            ["phone"] = "phone_number",
            ["phone_number"] = "phone_number",
            ["company"] = "company",
            ["url"] = "url",
            ["currency_code"] = "currency_code",
            ["country_code"] = "country_code",
            ["department"] = "department",
            ["division"] = "department"
        };

    private readonly IValueGenerator _fallback;
    private readonly IScaiLogger? _logger;
    private readonly FakerValueRunner _runner;

    private IReadOnlyList<string> _diagnostics = [];

    public FakerValueGenerator(FakerValueRunner runner, IValueGenerator fallback, IScaiLogger? logger = null)
    {
        _runner = runner;
        _fallback = fallback;
        _logger = logger;
    }

    /// <summary>Messages about columns that fell back to deterministic values because Faker faulted or under-delivered.</summary>
    public IReadOnlyList<string> GenerationDiagnostics => _diagnostics;

    /// <inheritdoc />
    public IReadOnlyList<object> Generate(ValueDemand demand)
    {
        using IEnumerator<IReadOnlyList<IReadOnlyList<object>>> streamed =
            GenerateStreaming([demand]).GetEnumerator();
        return streamed.MoveNext() ? streamed.Current[0] : [];
    }

    /// <inheritdoc />
    /// <remarks>
    ///     Yields one chunk per run of consecutive demands that share the same owner table.
    /// </remarks>
    public IEnumerable<IReadOnlyList<IReadOnlyList<object>>> GenerateStreaming(IReadOnlyList<ValueDemand> demands)
    {
        // The manifest holds only the demands Faker will serve. Its ids are the demand's position
        // in the input list, so a streamed group can be routed back to its column.
        var manifest = new List<FillDemand>();
        var isFaker = new bool[demands.Count];
        for (var index = 0; index < demands.Count; index++)
        {
            ValueDemand demand = demands[index];
            // Zero or negative counts are never sent to Faker. If such a demand is not flagged, it
            // goes through Deterministic, which returns an empty list for it.
            if (demand.Count <= 0 || !TryFakerProvider(demand, out string? provider, out IReadOnlyList<string>? args))
            {
                continue;
            }

            isFaker[index] = true;
            manifest.Add(new FillDemand(
                index.ToString(CultureInfo.InvariantCulture),
                demand.Seed,
                provider,
                demand.Count,
                args,
                demand.Owner,
                demand.Unique,
                demand.Keyed));
        }

        // Diagnostics are reset before streaming starts, so a reader during enumeration sees an
        // empty list until the finally block runs.
        _diagnostics = [];
        var faker = new StreamedFakerColumns(_runner, manifest, demands, _fallback, _logger);
        try
        {
            var chunkStart = 0;
            // The loop runs one step past the last demand so the final run of same-owner demands
            // is flushed. For owners A, A, B it yields chunks of sizes 2 and 1. Non-adjacent
            // demands with the same owner produce separate chunks.
            for (var index = 1; index <= demands.Count; index++)
            {
                if (index == demands.Count ||
                    !string.Equals(demands[index].Owner, demands[chunkStart].Owner, StringComparison.Ordinal))
                {
                    var chunk = new IReadOnlyList<object>[index - chunkStart];
                    for (var cell = chunkStart; cell < index; cell++)
                    {
                        // Columns are pulled in demand order. Values that Faker delivered for
                        // later columns wait in the pending map until those columns are asked for.
                        chunk[cell - chunkStart] = isFaker[cell] ? faker.Column(cell) : Deterministic(demands[cell]);
                    }

                    yield return chunk;
                    chunkStart = index;
                }
            }
        }
        finally
        {
            // This runs even if the caller stops enumerating early, so the fallback count covers
            // only the columns actually served.
            _diagnostics = FallbackDiagnostics(faker.FallbackColumns, faker.Faulted);
            faker.Dispose();
        }
    }

    /// <summary>Deterministic demands (enum domains) the Faker path never requested go straight to the fallback generator.</summary>
    private IReadOnlyList<object> Deterministic(ValueDemand demand) =>
        demand.Count > 0 ? _fallback.Generate(demand) : [];

    private static IReadOnlyList<string> FallbackDiagnostics(int fallbackColumns, bool faulted)
    {
        if (fallbackColumns == 0)
        {
            return [];
        }

        return
        [
            $"{fallbackColumns} column(s) fell back to placeholder values because the Faker backend " +
            $"{(faulted ? "failed" : "returned unusable values")}. Check that the bundled Python environment " +
            "is available (SCAI_PYTHON_PATH or the redistributable) and that Faker is installed; see the log."
        ];
    }

    /// <summary>Maps a column demand to a Faker provider and its arguments, or returns <see langword="false"/> if Faker should not be used.</summary>
    private static bool TryFakerProvider(ValueDemand demand,
        [NotNullWhen(true)] out string? provider,
        out IReadOnlyList<string>? args)
    {
        provider = null;
        args = null;

        // Enum domains, non-string kinds, uuid hints, time-zone columns and numeric partition keys
        // are all left to the fallback generator.
        if (demand.EnumDomain is { Count: > 0 })
        {
            return false;
        }

        if (demand.Kind != ValueKind.String)
        {
            return false;
        }

        if (string.Equals(demand.SemanticHint, "uuid", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (TimeZoneNameCatalog.NamesFor(demand).Count > 0)
        {
            return false;
        }

        if (demand.IsNumericPartitionKey)
        {
            return false;
        }

        var layout = demand.StringLayout;
        // A composable layout takes precedence over the semantic hint.
        if (layout is { IsComposable: true })
        {
            provider = "bothify";
            args = [StringLayoutBuilder.ForSpec(layout).ToFakerMask()];
            return true;
        }

        if (demand.SemanticHint is not null && ProviderByHint.TryGetValue(demand.SemanticHint, out provider))
        {
            return true;
        }

        if (demand.Unique)
        {
            provider = "lexify";
            // The mask length is MaxLength capped at 256, for example 40 '?' characters for MaxLength
            // 40. With no MaxLength it is 256.
            args = [new string('?', Math.Min(demand.MaxLength ?? 256, 256))];
            return true;
        }

        provider = "free_text";
        return true;
    }

    private static object[] ToObjects(IReadOnlyList<string> values, int cap)
    {
        var objects = new object[values.Count];
        for (var index = 0; index < values.Count; index++)
        {
            objects[index] = SyntheticStringWidths.FitToWidth(values[index], cap);
        }

        return objects;
    }

    /// <summary>
    /// Without a layout, width is capped at MaxLength and never exceeds 256. With a layout there is
    /// no cap.
    /// </summary>
    private static int EffectiveCap(ValueDemand demand) =>
        demand.StringLayout is null ? Math.Min(demand.MaxLength ?? 256, 256) : int.MaxValue;

    /// <summary>One streamed Faker fill, handing out each requested column's values as the stream delivers them.</summary>
    private sealed class StreamedFakerColumns : IDisposable
    {
        private readonly IReadOnlyList<ValueDemand> _demands;
        private readonly IValueGenerator _fallback;
        private readonly IScaiLogger? _logger;
        private readonly IEnumerator<IReadOnlyDictionary<string, IReadOnlyList<string>>>? _fragments;
        private readonly Dictionary<string, IReadOnlyList<string>> _pending = new(StringComparer.Ordinal);

        public StreamedFakerColumns(FakerValueRunner runner, IReadOnlyList<FillDemand> manifest,
            IReadOnlyList<ValueDemand> demands, IValueGenerator fallback, IScaiLogger? logger)
        {
            _demands = demands;
            _fallback = fallback;
            _logger = logger;
            // An empty manifest starts no Python run, and every lookup returns null.
            _fragments = manifest.Count == 0 ? null : runner.FillStreaming(manifest).GetEnumerator();
        }

        public int FallbackColumns { get; private set; }
        public bool Faulted { get; private set; }

        public IReadOnlyList<object> Column(int index)
        {
            IReadOnlyList<string>? values = Take(index.ToString(CultureInfo.InvariantCulture));
            // A column is accepted only if its value count exactly matches the demand. Too few or
            // too many values both send the column to the fallback.
            if (values is not null && values.Count == _demands[index].Count)
            {
                return ToObjects(values, EffectiveCap(_demands[index]));
            }

            // After a stream fault the error has already been logged once, so the per-column
            // warnings are suppressed.
            if (!Faulted)
            {
                _logger?.Warn("Faker fill returned no usable values for a column; falling back to the default generator.",
                    new Dictionary<string, object>
                    {
                        ["semanticHint"] = _demands[index].SemanticHint ?? "(none)"
                    });
            }

            FallbackColumns++;
            return _fallback.Generate(_demands[index]);
        }

        private IReadOnlyList<string>? Take(string id)
        {
            while (true)
            {
                // A column found earlier in a group is served from pending without reading further
                // from the stream.
                if (_pending.Remove(id, out IReadOnlyList<string>? values))
                {
                    return values;
                }

                // Once a fault is recorded, the stream is never advanced again, and all remaining
                // columns fall back.
                if (Faulted || _fragments is null)
                {
                    return null;
                }

                IReadOnlyDictionary<string, IReadOnlyList<string>> group;
                try
                {
                    if (!_fragments.MoveNext())
                    {
                        return null;
                    }

                    group = _fragments.Current;
                }
                catch (Exception streamError)
                {
                    _logger?.Error("Faker fill stream failed; falling back the columns it did not deliver.", streamError);
                    Faulted = true;
                    return null;
                }

                foreach (KeyValuePair<string, IReadOnlyList<string>> entry in group)
                {
                    // A group can hold several ids. All of them are buffered, and the loop
                    // continues until the wanted id appears or the stream ends.
                    _pending[entry.Key] = entry.Value;
                }
            }
        }

        public void Dispose() => _fragments?.Dispose();
    }
}

/// <summary>
///     One column in a batched Faker run. <c>Id</c> is an opaque token the caller uses to route each
///     generated value back to its column.
/// </summary>
public sealed record FillDemand(
    string Id,
    long Seed,
    string Provider,
    int Count,
    IReadOnlyList<string>? Args = null,
    string? Table = null,
    bool Unique = false,
    bool Keyed = false);
