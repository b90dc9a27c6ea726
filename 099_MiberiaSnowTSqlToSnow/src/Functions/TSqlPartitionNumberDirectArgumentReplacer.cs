/*
 * Registers a replacer for $PARTITION calls that need no argument conversion, so the argument
 * reaches the inherited CASE comparisons essentially unchanged.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlPartitionNumberDirectArgumentReplacer
    : TSqlPartitionNumberFunctionReplacer
{
    protected override TSqlPartitionNumberArgumentConversion Conversion =>
        TSqlPartitionNumberArgumentConversion.None;

    protected override SqlExpr ConvertArgument(SqlExpr argument)
    {
        // Names pass through; other expressions are parenthesized so they stay grouped inside each
        // comparison.
        return argument is SqlExprName
            ? argument
            : Sql.ParenthesizedExpr(
                Sequence.Create<SqlExpr, SqlComma>(argument));
    }
}
