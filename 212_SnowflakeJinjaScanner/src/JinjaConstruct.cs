namespace Snowflake.Jinja.Scanner;

/// <summary>
/// A single migratable Jinja construct identified by the scanner.
/// Each record captures the kind of construct, the exact source text spanned
/// by the construct (including delimiters), and a source position annotation
/// that the transformer uses to replace the construct without touching the
/// surrounding SQL.
/// </summary>
public sealed record JinjaConstruct(
    JinjaConstructKind Kind,
    string OriginalText,
    string InnerText,
    int Position,
    int Line,
    int Column,
    string Snippet);
