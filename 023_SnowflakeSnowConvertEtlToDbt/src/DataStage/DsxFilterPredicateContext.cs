/*
 * Column typing and parameter names for Filter WHERE translation; TryTranslate resolves only
 * parameters listed in DeclaredParameterNames, case-insensitively.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public sealed record DsxFilterPredicateContext(
    IReadOnlyDictionary<string, string> ColumnTypes,
    IReadOnlyCollection<string> DeclaredParameterNames,
    IReadOnlyCollection<string> UnresolvedParameters);
