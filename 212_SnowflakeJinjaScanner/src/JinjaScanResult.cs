/*
 * Immutable result bundling migratability, constructs, tokenized text, map entries and error.
 */
namespace Snowflake.Jinja.Scanner;

public sealed record JinjaScanResult(
    bool IsMigratable,
    IReadOnlyList<JinjaConstruct> Constructs,
    string TokenizedText,
    IReadOnlyList<JinjaMapEntry> MapEntries,
    string ParseError);
