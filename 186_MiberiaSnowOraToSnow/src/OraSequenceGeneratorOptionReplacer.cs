/*
 * Filters sequence generator options for Snowflake: only START WITH and INCREMENT BY options are
 * kept, and any other option is replaced by null. A kept START WITH whose value is a limit value,
 * or whose numeric literal exceeds the signed 64-bit range, is returned unchanged but gets an
 * issue decoration. The checks are exclusive, so a dropped option gets no issue and a limit value
 * is never range-checked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSequenceGeneratorOptionReplacer 
    : OraSingleReplaceAstDelegate<
        ISqlCommonSequenceGeneratorOption, 
        ISqlCommonSequenceGeneratorOption, 
        OraToSnowContext>
{
    /// <summary>
    /// This is 2^63, one more than long.MaxValue; a positive start must be below it, and a negative
    /// start may equal it because -2^63 is long.MinValue.
    /// </summary>
    private const ulong MAXVALUE = 9223372036854775808;

    protected override ISqlCommonSequenceGeneratorOption NewNode(
        ISqlCommonSequenceGeneratorOption node, 
        OraToSnowContext ctx)
    {
        ISqlCommonSequenceGeneratorOption result = node;

        if (!IsElementInSnowflake(node))
        {
            // For this reference type default is null, so the option is not kept.
            result = default;
        }
        else if (StartValueIsLimitValue(node))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SequenceStartValueCanNotBeLimitValue);
        }
        else if (StartValueExceedsSnowflakeMaxValue(node))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SequenceStartValueExceedsMaxValue);
        }

        return result;
    }

    private bool IsElementInSnowflake(ISqlCommonSequenceGeneratorOption element)
    {
        return element is OraIdentityStartWithOption
            || element is SqlSequenceGeneratorIncrementByOption;
    }

    private bool StartValueExceedsSnowflakeMaxValue(ISqlCommonSequenceGeneratorOption element)
    {
        // Only START WITH options holding a plain SqlSequenceGeneratorStartValue are
        // range-checked; every other option returns false.
        if (element is not OraIdentityStartWithOption { StartWithOption.Value: SqlSequenceGeneratorStartValue startValue })
        {
            return false;
        }

        // Text that does not parse as ulong leaves auxResult at 0, except an integer beyond the
        // unsigned range, which is treated as the largest value so that it is flagged.
        var literalText = startValue.StartValue.Literal.Text;
        if (!ulong.TryParse(literalText, out var auxResult)
            && System.Numerics.BigInteger.TryParse(literalText, out var bigResult)
            && bigResult > ulong.MaxValue)
        {
            // Example: a literal of twenty nines fails ulong parsing, parses as a BigInteger above
            // ulong.MaxValue, becomes ulong.MaxValue and so counts as too large.
            auxResult = ulong.MaxValue;
        }

        // A start counts as negative only if a sign is present and its operator text is exactly
        // "-".
        var startValueWithSign = startValue.StartValue.Sign is { HasValue: true } sign && sign.Value.Operator.Text.Equals("-");

        // Example: "9223372036854775808" gives 2^63 >= MAXVALUE and is flagged;
        // "-9223372036854775808" gives 2^63 > MAXVALUE, which is false, so it is not flagged.
        return startValueWithSign ? auxResult > MAXVALUE : auxResult >= MAXVALUE;
    }

    private bool StartValueIsLimitValue(ISqlCommonSequenceGeneratorOption element)
    {
        return element is OraIdentityStartWithOption { StartWithOption.Value: OraIdentityLimitValue};
    }
}
