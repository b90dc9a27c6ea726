/*
 * Counterpart of the interval replacer above. Range-qualified interval literals (those with a To
 * part) whose direct parent is a binary operation are always rebuilt from generated text, with no
 * EWI and no decoration check.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;


/// <summary>
/// Sustitutes a-day-to-hour Oracle interval to a Snow literal one.
/// </summary>
[Export ("Ora->Snow", typeof (IExtensibleAstDelegate))]
public class OraIntervalInsideBinaryExpReplacer : OraSingleReplaceAstDelegate<SqlIntervalLiteral, SqlIntervalLiteral, OraToSnowContext>
{
    protected override bool IsApplicable (SqlIntervalLiteral node, OraToSnowContext context)
    {
        var intervalQualifier = node.IntervalQualifier.Value;
        if (intervalQualifier != null && intervalQualifier.To.HasValue)
        {
            return context.Parent is SqlBinaryOperation;
        }
        return false;
    }

    protected override SqlIntervalLiteral NewNode(SqlIntervalLiteral node, OraToSnowContext ctx) 
    {
        OraIntervalLiteralUtils.GetMainPartsOfInterval (node, out var curQualifier, out var curValue, out var curSign);

        var literal = OraIntervalLiteralUtils.GenerateSfIntervalLiteral (curQualifier, curValue, curSign);

        // The result stays a SqlIntervalLiteral, as the declared output type requires, rather than
        // becoming a plain literal expression.
        return Sql.IntervalLiteral(literal, null, null);
    }
}
