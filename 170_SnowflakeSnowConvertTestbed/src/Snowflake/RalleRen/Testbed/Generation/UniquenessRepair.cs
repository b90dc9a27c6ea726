using System.Globalization;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The per-column domain handed to <see cref="UniquenessRepair"/>: how long a
/// TEXT value may be, whether its characters come from the hex set, the numeric
/// range the column's declared precision and scale allow, which characters the
/// column must not receive, and values the column already holds outside its own rows.
/// </summary>
internal readonly record struct ColumnRepairDomain(
    int? MaxLength = null,
    bool HexDomain = false,
    NumericKeyDomain? NumericDomain = null,
    string? ExcludedCharacters = null,
    IReadOnlyList<object?>? Taken = null);

/// <summary>
/// Restores the primary key uniqueness a dump's export format can destroy:
/// distinct keys rendered at a coarser scale or resolution may meet at one
/// value. The dump would then break the very PRIMARY/UNIQUE constraint its DDL
/// asserts, and every load would fail at the first repeat.
/// </summary>
/// <remarks>
/// A column the generator itself bound as a referencing foreign key is never
/// rewritten: it must carry exactly the parent key's values. What a column's
/// domain cannot hold is reported as unresolved rows.
/// </remarks>
internal static class UniquenessRepair
{
    private const string Alphabet = "0123456789abcdefghijklmnopqrstuvwxyz#$%&@~^+";
    private const string HexAlphabet = "0123456789ABCDEF";
    private const string Suffix = "_1";

    /// <summary>
    /// Restores uniqueness over one column's cells. Each duplicate is moved to an
    /// unused value inside the column's domain: a string with a known width takes
    /// the next free token of that width from one shared odometer, an integer or
    /// number steps through its declared range, and anything else is nudged until
    /// it is distinct. A column whose domain cannot hold the demand reports what
    /// it could not place; the caller fails the run.
    /// </summary>
    /// <param name="cells">The column's cell-value objects (the cast-rendered forms, so long/double/DateOnly/DateTime/TimeOnly/string/bool/null).</param>
    /// <param name="fkBound">Rows whose value the generator bound to reference a parent key; those values are fixed (and counted as taken) and never rewritten.</param>
    /// <param name="domain">The column's type contract: string width, allowed numeric range, character exclusion, and cells the column holds outside its own rows.</param>
    /// <returns>The number of rows the domain could not place; 0 means every key is distinct.</returns>
    public static int RepairColumn(object?[] cells, bool[] fkBound, ColumnRepairDomain domain = default)
    {
        var (maxLength, hexDomain, numericDomain, excludedCharacters, taken) = domain;
        var vocabulary = RepairVocabulary.Excluding(excludedCharacters);
        // The comparer folds case for strings, so "AB" and "ab" count as the same key here and one
        // of them is moved.
        var seen = new HashSet<object?>(CaseFoldingValueComparer.Instance);
        // A referencing column's cells are fixed (the parent's key bytes), so
        // they count as already used when siblings search for free values.
        // Values the column holds outside these rows are taken as well.
        foreach (var (cell, bound) in cells.Zip(fkBound))
            if (bound && cell is not null)
                seen.Add(cell);
        // Values listed in the domain's taken set are never handed out to a duplicate, even if no
        // row in this column holds them.
        if (taken is not null)
            seen.UnionWith(taken);
        // Once a numeric key's range is spent, later numeric duplicates are
        // counted as unresolved without walking the range again.
        var odometer = 0L;
        var boundaryClosing = false;
        var unresolved = 0;
        for (var row = 0; row < cells.Length; row++)
        {
            // Three kinds of rows stay as they are: rows bound to a parent key, null cells, and
            // the first occurrence of each value. For a first occurrence, seen.Add succeeds and
            // records the value, so only a later repeat reaches the repair below.
            if (fkBound[row] || cells[row] is not { } value || seen.Add(value)) continue;
            // Once one numeric duplicate has failed, its range has been walked in full and had no
            // free value. Later numeric duplicates in the column would find the same, so they are
            // counted without walking again.
            if (boundaryClosing && value is long or double)
            {
                unresolved++;
                continue;
            }
            object? fresh;
            switch (value)
            {
                case string when maxLength.HasValue:
                    var width = maxLength.Value;
                    var token = NextWidthBoundedString(seen, width,
                        hexDomain ? vocabulary.HexAlphabet : vocabulary.Alphabet, ref odometer);
                    fresh = token;
                    break;
                case long whole when numericDomain.HasValue:
                    fresh = NextRangeBoundedInteger(seen, whole, numericDomain.Value.Low, numericDomain.Value.High);
                    break;
                case double real when numericDomain.HasValue:
                    fresh = NextRangeBoundedNumber(seen, real, numericDomain.Value);
                    break;
                default:
                    fresh = PerturbUntilDistinct(seen, value, vocabulary.Suffix);
                    break;
            }
            if (fresh is null)
            {
                unresolved++;
                // Only a numeric duplicate with a declared range closes the boundary. A failed
                // string or perturbed value leaves later numeric rows free to search.
                if (value is long or double && numericDomain.HasValue)
                    boundaryClosing = true;
            }
            else
                cells[row] = fresh;
        }
        return unresolved;
    }

    /// <summary>
    /// Restores uniqueness over a composite key's components together. Cells holding a value their
    /// component forbids are stepped off it first. A row whose tuple repeats an earlier one is then
    /// moved: one perturbable component at a time from the right, and, when every perturbable
    /// component is a width-bounded string, through the shared mixed-radix odometer. Rows with a
    /// NULL component take no part (a NULL never collides), and cells bound to a parent key are
    /// never rewritten.
    /// </summary>
    /// <param name="components">The key's columns, in key order; every component covers the same rows.</param>
    /// <param name="excludedCharacters">Characters the repair must not write, or null.</param>
    /// <returns>The number of rows whose tuple could not be made distinct; 0 means every tuple is distinct.</returns>
    public static int RepairComposite(IReadOnlyList<CompositeComponent> components, string? excludedCharacters = null)
    {
        if (components.Count == 0)
            return 0;
        var vocabulary = RepairVocabulary.Excluding(excludedCharacters);
        var odometers = new long[components.Count];
        StepOffForbiddenValues(components, odometers, vocabulary);
        var rows = components[0].Cells.Length;
        var seen = new HashSet<string>(StringComparer.Ordinal);
        var unresolved = 0;
        // Rows no component may move are registered first, so a movable row never takes their
        // tuple; a repeat among them cannot be repaired at all.
        var fixedRow = new bool[rows];
        for (var row = 0; row < rows; row++)
        {
            fixedRow[row] = components.All(component => component.FkBound[row]);
            if (fixedRow[row] && !AnyNull(components, row) && !seen.Add(TupleKey(components, row)))
                unresolved++;
        }
        var stringWidth = components.Select(component => component.MaxLength).ToArray();
        for (var row = 0; row < rows; row++)
        {
            if (fixedRow[row] || AnyNull(components, row) || seen.Add(TupleKey(components, row)))
                continue;
            var perturbable = Enumerable.Range(0, components.Count)
                .Where(component => !components[component].FkBound[row])
                .ToList();
            if (TryPerturbRightToLeft(components, perturbable, row, seen, odometers, vocabulary))
                continue;
            if (perturbable.All(component => components[component].Cells[row] is string && stringWidth[component] is > 0)
                && FillTupleViaOdometer(components, perturbable, stringWidth, row, seen, odometers, vocabulary))
                continue;
            unresolved++;
        }
        return unresolved;
    }

    /// <summary>
    /// A reading-only duplicate count: how many of a column's masked cells would
    /// repeat an earlier one, under the repair's comparer.
    /// </summary>
    public static int CountMaskedDuplicates(object?[] cells, bool[] mask)
    {
        var seen = new HashSet<object?>(CaseFoldingValueComparer.Instance);
        var duplicates = 0;
        // The mask restricts the count to the selected rows. The first occurrence of a value is
        // never counted, only its repeats.
        for (var row = 0; row < cells.Length; row++)
            if (mask[row] && cells[row] is { } value && !seen.Add(value))
                duplicates++;
        return duplicates;
    }

    /// <summary>
    /// Restores uniqueness over a composite unique tuple's components together:
    /// each perturbable component receives the token its own odometer names, and
    /// the odometers advance as one mixed-radix counter until the row's tuple is
    /// new and every rewritten cell is allowed, or every combination is spent.
    /// </summary>
    private static bool FillTupleViaOdometer(
        IReadOnlyList<CompositeComponent> components, List<int> perturbable, int?[] stringWidth,
        int row, HashSet<string> seen, long[] odometers, RepairVocabulary vocabulary)
    {
        bool carry;
        do
        {
            foreach (var component in perturbable)
                components[component].Cells[row] = Encode(odometers[component], stringWidth[component]!.Value, vocabulary.Alphabet);
            // A candidate registers only when every rewritten cell is allowed;
            // the odometer advances either way.
            var walkable = perturbable.All(index => Allows(components[index], components[index].Cells[row]))
                && seen.Add(TupleKey(components, row));
            // The odometer advances even when a candidate succeeds. This way the next row starts
            // at the following combination instead of retrying one that is already registered.
            carry = AdvanceMixedRadix(perturbable, stringWidth, odometers, vocabulary.Alphabet);
            if (walkable) return true;
        }
        while (carry);
        return false;
    }

    private static bool AdvanceMixedRadix(List<int> perturbable, int?[] stringWidth, long[] odometers, string alphabet)
    {
        // The last perturbable component is the fastest digit. A component that wraps to 0 carries
        // into the one before it.
        for (var pivot = perturbable.Count - 1; pivot >= 0; pivot--)
        {
            var component = perturbable[pivot];
            odometers[component]++;
            // Each component wraps at the capacity of its own width, so the counter is
            // mixed-radix.
            if (odometers[component] < Capacity(stringWidth[component]!.Value, alphabet))
                return true;
            odometers[component] = 0;
        }
        // Every component wrapped: the odometer is exhausted.
        return false;
    }

    private static bool TryPerturbRightToLeft(IReadOnlyList<CompositeComponent> components, List<int> perturbable, int row, HashSet<string> seen, long[] odometers, RepairVocabulary vocabulary)
    {
        // The rightmost component is tried first; a failed attempt restores
        // the cell it changed.
        for (var i = perturbable.Count - 1; i >= 0; i--)
        {
            var original = components[perturbable[i]].Cells[row];
            if (TryMakeTupleDistinct(components, perturbable[i], row, seen, ref odometers[perturbable[i]], vocabulary))
                return true;
            // A component that could not make the tuple distinct is restored to its original value
            // before the next one is tried. This way only one component's change survives.
            components[perturbable[i]].Cells[row] = original;
        }
        return false;
    }

    /// <summary>
    /// Moves one component's cell in a row until the tuple is new. Strings walk
    /// tokens that fit their own declared width, numbers step within their
    /// declared range, dates and times move their clock value, and anything else
    /// falls back to its suffix; only exhaustion leaves this component unresolved.
    /// </summary>
    private static bool TryMakeTupleDistinct(IReadOnlyList<CompositeComponent> components, int component, int row,
        HashSet<string> seen, ref long odometer, RepairVocabulary vocabulary)
    {
        var maxLength = components[component].MaxLength;
        var numericDomain = components[component].NumericDomain;
        var current = components[component].Cells[row];
        if (current is long longOriginal && numericDomain is { } longDomain)
        {
            // An empty range has no value to move to.
            if (longDomain.Low > longDomain.High)
                return false;
            // Clamping makes the walk start inside the range even if the rendered value fell
            // outside it.
            var value = Math.Clamp(longOriginal, longDomain.Low, longDomain.High);
            var (keyBefore, keyAfter) = TupleKeyFrame(components, row, component);
            for (var tried = WalkLength(longDomain.Low, longDomain.High); tried > 0; tried--)
            {
                value = NextInRange(value, longDomain.Low, longDomain.High);
                if (!Allows(components[component], value)
                    || !seen.Add(keyBefore + KeyPart(value) + keyAfter))
                    continue;
                components[component].Cells[row] = value;
                return true;
            }
            // On exhaustion, the cell returns to its original value.
            components[component].Cells[row] = longOriginal;
            return false;
        }
        if (current is double realOriginal && numericDomain is { } realDomain)
        {
            var (keyBefore, keyAfter) = TupleKeyFrame(components, row, component);
            foreach (var candidate in DomainWalk(realOriginal, realDomain))
            {
                if (!Allows(components[component], candidate)
                    || !seen.Add(keyBefore + KeyPart(candidate) + keyAfter))
                    continue;
                components[component].Cells[row] = candidate;
                return true;
            }
            components[component].Cells[row] = realOriginal;
            return false;
        }
        while (true)
        {
            var original = components[component].Cells[row];
            if (original is null)
                break;
            object? next;
            if (original is string && maxLength.HasValue)
            {
                var fitted = NextToken(maxLength.Value, ref odometer, vocabulary.Alphabet);
                if (fitted is null)
                    return false;
                next = fitted;
            }
            else
            {
                next = Perturb(original, vocabulary.Suffix);
                // Perturb returns its input unchanged when it has no further value to offer, and
                // that ends the walk for this component.
                if (ReferenceEquals(next, original) || Equals(next, original))
                    return false;
            }
            components[component].Cells[row] = next;
            // A forbidden candidate stays in the cell only until the loop replaces it on the next
            // pass.
            if (!Allows(components[component], next))
                continue;
            if (!seen.Add(TupleKey(components, row)))
                continue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves every cell that holds a value its component forbids to the first
    /// allowed value that component's walk offers: integers and numbers step
    /// through their range, strings take their own declared-width tokens, and
    /// anything else walks its perturbations. A cell with no allowed alternative
    /// is left in place.
    /// </summary>
    private static void StepOffForbiddenValues(IReadOnlyList<CompositeComponent> components, long[] odometers, RepairVocabulary vocabulary)
    {
        for (var component = 0; component < components.Count; component++)
        {
            var current = components[component];
            // Components that forbid nothing need no pass.
            if (current.Forbidden is not { Count: > 0 })
                continue;
            for (var row = 0; row < current.Cells.Length; row++)
            {
                // Cells bound to a parent key keep the parent's value even if the column forbids
                // it.
                if (current.FkBound[row] || current.Cells[row] is not { } value)
                    continue;
                if (Allows(current, value))
                    continue;
                // When no allowed alternative exists, the forbidden value is kept as it is.
                if (FirstAllowed(current, value, ref odometers[component], vocabulary) is { } replacement)
                    current.Cells[row] = replacement;
            }
        }
    }

    private static object? FirstAllowed(CompositeComponent component, object value, ref long odometer, RepairVocabulary vocabulary)
    {
        switch (value)
        {
            case long whole when component.NumericDomain is { } integerDomain:
            {
                if (integerDomain.Low > integerDomain.High)
                    return null;
                var candidateValue = Math.Clamp(whole, integerDomain.Low, integerDomain.High);
                for (var tried = WalkLength(integerDomain.Low, integerDomain.High); tried > 0; tried--)
                {
                    candidateValue = NextInRange(candidateValue, integerDomain.Low, integerDomain.High);
                    if (Allows(component, candidateValue)) return candidateValue;
                }
                return null;
            }
            case double real when component.NumericDomain is { } realDomain:
                return DomainWalk(real, realDomain).Cast<object?>().FirstOrDefault(candidate => Allows(component, candidate));
            case string when component.MaxLength is { } width:
            {
                while (NextToken(width, ref odometer, vocabulary.Alphabet) is { } token)
                    if (Allows(component, token)) return token;
                return null;
            }
            default:
                // Each step perturbs the last candidate. The loop ends when Perturb stops changing
                // the value.
                for (var candidate = Perturb(value, vocabulary.Suffix); !Equals(candidate, value); value = candidate!, candidate = Perturb(value, vocabulary.Suffix))
                    if (Allows(component, candidate)) return candidate;
                return null;
        }
    }

    /// <summary>
    /// Whether a component's column admits a candidate: null is always allowed,
    /// and so is every value when the column forbids nothing.
    /// </summary>
    private static bool Allows(CompositeComponent component, object? candidate)
    {
        var forbidden = component.Forbidden;
        // Forbidden strings are matched without regard to case, in line with the key comparer.
        return forbidden is null || candidate is null || !forbidden.Contains(candidate, CaseFoldingValueComparer.Instance);
    }

    private static string? NextWidthBoundedString(HashSet<object?> seen, int width, string alphabet, ref long odometer)
    {
        if (width <= 0) return null;
        var capacity = Capacity(width, alphabet);
        // The odometer is shared by every duplicate in the column and only moves forward, so a
        // token is never offered twice. Tokens already in seen are skipped but still use up a
        // position.
        while (odometer < capacity)
        {
            var token = Encode(odometer++, width, alphabet);
            if (seen.Add(token)) return token;
        }
        return null;
    }

    private static object? NextRangeBoundedInteger(HashSet<object?> seen, long value, long low, long high)
    {
        if (low > high) return null;
        var candidate = Math.Clamp(value, low, high);
        // The loop runs WalkLength(low, high) times, which visits every other value in the range once. For
        // example, with low 1, high 3 and value 3, it tries 1 and then 2.
        for (var tried = WalkLength(low, high); tried > 0; tried--)
        {
            candidate = NextInRange(candidate, low, high);
            if (seen.Add(candidate)) return candidate;
        }
        return null;
    }

    /// <summary>
    /// Past high the walk wraps to low. For example, with low 0 and high 9, the value after 9 is 0.
    /// </summary>
    private static long NextInRange(long candidate, long low, long high) =>
        candidate < high ? candidate + 1 : low;

    /// <summary>
    /// The range size minus one, saturated so that a range spanning most of long does not overflow.
    /// </summary>
    private static long WalkLength(long low, long high) =>
        TableAssembler.SaturatingRangeSize(low, high) - 1;

    private static object? NextRangeBoundedNumber(HashSet<object?> seen, double value, NumericKeyDomain domain)
    {
        // DomainWalk yields nothing for an empty range.
        foreach (var candidate in DomainWalk(value, domain))
            if (seen.Add(candidate)) return candidate;
        return null;
    }

    private static IEnumerable<double> DomainWalk(double from, NumericKeyDomain domain)
    {
        if (domain.Low > domain.High) yield break;  // no lawful value to walk to
        var scale = NumericKeyDomain.ExactScale(domain.Scale);
        var factor = NumericKeyDomain.DoubleScaleFactor(scale);
        // The domain's Low and High are in scaled units. For example, at scale 2 the factor is
        // 100, so 12.34 becomes 1234 and the next candidate 1235 comes back as 12.35.
        var value = Math.Clamp(ToScaledUnits(from, factor), domain.Low, domain.High);
        for (var tried = WalkLength(domain.Low, domain.High); tried > 0; tried--)
        {
            value = NextInRange(value, domain.Low, domain.High);
            yield return Math.Round(value / factor, scale, MidpointRounding.AwayFromZero);
        }
    }

    private static long ToScaledUnits(double value, double factor)
    {
        var units = Math.Round(value * factor, MidpointRounding.AwayFromZero);
        // Out-of-range doubles are saturated here because casting them straight to long gives an
        // unspecified result.
        if (units >= long.MaxValue) return long.MaxValue;
        if (units <= long.MinValue) return long.MinValue;
        return (long)units;
    }

    /// <summary>
    /// The exact TupleKey prefix and suffix around the candidate cell. A perturbed
    /// component edits one cell, so its move is a three-part concatenation instead
    /// of a rebuild of the whole tuple key.
    /// </summary>
    private static (string KeyBefore, string KeyAfter) TupleKeyFrame(
        IReadOnlyList<CompositeComponent> components, int row, int component)
    {
        var builder = new System.Text.StringBuilder();
        for (var index = 0; index < component; index++)
        {
            // The separators are placed exactly as TupleKey places them, so keyBefore +
            // KeyPart(candidate) + keyAfter equals the full tuple key.
            if (index > 0) builder.Append('\u001F');
            builder.Append(KeyPart(components[index].Cells[row]));
        }
        // A leading component has an empty prefix and no separator.
        if (component > 0) builder.Append('\u001F');
        var keyBefore = builder.ToString();
        builder.Clear();
        for (int index = component + 1; index < components.Count; index++)
        {
            builder.Append('\u001F');
            builder.Append(KeyPart(components[index].Cells[row]));
        }
        return (keyBefore, builder.ToString());
    }

    private static string? NextToken(int width, ref long odometer, string alphabet)
    {
        if (width <= 0) return null;
        var capacity = Capacity(width, alphabet);
        return odometer < capacity ? Encode(odometer++, width, alphabet) : null;
    }

    private static object? PerturbUntilDistinct(HashSet<object?> seen, object value, string? suffix)
    {
        object? candidate = value;
        while (!seen.Add(candidate))
        {
            var next = Perturb(candidate, suffix);
            if (Equals(next, candidate)) return null;
            candidate = next;
        }
        return candidate;
    }

    private static string Encode(long index, int width,
        string alphabet = Alphabet)
    {
        var chars = new char[width];
        for (var i = width - 1; i >= 0; i--)
        {
            // The index is written as base-N digits, most significant first. For example, with the
            // hex alphabet and width 2, index 26 (1×16 + 10) encodes as "1A".
            chars[i] = alphabet[(int)(index % alphabet.Length)];
            index /= alphabet.Length;
        }
        return new string(chars);
    }

    private static long Capacity(int width,
        string alphabet = Alphabet)
    {
        if (alphabet.Length == 0) return 0;  // no digits to encode with
        long capacity = 1;
        for (var i = 0; i < width; i++)
        {
            // The multiplication is checked before it happens, so the result saturates at
            // long.MaxValue instead of overflowing. The default 44-character alphabet at width 2
            // holds 1936 tokens.
            if (capacity > long.MaxValue / alphabet.Length) return long.MaxValue;
            capacity *= alphabet.Length;
        }
        return capacity;
    }

    /// <summary>
    /// How many distinct values of a TEXT width the repair stream can produce:
    /// a positive width holds every token of that width, width 0 holds only the
    /// empty string, and a negative width holds nothing.
    /// </summary>
    internal static long DistinctCapacity(int width, bool hexDomain = false)
    {
        // The token stream needs width 0 and negative widths handled separately, because it cannot
        // produce them. Width 0 yields only the empty string, and a negative width yields nothing.
        if (width > 0) return Capacity(width, hexDomain ? HexAlphabet : Alphabet);
        return width == 0 ? 1 : 0;
    }

    // Numbers move by one, dates by a day, timestamps and times by a second,
    // and strings take the provided suffix; anything else (and a time at the
    // day's last second) comes back unchanged, which ends a walk.
    private static object? Perturb(object? value, string? suffix) => value switch
    {
        long i => i + 1,
        double d => d + 1,
        DateOnly date => date.AddDays(1),
        DateTime datetime => datetime.AddSeconds(1d),
        TimeOnly time => time.Ticks <= TimeOnly.MaxValue.Ticks - TimeSpan.TicksPerSecond
            ? time.Add(TimeSpan.FromSeconds(1)) : time,
        string s when suffix is not null => s + suffix,
        _ => value
    };

    private static bool AnyNull(IReadOnlyList<CompositeComponent> components, int row)
    {
        for (var component = 0; component < components.Count; component++)
            if (components[component].Cells[row] is null) return true;
        return false;
    }

    /// <summary>
    /// Joins a row's component values with a unit separator; the key set
    /// compares these keys ordinally and case-sensitively.
    /// </summary>
    private static string TupleKey(IReadOnlyList<CompositeComponent> components, int row)
    {
        var builder = new System.Text.StringBuilder();
        for (var component = 0; component < components.Count; component++)
        {
            if (component > 0) builder.Append('\u001F');
            builder.Append(KeyPart(components[component].Cells[row]));
        }
        return builder.ToString();
    }

    private static string KeyPart(object? value) => value switch
    {
        null => "\0",
        // Dates and times use the invariant round-trip format, so distinct
        // values never share a key part.
        DateOnly date => date.ToString("O", CultureInfo.InvariantCulture),
        DateTime datetime => datetime.ToString("O", CultureInfo.InvariantCulture),
        TimeOnly time => time.ToString("O", CultureInfo.InvariantCulture),
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty
    };

    /// <summary>
    /// The characters a repair may write: the token alphabet, the hex alphabet
    /// and the string suffix, each without the characters a column excludes.
    /// </summary>
    private readonly record struct RepairVocabulary(string Alphabet, string HexAlphabet, string? Suffix)
    {
        public static readonly RepairVocabulary Default =
            new(UniquenessRepair.Alphabet, UniquenessRepair.HexAlphabet, UniquenessRepair.Suffix);

        public static RepairVocabulary Excluding(string? excluded)
        {
            // When the exclusion touches none of the repair characters, the shared default
            // vocabulary is reused.
            if (string.IsNullOrEmpty(excluded)
                || !UniquenessRepair.Alphabet.Concat(UniquenessRepair.HexAlphabet).Concat(UniquenessRepair.Suffix).Any(excluded.Contains))
                return Default;
            var alphabet = Without(UniquenessRepair.Alphabet, excluded);
            var suffix = Without(UniquenessRepair.Suffix, excluded);
            // An emptied suffix falls back to the first remaining alphabet character.
            return new RepairVocabulary(alphabet, Without(UniquenessRepair.HexAlphabet, excluded),
                suffix.Length > 0 ? suffix : alphabet.Length > 0 ? alphabet.Substring(0, 1) : null);
        }

        private static string Without(string characters, string excluded) =>
            new string(characters.Where(c => !excluded.Contains(c)).ToArray());
    }

    /// <summary>
    /// Compares strings ordinally ignoring case and every other value by its
    /// own equality.
    /// </summary>
    internal sealed class CaseFoldingValueComparer : IEqualityComparer<object?>
    {
        public static readonly CaseFoldingValueComparer Instance = new();

        public new bool Equals(object? x, object? y) =>
            x is string left && y is string right
                ? string.Equals(left, right, StringComparison.OrdinalIgnoreCase)
                : object.Equals(x, y);

        /// <summary>
        /// Strings hash ignoring case so that the hash agrees with Equals. Every other value uses
        /// its own hash.
        /// </summary>
        public int GetHashCode(object obj) =>
            obj is string text ? StringComparer.OrdinalIgnoreCase.GetHashCode(text) : obj.GetHashCode();
    }
}
