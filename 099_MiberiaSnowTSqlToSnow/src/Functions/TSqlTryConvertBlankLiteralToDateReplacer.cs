/*
 * Handles try-conversions to a date whose character source is blank, replacing the whole call with
 * TO_DATE over the base class's BlankStringDate literal and recording that a transformation took
 * place.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTryConvertBlankLiteralToDateReplacer : TSqlTryConvertCharacterToDateReplacerBase
    {

        protected override bool IsApplicableOperand(SqlExpr sourceOperand, TSqlToSnowContext context)
        {
            var rawLiteralText = GetSpaceTrimmedLiteralText(sourceOperand);
            // A null trim result fails this pattern, while text such as three spaces trims to
            // length 0 and matches.
            return rawLiteralText is { Length: 0 };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            MarkTransformed(ctx);
            return TSqlFunctionCallBuilder.Call("TO_DATE", Sql.LiteralExpr(BlankStringDate));
        }
    }
}
