using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// The candidate sets one scan of a job's SQL surface produces.
/// </summary>
/// <param name="TokenKeys">The distinct <c>#Name#</c> token keys.</param>
/// <param name="DottedReferences">The distinct <c>&lt;set&gt;.&lt;name&gt;</c> dotted references.</param>
/// <param name="ReferencedSetNames">The distinct <c>&lt;set&gt;</c> heads of those references.</param>
public record DsxJobParameterSetCandidateSet(
    IReadOnlySet<string> TokenKeys,
    IReadOnlySet<string> DottedReferences,
    IReadOnlySet<string> ReferencedSetNames);
