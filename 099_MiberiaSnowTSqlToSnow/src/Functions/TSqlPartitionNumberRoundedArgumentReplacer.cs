/*
 * Registers a replacer for $PARTITION calls whose argument conversion is Round, so the inherited
 * CASE expression compares a rounded value against the boundaries.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlPartitionNumberRoundedArgumentReplacer
    : TSqlPartitionNumberFunctionReplacer
{
    protected override TSqlPartitionNumberArgumentConversion Conversion =>
        TSqlPartitionNumberArgumentConversion.Round;

    protected override SqlExpr ConvertArgument(SqlExpr argument)
    {
        // Builds a one-argument ROUND(argument) call; the base class repeats it in every WHEN
        // test.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ROUND"),
            Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.Argument(argument))));
    }
}
