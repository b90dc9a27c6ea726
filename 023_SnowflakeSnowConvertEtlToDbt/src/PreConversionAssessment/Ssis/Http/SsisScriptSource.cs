using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// The recovered model of one script task's source: the literals assigned to its variables, the
/// response files it writes, and the characteristics (basic authentication, JSON deserialization,
/// the token grant) testbed needs to issue the same call.
/// </summary>
public sealed record SsisScriptSource(
    IReadOnlyDictionary<string, SsisScriptValue> Assignments,
    IReadOnlyList<SsisScriptWrite> Writes,
    IReadOnlyList<SsisScriptListing> Listings,
    bool MakesHttpCalls,
    string GrantType,
    bool UsesBasicAuth,
    IReadOnlyList<SsisScriptBulkCopy> BulkCopies,
    bool DeserializesJson);
