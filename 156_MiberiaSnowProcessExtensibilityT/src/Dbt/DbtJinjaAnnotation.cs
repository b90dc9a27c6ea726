using System.Collections.Generic;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// One dbt <c>SSC-EWI-DBT0001</c> annotation: the jinja constructs at a single line that the
/// scanner could not convert. The line is where the annotation is anchored, and every
/// unsupported construct found on it is listed in <see cref="Kinds"/>.
/// </summary>
/// <param name="Line">1-based line in the translated content where the annotation is anchored.</param>
/// <param name="Kinds">The unconvertible jinja constructs found on that line.</param>
/// <param name="IsParseError">
/// True when the scanner reported a parse error but returned no unconvertible construct at
/// all.
/// </param>
public readonly record struct DbtJinjaAnnotation(
    int Line,
    IReadOnlyList<JinjaConstructKind> Kinds,
    bool IsParseError);
