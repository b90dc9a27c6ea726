using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// A recovered value as the script spells it, with each step resolved to its lexical kind.
/// </summary>
public sealed record SsisScriptValue(string Expression, IReadOnlyList<SsisScriptTerm> Terms);
