/*
 * Registers a TSql-to-Snow replacer for $PARTITION calls whose argument conversion is CastToDate,
 * so the inherited CASE expression compares a date value.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlPartitionNumberDateArgumentReplacer
    : TSqlPartitionNumberFunctionReplacer
{
    protected override TSqlPartitionNumberArgumentConversion Conversion =>
        TSqlPartitionNumberArgumentConversion.CastToDate;

    protected override SqlExpr ConvertArgument(SqlExpr argument)
    {
        // Builds CAST(argument AS DATE); the base class repeats it in every WHEN test.
        return Sql.CastSpecification(
            Sql.CastOperand(argument),
            Sql.CastTargetType(
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Date))));
    }
}
