using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Informatica overlay on the shared SQL pipeline. Informatica writes a mapping
/// parameter as $$Owner; ANTLR sees $ $ and drops the whole parameter, which in
/// an IN list makes the name vanish and shifts the remaining literals left.
/// </summary>
public sealed class InfPcEmbeddedSqlDialect : IEtlEmbeddedSqlDialect
{
    /// <summary>
    /// The lookahead removes only a $$ that has a word character after it, so $$Owner becomes Owner
    /// while a bare $$ stays.
    /// </summary>
    private static readonly Regex MappingVarSigilPattern = new(@"\$\$(?=\w)", RegexOptions.Compiled);

    public string Prepare(string sqlText) => MappingVarSigilPattern.Replace(sqlText, string.Empty);
}
