/*
 * Holds a bulk copy found in a script: its destination table, column mappings, connection terms
 * and an optional variable.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

public sealed record SsisScriptBulkCopy(
    SsisScriptValue DestinationTable,
    IReadOnlyList<SsisScriptColumnMapping> Mappings,
    IReadOnlyList<SsisScriptTerm> Connection,
    string? Variable);
