using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.T12ToSnow.PreProcess;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Turns a RANGE_N partition into an Iceberg transform: a date transform when an interval keyword
/// is found, otherwise a BUCKET over the numeric range.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPartitionByRangeToIcebergReplacer : SingleReplaceAstDelegate<TdRangeN, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string Bucket = "BUCKET";

    public override PriorityLevel SCPriority => PriorityLevel.Minimum;

    protected override SqlFunctionExpr? NewNode(TdRangeN node, T12ToSnowReplacerContext ctx)
    {
        var testExpr = node.TestExpr;
        var arguments = new List<SqlArgumentBase> { Sql.Argument(testExpr) };

        // The interval keyword is checked first, so a range that has a keyword never reaches the
        // numeric bucket path.
        var keyword = TdDecorations.GetPartitionByIntervalRangeKeyword(node, ctx.ItemInstance);
        if (keyword is not null)
        {
            return GenerateDatetimePartitionTransform(arguments, keyword);
        }
        var values = TdDecorations.GetPartitionByNumericRangeValues(node, ctx.ItemInstance);
        return GenerateBucketPartitionTransform(arguments, values);
    }

    private decimal GetValueFromLiteral(SqlSignedNumericLiteral literal)
    {
        var sign = literal.Sign.Value is SqlMinusOperator ? -1 : 1;
        // Text that does not parse as a number gives 0, and that 0 is not multiplied by the sign.
        var hasValue = decimal.TryParse(literal.Literal.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value);
        return hasValue is false ? 0 : value * sign;
    }

    private SqlFunctionExpr GenerateDatetimePartitionTransform(List<SqlArgumentBase> arguments, DatetimeKeyword? keyword)
    {
        // The keyword's enum name, in upper case, becomes the transform function name.
        var functionName = Sql.SingleNameExpr(keyword.Value.ToString().ToUpper());
        return Sql.FunctionExpr(functionName, Sql.ArgumentList(arguments));
    }

    private SqlFunctionExpr GenerateBucketPartitionTransform(List<SqlArgumentBase> arguments, TdPartitionByRangeNumericValues values)
    {
        var start = GetValueFromLiteral(values.Start);
        var end = GetValueFromLiteral(values.End);
        var increment = GetValueFromLiteral(values.Increment);

        // Counts range steps including both ends, for example start 1, end 100, increment 10 gives
        // |99/10|+1 = 10. The quotient is truncated, and a fractional EACH such as 0.5 counts its
        // steps the same way.
        var amount = (int)Math.Abs((end - start) / increment) + 1;

        // Insertamos el primer argumento (la cantidad de buckets)
        arguments.Insert(0, Sql.Argument(Sql.LiteralExpr(amount)));

        var functionName = Sql.SingleNameExpr(Bucket);

        return Sql.FunctionExpr(functionName, Sql.ArgumentList(arguments));
    }
}
