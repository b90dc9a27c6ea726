using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>A response file the script writes, with its name recovered and the encoding the write implies.</summary>
public sealed record SsisScriptWrite(string Expression, IReadOnlyList<SsisScriptTerm> Terms, TestbedHttpEncoding Encoding);
