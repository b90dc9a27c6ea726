using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces TRY_CONVERT(&lt;date-type&gt;, &lt;8-character-literal&gt;) and its equivalent
/// TRY_CAST(&lt;8-character literal&gt; AS &lt;date-type&gt;) with a direct Snowflake
/// TRY_TO_DATE call. After removing spaces, the literal must contain exactly eight ASCII
/// digits in YYYYMMDD order; other literals are not handled by this replacer.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryConvertEightDigitLiteralToDateReplacer : TSqlTryConvertCharacterToDateReplacerBase
{
    private const int PackedDateLength = 8;

    /// <summary>
    /// Only spaces are trimmed here, and the text must then be exactly eight ASCII digits; for
    /// example ' 20240131 ' qualifies, while '2024013a' and '240131' do not.
    /// </summary>
    protected override bool IsApplicableOperand(SqlExpr sourceOperand, TSqlToSnowContext context)
    {
        var value = GetSpaceTrimmedLiteralText(sourceOperand);
        return value is { Length: PackedDateLength } && value.All(char.IsAsciiDigit);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The literal is read again from the original node, so the emitted text is the trimmed
        // value that passed the applicability check.
        var operand = GetSpaceTrimmedLiteralText(GetSourceOperand(ctx.OriginalNode));
        if (operand is null)
            return node;
        MarkTransformed(ctx);

        // The literal is passed to TRY_TO_DATE in its trimmed form, so the surrounding spaces do
        // not reach the output.
        return TSqlFunctionCallBuilder.Call(
            "TRY_TO_DATE",
            Sql.LiteralExpr(operand),
            Sql.LiteralExpr(PackedDateFormat));
    }
}
