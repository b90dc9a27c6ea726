namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
///     A synthesized session's file-level binding, to be emitted as a
///     dbt variable at Job (or DTSX/File) scope. Dbt default is a
///     placeholder derived from the session name so the Job renders
///     standalone; production repoints it to real paths.
/// </summary>
/// <param name="VarKey">
///     Fully qualified file-reference key (e.g.,
///     <c>PERSON_SILVER.SRC_PERSON.FLATFILE</c>).
/// </param>
/// <param name="Value">
///     Pre-wrapped Jinja substitution written as a LITERAL dbt variable
///     default (e.g., <c>['{{ var(...) }}']</c>). Literal file refs never
///     carry dbt-side interpolation per spec, so this is emitted verbatim.
/// </param>
public record SessionLocationSeed(string VarKey, string Value);
