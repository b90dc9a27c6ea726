/*
 * Counts NUMBER types declared without a usable precision, reporting them under
 * "ColumnsOfTypeNumberWithNoPrecision".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdNumberWithNoPrecisionCollector : TdBaseTableElementCollector<SqlSimpleDataType>
    {
        protected override string Key => "ColumnsOfTypeNumberWithNoPrecision";

        protected override bool IsApplicable(SqlSimpleDataType node, TdPreConversionAssessmentContext ctx)
        {
            // The keyword test runs first and short-circuits the rest. A type qualifies when it
            // has no size at all, as a plain NUMBER does, or when its size has a precision of
            // TdPrecisionIntegerUndefined.
            return node.TypeAlias.Kind == Miberia.AnsiSql.AST.Keyword.Number && base.IsApplicable(node, ctx) &&
                (!node.DataTypeSize.HasValue || node.DataTypeSize.Value.TypePrecision is TdPrecisionIntegerUndefined);
        }
    }
}
