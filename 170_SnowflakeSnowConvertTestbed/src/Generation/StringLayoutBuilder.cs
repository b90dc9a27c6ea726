namespace Snowflake.SnowConvert.Testbed.Generation;
/// <summary>
/// Assembles string values from a <see cref="StringLayoutSpec" />: the prefix, the required
/// literals and the middle values form the head, the suffix and the end-anchored segments form the
/// tail, and letter slots fill the gap up to <c>MinLength</c>. Literal slots are fixed; digit and
/// letter slots are drawn per value. This class holds no Random; <see cref="Build" /> takes it.
/// </summary>
public sealed class StringLayoutBuilder
{
    private const string Digits = "0123456789";
    private const string Letters = "abcdefghijklmnopqrstuvwxyz";

    /// <summary>The value domain whose segments are filled with digits.</summary>
    private const string IntegerDomain = "integer";

    private const string ValidDate8 = "20200101";
    private const string ValidTimestamp14 = "20200101000000";

    /// <summary>
    /// Fixed values for segments whose width matches a date (<c>yyyyMMdd</c>) or a timestamp
    /// (<c>yyyyMMddHHmmss</c>), so such segments always hold a valid value.
    /// </summary>
    private static readonly IReadOnlyDictionary<int, string> BakedLiteralByWidth =
        new Dictionary<int, string>
        {
            [8] = ValidDate8,
            [14] = ValidTimestamp14,
        };

    private StringLayoutBuilder(Slot[] skeleton)
    {
        _skeleton = skeleton;
    }

    /// <summary>The slot skeleton, fixed per spec.</summary>
    private readonly Slot[] _skeleton;

    /// <summary>The length of every value this builder produces.</summary>
    public int Length => _skeleton.Length;

    public static StringLayoutBuilder ForSpec(StringLayoutSpec spec) => new(Assemble(spec));

    /// <summary>
    /// One value - literal slots copied, every digit or letter slot drawn from <paramref name="rng" />.
    /// </summary>
    public string Build(Random rng)
    {
        var chars = new char[_skeleton.Length];
        for (var i = 0; i < _skeleton.Length; i++)
        {
            // Literal slots keep their character; every other slot is drawn freshly on each call,
            // so values differ only in digit and letter slots.
            chars[i] = _skeleton[i].Kind switch
            {
                SlotKind.Digit => Digits[rng.Next(Digits.Length)],
                SlotKind.Letter => Letters[rng.Next(Letters.Length)],
                _ => _skeleton[i].Literal,
            };
        }

        return new string(chars);
    }

    /// <summary>
    /// The layout as a Faker mask: digit slots become '#', letter slots '?', literals stay as they are.
    /// </summary>
    public string ToFakerMask()
    {
        var chars = new char[_skeleton.Length];
        for (var i = 0; i < _skeleton.Length; i++)
        {
            chars[i] = _skeleton[i].Kind switch
            {
                SlotKind.Digit => '#',
                SlotKind.Letter => '?',
                _ => _skeleton[i].Literal,
            };
        }

        return new string(chars);
    }

    private static Slot[] Assemble(StringLayoutSpec spec)
    {
        // Malformed segments (zero width, or wider than their offset from the end) are skipped.
        var segments = (spec.Segments ?? []).Where(IsWellFormed).ToList();

        // Head: prefix, required literals, then middle values; contradicting middle values are dropped.
        var head = BuildHead(spec, contradicted: null);
        // Head and tail are built independently and concatenated, so a tail literal never
        // conflicts with a head literal.
        var tail = SegmentTail(segments, suffix: FirstNonEmpty(spec.Suffixes) ?? string.Empty);

        // Letter slots fill the gap between head and tail up to MinLength.
        var length = Math.Max(spec.MinLength ?? 0, head.Count + tail.Length);
        var hole = Math.Max(0, length - head.Count - tail.Length);

        var slots = new List<Slot>(head.Count + hole + tail.Length);
        slots.AddRange(head);
        for (var i = 0; i < hole; i++)
        {
            slots.Add(Slot.Letter());
        }

        slots.AddRange(tail);
        return [.. slots];
    }

    /// <summary>
    /// The tail, as wide as the suffix or the furthest-from-end segment. The suffix sits at the end;
    /// each segment is placed at its offset from the end as a baked literal, digit slots for an
    /// integer domain, or letter slots. Segments that do not fit are skipped.
    /// </summary>
    private static Slot[] SegmentTail(
        IReadOnlyList<StringSegmentSpec> segments,
        string suffix)
    {
        var tailLength = Math.Max(
            segments.Count > 0 ? segments.Max(s => s.OffsetFromEnd) : 0,
            suffix.Length);
        var tail = new Slot[tailLength];
        // Tail positions not covered by the suffix or a segment stay letters.
        System.Array.Fill(tail, Slot.Letter());
        for (var j = 0; j < suffix.Length; j++)
        {
            tail[tailLength - suffix.Length + j] = Slot.Lit(suffix[j]);
        }

        // Segments are written in list order over the suffix and over each other, so where they
        // overlap the later segment wins.
        foreach (var seg in segments)
        {
            // Offsets count from the end: in a 10-slot tail, a segment with offset 8 and width 2
            // starts at index 2.
            var start = tailLength - seg.OffsetFromEnd;
            // Well-formed segments always fit, because the tail is at least as long as the largest
            // offset. The check stays as a guard against overrun.
            if (start < 0 || start + seg.Width > tailLength)
            {
                continue;
            }

            var baked = BakedLiteral(seg);
            // A baked date or timestamp takes precedence over the domain, so an 8-wide integer
            // segment holds the fixed date, not digits.
            var numberDomain = baked is null && IsIntegerDomain(seg.ValueDomain);
            for (var j = 0; j < seg.Width; j++)
            {
                tail[start + j] = baked is not null
                    ? Slot.Lit(baked[j])
                    : numberDomain
                        ? Slot.Digit()
                        : Slot.Letter();
            }
        }

        return tail;
    }

    /// <summary>
    /// Pass <paramref name="contradicted" /> to collect the middle-value placements the head
    /// cannot honor.
    /// </summary>
    private static List<Slot> BuildHead(
        StringLayoutSpec spec,
        List<MiddleValueSpec>? contradicted)
    {
        var head = new List<Slot>();
        AppendLiteral(head, FirstNonEmpty(spec.Prefixes) ?? string.Empty);

        foreach (var required in (spec.RequiredLiterals ?? [])
            .Where(l => !string.IsNullOrEmpty(l.Literal))
            .OrderBy(l => l.MinPosition))
        {
            // Letter slots pad the head so the literal starts at its 1-based MinPosition; a
            // MinPosition of 3 over an empty head adds two letters. When the head is already past
            // that point, the literal is appended right after it, so literals never overlap.
            while (head.Count < required.MinPosition - 1)
            {
                head.Add(Slot.Letter());
            }

            AppendLiteral(head, required.Literal);
        }

        // Only the first well-formed value per position is tried, so duplicates at one position
        // never compete.
        foreach (var middle in FirstValuePerPosition(spec.MiddleValues))
        {
            // Middle values are placed after every required literal and prefix, so a clash with
            // those is dropped here rather than overwriting them. Positions are 1-based, so
            // position 1 maps to offset 0.
            if (!TryPlaceLiteralAt(head, middle.Position - 1, SliceLiteral(middle)))
            {
                contradicted?.Add(middle);
            }
        }

        return head;
    }

    /// <summary>
    /// Descriptions for the malformed segments <see cref="Assemble" /> drops.
    /// </summary>
    public static IReadOnlyList<string> DescribeDroppedSegments(StringLayoutSpec spec) =>
    [
        .. (spec?.Segments ?? [])
            .Where(s => !IsWellFormed(s))
            .Select(s => $"dropped a malformed mined string-layout segment (offset {s.OffsetFromEnd}, width {s.Width})"),
    ];

    /// <summary>
    /// The head placements the builder actually drops: malformed ones, plus middle values that
    /// contradict the prefix, a required literal, or an earlier middle value.
    /// </summary>
    public static IReadOnlyList<string> DescribeDroppedMiddleValues(StringLayoutSpec spec)
    {
        var middleValues = spec?.MiddleValues;
        if (middleValues is not { Count: > 0 })
        {
            return [];
        }

        var contradicted = new List<MiddleValueSpec>();
        // This runs the same head construction as Assemble, so the reported contradictions match
        // what the builder actually drops.
        BuildHead(spec!, contradicted);

        return
        [
            .. middleValues
                .Where(m => !IsWellFormed(m))
                .Select(m => $"dropped a malformed mined string-layout middle value (position {m.Position}, value '{m.Value}')"),
            .. contradicted.Select(m =>
                $"dropped a mined string-layout middle value that contradicts the prefix, a delimiter or an earlier middle value (position {m.Position}, value '{m.Value}')"),
        ];
    }

    private static bool IsWellFormed(StringSegmentSpec seg) =>
        seg.Width > 0 && seg.OffsetFromEnd >= seg.Width;

    private static bool IsWellFormed(MiddleValueSpec middle) =>
        middle.Position >= 1 && !string.IsNullOrEmpty(middle.Value);

    /// <summary>
    /// The literal placed for a middle value - the value, padded on the right with blanks to its
    /// slice width when that is longer.
    /// </summary>
    private static string SliceLiteral(MiddleValueSpec middle) =>
        middle.SliceWidth is { } width && width > middle.Value.Length
            ? middle.Value.PadRight(width)
            : middle.Value;

    /// <summary>
    /// The fixed value for a segment of a date or timestamp width, or null.
    /// </summary>
    private static string? BakedLiteral(StringSegmentSpec seg) =>
        BakedLiteralByWidth.GetValueOrDefault(seg.Width);

    private static bool IsIntegerDomain(string domain) =>
        string.Equals(domain, IntegerDomain, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Place <paramref name="literal" /> starting at 0-based <paramref name="start" /> - extend the
    /// head with letter slots to reach it, then overwrite forward. If any covered slot already holds
    /// a different literal character, nothing is placed and false is returned.
    /// </summary>
    private static bool TryPlaceLiteralAt(List<Slot> head, int start, string literal)
    {
        var literalChars = literal.Select((c, i) => (c, offset: start + i));
        // All characters are checked before anything is written, so a rejected literal leaves the
        // head unchanged. Letter or digit slots may be overwritten; only a differing literal
        // blocks placement.
        if (literalChars.Any(c =>
            c.offset < head.Count
            && head[c.offset].Kind == SlotKind.Literal
            && head[c.offset].Literal != c.c))
        {
            return false;
        }

        while (head.Count < start)
        {
            head.Add(Slot.Letter());
        }

        for (var i = 0; i < literal.Length; i++)
        {
            var offset = start + i;
            if (offset < head.Count)
            {
                head[offset] = Slot.Lit(literal[i]);
            }
            else
            {
                head.Add(Slot.Lit(literal[i]));
            }
        }

        return true;
    }

    /// <summary>
    /// Pick the first well-formed value for each position, ordered by position.
    /// </summary>
    private static IEnumerable<MiddleValueSpec> FirstValuePerPosition(
        IReadOnlyList<MiddleValueSpec>? middleValues) =>
        (middleValues ?? [])
        .Where(IsWellFormed)
        .GroupBy(m => m.Position)
        .Select(group => group.First())
        .OrderBy(m => m.Position);

    private static void AppendLiteral(List<Slot> slots, string literal)
    {
        foreach (var c in literal)
        {
            slots.Add(Slot.Lit(c));
        }
    }

    private static string? FirstNonEmpty(IReadOnlyList<string>? values) =>
        values?.FirstOrDefault(v => !string.IsNullOrEmpty(v));

    // A Literal Slot carries its CHAR; Digit/Letter Slots carry only a KIND.
    private enum SlotKind
    {
        Literal,
        Digit,
        Letter,
    }

    private readonly record struct Slot(SlotKind Kind, char Literal)
    {
        /// <summary>
        /// Digit and letter slots carry the default char, which is never read because the Kind
        /// switch handles them first.
        /// </summary>
        public static Slot Lit(char c) => new(SlotKind.Literal, c);

        public static Slot Digit() => new(SlotKind.Digit, default);

        public static Slot Letter() => new(SlotKind.Letter, default);
    }
}
