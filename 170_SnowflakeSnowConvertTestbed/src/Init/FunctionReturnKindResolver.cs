using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Decides whether a function returns a table or a scalar. The signature's
/// return targets decide first, and a <c>TABLE</c> target names a table
/// function. When the signature leaves the question open, the function's own
/// header in its source file decides.
/// </summary>
internal sealed partial class FunctionReturnKindResolver
{
    private const string TableTargetType = "TABLE";
    private const string UnknownTargetType = "UNKNOWN";

    private readonly IFileSystem fileSystem;

    public FunctionReturnKindResolver(IFileSystem fileSystem)
    {
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// Returns "table" or "scalar" for a function unit, or null when neither
    /// the signature nor the source decides. A source read that fails is
    /// reported through <paramref name="report"/>.
    /// </summary>
    public string? Resolve(CodeUnit unit, string? objectType, string projectRoot, Action<string>? report = null)
    {
        // Only functions are resolved; every other object type returns null.
        if (!string.Equals(objectType, "FUNCTION", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // The source file is read only when the signature leaves the kind open.
        return FromSignature(unit) ?? FromSource(unit, projectRoot, report);
    }

    private static string? FromSignature(CodeUnit unit)
    {
        string? scalar = null;
        // A missing signature, parameter set or returns list counts as no return targets.
        foreach (var parameter in unit.Signature?.Parameters?.Returns ?? [])
        {
            var targetType = parameter?.TargetType;
            // Any TABLE target settles the kind at once, whatever targets come before it.
            if (string.Equals(targetType, TableTargetType, StringComparison.OrdinalIgnoreCase))
            {
                return "table";
            }

            // Blank and UNKNOWN targets leave the kind open; any other target marks a scalar
            // unless a later one is TABLE.
            if (!string.IsNullOrWhiteSpace(targetType) &&
                !string.Equals(targetType, UnknownTargetType, StringComparison.OrdinalIgnoreCase))
            {
                scalar = "scalar";
            }
        }

        return scalar;
    }

    private string? FromSource(CodeUnit unit, string projectRoot, Action<string>? report)
    {
        var declared = unit.Files?.Source?.Path;
        if (declared is not { Length: > 0 })
        {
            return null;
        }

        // A relative declared path is taken from the project root.
        var resolved = fileSystem.Path.IsPathRooted(declared) ? declared : fileSystem.Path.Combine(projectRoot, declared);
        if (!fileSystem.File.Exists(resolved))
        {
            return null;
        }

        // Null when the file cannot be read.
        var source = ReadOrNull(resolved, unit, declared, report);
        // Masking comes before matching, so headers and keywords inside masked text are not
        // matched.
        var header = source is null ? null : OwnHeader(SqlSourceMask.Masked(source), unit.Source);
        if (header is null)
        {
            return null;
        }

        // The first RETURNS clause decides: a TABLE target, or a PIPELINED
        // keyword after the clause, marks a table function.
        var clause = ReturnsClause().Match(header);
        if (!clause.Success)
        {
            return null;
        }

        // PIPELINED is sought only after the clause, so the keyword earlier in the header does not
        // count.
        return clause.Groups["table"].Success || Pipelined().IsMatch(header, clause.Index + clause.Length)
            ? "table"
            : "scalar";
    }

    /// <summary>
    /// The header text of the function named by <paramref name="identity"/>,
    /// from the end of its parameter list to the start of its body, or null
    /// when no single header can be chosen.
    /// </summary>
    private static string? OwnHeader(string source, Source? identity)
    {
        var headers = FunctionHeader().Matches(source);

        // A negative index means no single header could be chosen.
        var declared = OwnHeaderIndex(headers, identity);
        if (declared < 0)
        {
            return null;
        }

        // The own body runs to the next header, else to the source's end.
        var header = headers[declared];
        var next = declared + 1 < headers.Count ? headers[declared + 1].Index : source.Length;

        int start;
        // A parameter list that never closes before the next header gives no header.
        if (AfterParameters(source, header.Index + header.Length, next) is { } afterParameters)
        {
            start = afterParameters;
        }
        else
        {
            return null;
        }

        // The body begins at the first AS, IS or BEGIN after the parameters.
        var body = BodyStart().Match(source, start);
        // A body keyword beyond the next header belongs to another function and is ignored.
        if (body.Success && body.Index < next)
        {
            next = body.Index;
        }

        return source[start..next];
    }

    /// <summary>
    /// The offset after the parameter list following a function name. When no
    /// list follows, it is the name's end. It is null when the list does not
    /// close before <paramref name="limit"/>. Quoted and bracketed spans are
    /// skipped, and whitespace may come before the opening parenthesis.
    /// </summary>
    private static int? AfterParameters(string source, int nameEnd, int limit)
    {
        var open = nameEnd;
        while (open < limit && char.IsWhiteSpace(source[open]))
        {
            open++;
        }

        // Without an opening parenthesis the header starts right after the name.
        if (open >= limit || source[open] != '(')
        {
            return nameEnd;
        }

        var depth = 0;
        for (var index = open; index < limit; index++)
        {
            var character = source[index];
            // Parentheses inside quoted or bracketed identifiers are not counted; an unclosed
            // delimiter gives no offset.
            if (character is '"' or '[')
            {
                var close = source.IndexOf(source[index] == '[' ? ']' : '"', index + 1);
                if (close < 0 || close >= limit)
                {
                    return null;
                }

                index = close;
                continue;
            }

            // The scan starts on the opening parenthesis, so depth first becomes 1 and reaches 0
            // at its matching close.
            depth += character == '(' ? 1 : character == ')' ? -1 : 0;
            if (depth == 0)
            {
                return index + 1;
            }
        }

        return null;
    }

    /// <summary>
    /// Chooses the matching header by its last name segment, then narrows by
    /// schema and database segments while several remain. A source whose
    /// segments match no header falls back to its single header, and to no
    /// selection when there are several.
    /// </summary>
    private static int OwnHeaderIndex(MatchCollection headers, Source? identity)
    {
        if (string.IsNullOrWhiteSpace(identity?.Name))
        {
            // Without a name, only a lone header can be chosen.
            return headers.Count == 1 ? 0 : -1;
        }

        var candidates = WithSegment(headers, Enumerable.Range(0, headers.Count), fromEnd: 1, identity.Name);
        if (candidates.Count == 0)
        {
            return headers.Count == 1 ? 0 : -1;
        }

        // Schema and database narrow only while several remain, so a header without those segments
        // still wins when alone.
        if (candidates.Count > 1 && !string.IsNullOrWhiteSpace(identity.Schema))
        {
            candidates = WithSegment(headers, candidates, fromEnd: 2, identity.Schema);
        }

        if (candidates.Count > 1 && !string.IsNullOrWhiteSpace(identity.Database))
        {
            candidates = WithSegment(headers, candidates, fromEnd: 3, identity.Database);
        }

        return candidates.Count == 1 ? candidates[0] : -1;
    }

    private static List<int> WithSegment(MatchCollection headers, IEnumerable<int> candidates, int fromEnd, string wanted)
    {
        var name = Undelimited(wanted);
        return candidates.Where(i =>
        {
            var segments = headers[i].Groups["segment"].Captures;
            // Headers with too few segments drop out, and a quoted segment matches its bare
            // spelling case-insensitively.
            return segments.Count >= fromEnd &&
                segments[segments.Count - fromEnd].Value is var value &&
                string.Equals(Undelimited(value), name, StringComparison.OrdinalIgnoreCase);
        }).ToList();
    }

    /// <summary>
    /// An identifier with its delimiters stripped, so a quoted identity matches
    /// its bare segment.
    /// </summary>
    private static string Undelimited(string identifier)
        => Snowflake.SnowConvert.Testbed.Emit.IdentifierNormalizer.StripPart(identifier.Trim());

    private string? ReadOrNull(string path, CodeUnit unit, string declared, Action<string>? report)
    {
        try
        {
            return fileSystem.File.ReadAllText(path);
        }
        catch (Exception exception) when (exception is System.IO.IOException or UnauthorizedAccessException)
        {
            report?.Invoke(
                $"Could not read the source of function '{unit.Id}' at '{declared}' ({exception.Message}); " +
                "its return kind is left unresolved.");
            return null;
        }
    }

    [GeneratedRegex(@"\bRETURNS?\s+(?:@\w+\s+)?(?:(?<table>TABLE)\b|[\w\[""`])", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex ReturnsClause();

    [GeneratedRegex(@"\bPIPELINED\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Pipelined();

    /// <summary>
    /// The lazy run of up to three words admits modifiers between the verb and FUNCTION, and each
    /// dotted part is captured as a segment, last one the name.
    /// </summary>
    [GeneratedRegex(
        @"\b(?:CREATE|ALTER|REPLACE)\s+(?:\w+\s+){0,3}?FUNCTION\s+" +
        @"(?:IF\s+NOT\s+EXISTS\s+)?(?<segment>\[(?:[^\]]|\]\])+\]|""(?:[^""]|"""")+""|[\w$#]+)" +
        @"(?:\s*\.\s*(?<segment>\[(?:[^\]]|\]\])+\]|""(?:[^""]|"""")+""|[\w$#]+))*",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex FunctionHeader();

    [GeneratedRegex(@"\b(?:AS|IS|BEGIN)\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex BodyStart();
}
