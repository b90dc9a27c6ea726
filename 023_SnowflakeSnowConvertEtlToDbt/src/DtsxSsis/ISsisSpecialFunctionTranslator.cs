using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.SsisExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Strategy for emitting Snowflake SQL for SSIS expression functions whose semantics
/// require more than a flat name+arg substitution. Most SSIS functions only need a name
/// remap (e.g. <c>TOKENCOUNT(s, d)</c> → <c>SP_TOKENCOUNT(s, d)</c>), but some —
/// notably <c>TOKEN(s, d, n)</c> — depend on receiver/argument shape and benefit from
/// inline emission. Such functions should be encapsulated behind this interface rather
/// than added as more case branches on the main <c>SsisFunctionTranslator.MapFunctionName</c>.
/// </summary>
public interface ISsisSpecialFunctionTranslator
{
    /// <summary>
    /// Emit the Snowflake AST node for the given SSIS function call, or <c>null</c> if
    /// this translator does not handle the function name.
    /// </summary>
    SqlExpr? ConvertFunctionCall(SsisExprCall call, SsisExpressionTranslationContext ctx);
}
