using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// The raw, byte-exact block/property scanner over a DSX stream.
/// </summary>
/// <remarks>
/// This scanner hand-parses bytes into <c>BEGIN &lt;TYPE&gt;</c> / <c>END &lt;TYPE&gt;</c> block events and
/// property events, <b>without ever invoking a block parser</b>; <c>DsxFileCollector</c> gathers per-file
/// records from this scanner's <see cref="DsxScanEvent"/> stream.
///
/// Handled constructs:
/// <list type="number">
/// <item><description>HEREDOC: <c>=+=+=+=</c> opens a multi-line value that runs until the next line that is
/// exactly <c>=+=+=+=</c>.</description></item>
/// <item><description>Lines beginning with <c>BEGIN</c> or <c>END</c> but naming no block type are skipped
/// (no nesting discipline is enforced here).</description></item>
/// <item><description>A quoted value may contain <c>\"</c> and <c>\\</c>, which are kept as they are and do not
/// end the value; the value continues across line ends until the closing quote.</description></item>
/// </list>
/// Values are returned as <b>raw bytes</b>.
/// </remarks>
public sealed class DsxBlockScanner : IEnumerable<DsxScanEvent>
{
    /// <summary>The scanner's refill chunk size.</summary>
    private const int ChunkSize = 64 * 1024;

    /// <summary>The DataStage multi-line value delimiter.</summary>
    private const string HeredocMarker = "=+=+=+=";

    /// <summary>
    /// Read only through the cursor built in Scan, so each enumeration continues from wherever the
    /// stream position was left; a second foreach does not rewind.
    /// </summary>
    private readonly Stream stream;

    /// <summary>
    /// Creates a scanner over an already-open DSX stream. The scanner peeks and consumes it once;
    /// the caller owns (and disposes) the stream.
    /// </summary>
    public DsxBlockScanner(Stream stream)
    {
        this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
    }

    /// <inheritdoc />
    public IEnumerator<DsxScanEvent> GetEnumerator() => this.Scan().GetEnumerator();

    /// <inheritdoc />
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

    /// <summary>Tab and space (the only whitespace the DataStage DSX grammar uses for indentation).</summary>
    private static bool IsBlank(int b) => b == ' ' || b == '\t';

    /// <summary>Line-feed or carriage-return.</summary>
    private static bool IsLineEnd(int b) => b == '\n' || b == '\r';

    /// <summary>
    /// Scans the stream into block/property events. Deliberately lenient: stray structure it cannot
    /// classify is skipped line by line.
    /// </summary>
    private IEnumerable<DsxScanEvent> Scan()
    {
        // Offsets are counted from where the stream stood when enumeration began, not from byte
        // zero of the file.
        ByteCursor cursor = new(this.stream, ChunkSize);
        while (true)
        {
            // Structural indentation only -- line-end bytes are structure, so they are not skipped here.
            while (IsBlank(cursor.Peek()))
            {
                cursor.Read();
            }

            // Peek returns -1 only when a refill reads zero bytes, so end of stream is the loop's
            // sole exit.
            int head = cursor.Peek();
            if (head < 0)
            {
                yield break;
            }

            // A lone carriage return is consumed here as its own empty line; CRLF therefore costs
            // two passes, one per byte.
            if (IsLineEnd(head))
            {
                cursor.Read();
                continue;
            }

            // Taken before the first word so that BEGIN/END and property spans include the keyword
            // or key.
            long recordStart = cursor.Position;
            string word = ReadWord(cursor);
            // Reached when the head byte is neither blank nor line-end yet ReadWord stops at once,
            // which the current byte classes never allow; kept as a guard against a stall.
            if (word.Length == 0)
            {
                // A structural char that starts no token: skip the line.
                cursor.SkipToEndOfLine();
                continue;
            }

            // Keywords match ignoring case, and the emitted Type is upper-cased, so the collector
            // can compare types with plain equality.
            if (string.Equals(word, "BEGIN", StringComparison.OrdinalIgnoreCase)
                || string.Equals(word, "END", StringComparison.OrdinalIgnoreCase))
            {
                SkipBlank(cursor);
                string blockType = ReadWord(cursor);
                // Anything after the block type on the same line is dropped, and EndOffset lands
                // just after the line feed.
                cursor.SkipToEndOfLine();
                if (blockType.Length != 0)
                {
                    yield return new DsxScanEvent
                    {
                        Kind = string.Equals(word, "BEGIN", StringComparison.OrdinalIgnoreCase)
                            ? DsxScanEventKind.BlockStart
                            : DsxScanEventKind.BlockEnd,
                        Type = blockType.ToUpperInvariant(),
                        StartOffset = recordStart,
                        EndOffset = cursor.Position,
                    };
                }
                // else: a line that begins with BEGIN or END but names no block type is skipped.
            }
            else
            {
                SkipBlank(cursor);
                // A key with nothing after it yields no event, so a record with an empty value
                // disappears rather than appearing with an empty value.
                DsxScanEvent? property = ReadPropertyValue(cursor, word, recordStart);
                if (property is not null)
                {
                    yield return property;
                }
            }
        }
    }

    /// <summary>
    /// Reads a property event: <c>Key "encoded content"</c> (quoted, multi-line until the closing quote),
    /// <c>Key =+=+=+= ... =+=+=+=</c> (heredoc), or <c>Key bare-token</c>. The key has already been consumed;
    /// the cursor is at the value's first byte.
    /// </summary>
    private static DsxScanEvent? ReadPropertyValue(ByteCursor cursor, string key, long recordStart)
    {
        int first = cursor.Peek();
        // A quote only opens a quoted value when it is the value's first byte; a quote inside a
        // bare token stays part of the token.
        if (first == '"')
        {
            cursor.Read();
            byte[] quoted = ReadQuotedValue(cursor);
            // Text after the closing quote on the same line is discarded, as is the whole rest of
            // the line after a bare token.
            cursor.SkipToEndOfLine();
            return new DsxScanEvent
            {
                Kind = DsxScanEventKind.Property,
                Key = key,
                Value = quoted,
                IsRawLiteral = false,
                StartOffset = recordStart,
                EndOffset = cursor.Position,
            };
        }

        string token = ReadWord(cursor);
        if (token.Length == 0)
        {
            cursor.SkipToEndOfLine();
            return null;
        }

        // The marker must stand alone as a whole token; "=+=+=+=x" is read as a bare value.
        if (token == HeredocMarker)
        {
            // The rest of the marker line is dropped, so the body starts on the next line.
            cursor.SkipToEndOfLine();
            byte[] heredoc = ReadHeredocValue(cursor);
            return new DsxScanEvent
            {
                Kind = DsxScanEventKind.Property,
                Key = key,
                Value = heredoc,
                IsRawLiteral = true,
                StartOffset = recordStart,
                EndOffset = cursor.Position,
            };
        }

        // Bare token (e.g. `Property "Status" 0`): the token's own bytes are the value; the rest of the
        // line is skipped.
        cursor.SkipToEndOfLine();
        // ReadWord built the token one char per byte, so encoding it as Latin-1 gives back the
        // token's original bytes; the bare value is byte-exact.
        return new DsxScanEvent
        {
            Kind = DsxScanEventKind.Property,
            Key = key,
            Value = Encoding.Latin1.GetBytes(token),
            IsRawLiteral = false,
            StartOffset = recordStart,
            EndOffset = cursor.Position,
        };
    }

    /// <summary>
    /// Reads a quoted property body (opening quote already consumed). <c>\"</c> and <c>\\</c> are kept as
    /// both bytes and never close the value; a backslash before anything else is a literal backslash. The
    /// body continues across line ends until the closing quote.
    /// </summary>
    private static byte[] ReadQuotedValue(ByteCursor cursor)
    {
        List<byte> value = [];
        while (true)
        {
            int b = cursor.Read();
            if (b < 0)
            {
                // Unterminated quote: the value so far stands.
                return [.. value];
            }

            if (b == '\\')
            {
                int next = cursor.Peek();
                // Keeping the backslash with its escaped byte means the caller sees exactly what
                // the file holds, e.g. a\"b comes back as the four bytes a \ " b, and decoding
                // escapes is left to consumers.
                if (next == '"' || next == '\\')
                {
                    value.Add((byte)b);
                    // Consuming the escaped quote here is what stops it from ending the value.
                    value.Add((byte)cursor.Read());
                }
                else
                {
                    value.Add((byte)b);
                }
            }
            else if (b == '"')
            {
                return [.. value];
            }
            else
            {
                value.Add((byte)b);
            }
        }
    }

    /// <summary>
    /// Reads a <c>=+=+=+=</c> heredoc body (marker line already consumed): raw lines joined with
    /// <c>\n</c>, terminated by the next line that is exactly the marker or by end of stream.
    /// </summary>
    private static byte[] ReadHeredocValue(ByteCursor cursor)
    {
        List<byte> value = [];
        bool firstLine = true;
        while (true)
        {
            List<byte> line = [];
            while (true)
            {
                int b = cursor.Peek();
                if (b < 0 || IsLineEnd(b))
                {
                    break;
                }

                line.Add((byte)cursor.Read());
            }

            // Checked before SkipToEndOfLine, because after it Peek would look at the next line
            // instead of telling whether this line hit end of stream.
            bool atEof = cursor.Peek() < 0;
            // A CRLF line loses its carriage return here, since collection stopped at the first
            // line-end byte; line breaks are rebuilt as plain \n.
            cursor.SkipToEndOfLine();
            // Checked before the line is appended, so the terminator never becomes part of the
            // body.
            if (IsHeredocTerminator(line))
            {
                return [.. value];
            }

            // The separator goes between lines only, so a one-line body has no trailing \n; an
            // empty line still adds one.
            if (!firstLine)
            {
                value.Add((byte)'\n');
            }

            value.AddRange(line);
            firstLine = false;
            if (atEof)
            {
                // Unterminated heredoc: the value so far stands.
                return [.. value];
            }
        }
    }

    /// <summary>
    /// True when a line is exactly the <c>=+=+=+=</c> marker. EXACT match, NOT <c>TrimEnd</c>: a data line
    /// that merely starts with the marker must NOT terminate the body.
    /// </summary>
    private static bool IsHeredocTerminator(List<byte> line)
    {
        // A length check first makes leading or trailing blanks, or any suffix, fail the match.
        if (line.Count != HeredocMarker.Length)
        {
            return false;
        }

        for (int i = 0; i < HeredocMarker.Length; i++)
        {
            if (line[i] != (byte)HeredocMarker[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>Skips blanks only (line-ends are structure, never blanks).</summary>
    private static void SkipBlank(ByteCursor cursor)
    {
        while (IsBlank(cursor.Peek()))
        {
            cursor.Read();
        }
    }

    /// <summary>
    /// Reads a token up to the next blank, line-end or end of stream. Each byte becomes one <c>char</c>
    /// of the same value (a Latin-1 mapping).
    /// </summary>
    private static string ReadWord(ByteCursor cursor)
    {
        List<char> chars = [];
        while (true)
        {
            int b = cursor.Peek();
            if (b < 0 || IsBlank(b) || IsLineEnd(b))
            {
                break;
            }

            // The byte becomes a char of the same code, which keeps non-ASCII key bytes stable for
            // ordinal comparison.
            chars.Add((char)cursor.Read());
        }

        return new string([.. chars]);
    }

    /// <summary>
    /// Buffered byte cursor with absolute position tracking (the offsets feed
    /// <see cref="DsxScanEvent.StartOffset"/>/<see cref="DsxScanEvent.EndOffset"/>).
    /// </summary>
    private sealed class ByteCursor
    {
        private readonly Stream stream;
        private readonly byte[] chunk;
        /// <summary>
        /// Bytes in chunk[0..chunkLength); chunkPos is the next unread byte, and Position counts
        /// only bytes handed out by Read.
        /// </summary>
        private int chunkLength;
        private int chunkPos;

        public ByteCursor(Stream stream, int chunkSize)
        {
            this.stream = stream;
            this.chunk = new byte[chunkSize];
        }

        public long Position { get; private set; }

        public int Peek()
        {
            // Refilling only when the buffer is used up keeps Peek idempotent: repeated calls
            // return the same byte and leave Position unchanged.
            if (this.chunkPos >= this.chunkLength && !this.Refill())
            {
                return -1;
            }

            return this.chunk[this.chunkPos];
        }

        public int Read()
        {
            if (this.chunkPos >= this.chunkLength && !this.Refill())
            {
                return -1;
            }

            byte b = this.chunk[this.chunkPos];
            this.chunkPos++;
            this.Position++;
            return b;
        }

        /// <summary>Reads and consumes bytes through (and including) the next line-feed or EOF.</summary>
        public void SkipToEndOfLine()
        {
            while (true)
            {
                int b = this.Read();
                // Only line feed ends a line here; a lone CR is not treated as a line end, so on a
                // CR-only file this consumes lines up to the next LF or to end of stream.
                if (b < 0 || b == '\n')
                {
                    return;
                }
            }
        }

        private bool Refill()
        {
            // A short read is not end of stream; only a zero-byte read makes Refill report false.
            this.chunkLength = this.stream.Read(this.chunk, 0, this.chunk.Length);
            this.chunkPos = 0;
            return this.chunkLength > 0;
        }
    }
}

/// <summary>
/// Per-file model assembly over the raw <see cref="DsxBlockScanner"/> event stream: gathers the header
/// span, every code unit with its byte span and references, and every catalogue container with its entries.
/// </summary>
public static class DsxFileCollector
{
    /// <summary>The requirement keys a code unit may reference.</summary>
    private static readonly string[] RequirementKeys = ["TableDef", "Transform", "DataConnection"];

    /// <summary>
    /// Assembles one per-file model from the raw scanner: the header span, every code unit with
    /// its byte span, and every catalogue container record.
    /// </summary>
    public static DsxFileModel Collect(Stream stream, string sourceStem)
    {
        DsxFileModel model = new();
        DsxBlockScanner scanner = new(stream);

        // depth == 0: before an outer record; 1: inside it; >= 2: inside a nested record.
        int depth = 0;
        // Set only while depth is at least 1; the matching outer END must carry the same type,
        // compared ignoring case.
        string? outerType = null;
        long outerStart = 0L;
        UnitInProgress? unit = null;
        DsxCatalogueInProgress? catalogue = null;
        DsxCatalogueEntryInProgress? entry = null;
        // -1 means no root DSRECORD is open; the depth == rootDepth tests rely on real depths
        // never being negative.
        int rootDepth = -1;
        bool inRoot = false;
        string? pendingPropertyName = null;

        foreach (DsxScanEvent ev in scanner)
        {
            if (depth == 0)
            {
                if (ev.Kind != DsxScanEventKind.BlockStart)
                {
                    continue; // anything before the next BEGIN is ignored.
                }

                depth = 1;
                outerType = ev.Type;
                outerStart = ev.StartOffset;
                rootDepth = -1;
                inRoot = false;
                pendingPropertyName = null;
                // Other outer types, HEADER among them, keep depth counting while building neither
                // model.
                if (IsCodeUnitType(outerType))
                {
                    unit = new UnitInProgress { Type = outerType, Start = outerStart };
                }
                else if (IsCatalogueType(outerType))
                {
                    catalogue = new DsxCatalogueInProgress { Type = outerType, Start = outerStart };
                }

                continue;
            }

            // Only a BlockEnd at depth 1 closes HEADER, and it does so whatever type that END
            // names.
            if (depth == 1 && outerType == "HEADER" && ev.Kind == DsxScanEventKind.BlockEnd)
            {
                model.HeaderStart = outerStart;
                model.HeaderEnd = ev.EndOffset;
                depth = 0;
                outerType = null;
                continue;
            }

            if (ev.Kind == DsxScanEventKind.BlockStart)
            {
                depth++;
                // Only a DSRECORD directly inside a code unit can become the root; records nested
                // deeper are not considered.
                if (unit is not null && depth == 2 && string.Equals(ev.Type, "DSRECORD", StringComparison.OrdinalIgnoreCase))
                {
                    rootDepth = depth;
                    inRoot = false;
                }

                // An entry begins only when none is open, so records nested inside an entry stay
                // part of it.
                if (catalogue is not null && depth == 2 && entry is null)
                {
                    entry = new DsxCatalogueEntryInProgress { Start = ev.StartOffset };
                }

                continue;
            }

            if (ev.Kind == DsxScanEventKind.BlockEnd)
            {
                // An END at depth 1 that names a different type falls through and decrements depth
                // to 0 without saving the unit or catalogue.
                if (depth == 1 && string.Equals(ev.Type, outerType, StringComparison.OrdinalIgnoreCase))
                {
                    if (unit is not null)
                    {
                        unit.End = ev.EndOffset;
                        model.Units.Add(FinishUnit(unit, sourceStem, model.Units.Count));
                    }

                    if (catalogue is not null)
                    {
                        catalogue.End = ev.EndOffset;
                        // A repeated catalogue type in the same file replaces the earlier one.
                        model.Catalogues[catalogue.Type] = catalogue;
                    }

                    depth = 0;
                    outerType = null;
                    unit = null;
                    catalogue = null;
                    entry = null;
                    continue;
                }

                // This runs before depth is decremented, so it matches the END of the root record
                // itself.
                if (depth == rootDepth)
                {
                    rootDepth = -1;
                }

                if (catalogue is not null && depth == 2 && entry is not null)
                {
                    entry.End = ev.EndOffset;
                    if (entry.Key is not null)
                    {
                        // Entries without an Identifier are dropped; a repeated identifier, in any
                        // case, replaces the earlier entry.
                        catalogue.Entries[entry.Key] = entry;
                    }

                    entry = null;
                }

                depth--;
                continue;
            }

            // A property event.
            if (unit is not null)
            {
                if (depth == rootDepth)
                {
                    if (string.Equals(ev.Key, "Identifier", StringComparison.Ordinal))
                    {
                        // Membership in the root record is decided only by its Identifier, so a
                        // Name or JobType that comes before the Identifier is ignored.
                        inRoot = DecodeLatin1(ev.Value) == "ROOT";
                    }
                    else if (inRoot && string.Equals(ev.Key, "Name", StringComparison.Ordinal))
                    {
                        unit.RootName = DecodeLatin1(ev.Value);
                    }
                    else if (inRoot && string.Equals(ev.Key, "JobType", StringComparison.Ordinal))
                    {
                        unit.RootJobType = DecodeLatin1(ev.Value);
                    }
                }
                else if (depth == 1 && string.Equals(ev.Key, "Identifier", StringComparison.Ordinal))
                {
                    unit.BlockIdentifier = DecodeLatin1(ev.Value);
                }

                // Tracked at every depth: the most recent Name, from any record, is what a later
                // ParamType 13 refers to.
                if (string.Equals(ev.Key, "Name", StringComparison.Ordinal))
                {
                    pendingPropertyName = DecodeLatin1(ev.Value);
                }

                if (string.Equals(ev.Key, "ParamType", StringComparison.Ordinal)
                    && DecodeLatin1(ev.Value) == "13"
                    && pendingPropertyName is not null)
                {
                    // The set ignores case, so names that differ only in case count as one
                    // reference.
                    unit.ParamSetRefs.Add(pendingPropertyName);
                }

                foreach (string refKey in RequirementKeys)
                {
                    if (string.Equals(ev.Key, refKey, StringComparison.Ordinal))
                    {
                        foreach (string identity in SplitRequirementValue(refKey, ev.Value))
                        {
                            unit.RequirementRefs.Add((refKey, identity));
                        }
                    }
                }
            }

            // Only the first Identifier at any depth inside an entry becomes its key, even one
            // from a nested record.
            if (catalogue is not null && entry is not null
                && string.Equals(ev.Key, "Identifier", StringComparison.Ordinal) && entry.Key is null)
            {
                entry.Key = DecodeLatin1(ev.Value);
            }
        }

        // Only depth is checked; an unclosed HEADER block also sets this, and an unit still open
        // at end of stream is never added.
        model.Truncated = depth != 0;
        return model;
    }

    /// <summary>
    /// Marks every unit that collides with another unit of the SAME kind -- names that sanitize equal
    /// ignoring case -- as needing a suffix. All members of a colliding group are marked. Routines are
    /// excluded.
    /// </summary>
    public static void MarkCollisionGroups(List<DsxUnitIdentity> units)
    {
        Dictionary<(DsxUnitKind Kind, string Sanitized), List<DsxUnitIdentity>> groups = new();
        foreach (DsxUnitIdentity unit in units)
        {
            if (unit.Kind == DsxUnitKind.Routines)
            {
                continue;
            }

            (DsxUnitKind, string) key = (
                unit.Kind,
                FileSystem.FileNameSanitizer.Sanitize(unit.Name, true).ToUpperInvariant());
            if (!groups.TryGetValue(key, out List<DsxUnitIdentity>? members))
            {
                members = [];
                groups[key] = members;
            }

            members.Add(unit);
        }

        // Singletons stay unmarked; marking is one-way, so a flag already set on a unit is never
        // cleared here.
        foreach (List<DsxUnitIdentity> members in groups.Values.Where(members => members.Count > 1))
        {
            foreach (DsxUnitIdentity member in members)
            {
                member.NeedsSuffix = true;
            }
        }
    }

    private static bool IsCatalogueType(string type) =>
        type is "DSSTAGETYPES" or "DSTABLEDEFS" or "DSPARAMETERSETS"
            or "DSDATACONNECTIONS" or "DSTRANSFORMS" or "DSDATATYPES";

    private static bool IsCodeUnitType(string type) =>
        type is "DSJOB" or "DSSHAREDCONTAINER" or "DSROUTINES" or "DSEXECJOB" or "DSQSRULEASSEMBLY";

    private static string DecodeLatin1(byte[] bytes) => System.Text.Encoding.Latin1.GetString(bytes);

    /// <summary>
    /// Splits a requirement property value into identities. Only the <c>Transform</c> key is split: a
    /// leading <c>\(1B)</c> sentinel is stripped and <c>;</c> is the delimiter, with empty parts dropped.
    /// Other keys yield their whole value.
    /// </summary>
    private static IEnumerable<string> SplitRequirementValue(string key, byte[] rawValue)
    {
        string text = DecodeLatin1(rawValue);
        if (!string.Equals(key, "Transform", StringComparison.Ordinal))
        {
            yield return text;
            yield break;
        }

        if (text.StartsWith("\\(1B)", StringComparison.Ordinal))
        {
            // Only one leading sentinel is removed; the same text later in the value stays part of
            // a part.
            text = text["\\(1B)".Length..];
        }

        foreach (string part in text.Split(';'))
        {
            if (part.Length > 0)
            {
                yield return part;
            }
        }
    }

    /// <summary>
    /// Resolves a finished unit's kind and identity name: jobs and shared containers from the root record's
    /// name (falling back to the block identifier), compiled jobs and rule assemblies from the block
    /// identifier, routines from the source stem.
    /// </summary>
    private static DsxUnitIdentity FinishUnit(UnitInProgress unit, string sourceStem, int ordinal)
    {
        DsxUnitKind kind;
        string name;
        bool substituted;
        // Unit.Type already arrives upper-cased from the scanner, so ignoring case changes nothing
        // for DSX input.
        if (string.Equals(unit.Type, "DSJOB", StringComparison.OrdinalIgnoreCase))
        {
            // The value compared is the Latin-1 text of the JobType property, so "3" here matches
            // only the exact bare token 3.
            kind = unit.RootJobType switch
            {
                "3" => DsxUnitKind.ParallelJob,
                "2" => DsxUnitKind.SequenceJob,
                _ => DsxUnitKind.ServerJob, // jobtype 1 + defensive
            };
            (name, substituted) = DsxUnitFileNameBuilder.ResolveIdentityName(
                unit.RootName, unit.BlockIdentifier, kind.ToString(), ordinal);
        }
        else if (string.Equals(unit.Type, "DSSHAREDCONTAINER", StringComparison.OrdinalIgnoreCase))
        {
            kind = DsxUnitKind.SharedContainer;
            (name, substituted) = DsxUnitFileNameBuilder.ResolveIdentityName(
                unit.RootName, unit.BlockIdentifier, kind.ToString(), ordinal);
        }
        else if (string.Equals(unit.Type, "DSROUTINES", StringComparison.OrdinalIgnoreCase))
        {
            kind = DsxUnitKind.Routines;
            // Routines take the file's stem and never count as substituted, which is also why
            // collision grouping leaves them out.
            name = sourceStem;
            substituted = false;
        }
        else if (string.Equals(unit.Type, "DSEXECJOB", StringComparison.OrdinalIgnoreCase))
        {
            kind = DsxUnitKind.CompiledJob;
            (name, substituted) = DsxUnitFileNameBuilder.ResolveIdentityName(
                unit.BlockIdentifier, null, kind.ToString(), ordinal);
        }
        else
        {
            kind = DsxUnitKind.QsRuleAssembly;
            (name, substituted) = DsxUnitFileNameBuilder.ResolveIdentityName(
                unit.BlockIdentifier, null, kind.ToString(), ordinal);
        }

        return new DsxUnitIdentity
        {
            Kind = kind,
            Name = name,
            // The Latin-1 bytes of the resolved name.
            RawNameBytes = System.Text.Encoding.Latin1.GetBytes(name),
            Substituted = substituted,
            Start = unit.Start,
            End = unit.End,
            ParamSetRefs = unit.ParamSetRefs,
            RequirementRefs = unit.RequirementRefs,
        };
    }

    /// <summary>Code-unit gathering state (the <c>DsxCatalogueInProgress</c> counterpart for code blocks).</summary>
    private sealed class UnitInProgress
    {
        public string Type { get; set; } = string.Empty;
        public long Start { get; set; }
        public long End { get; set; }
        public string? RootName { get; set; }
        public string? RootJobType { get; set; }
        public string? BlockIdentifier { get; set; }
        public HashSet<string> ParamSetRefs { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<(string RefKey, string Identity)> RequirementRefs { get; } = [];
    }
}
