/*
 * Counts simple data types whose alias keyword is CLOB, reporting them under "ColumnsOfTypeClob".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdClobColumnCollector : TdBaseTableElementCollector<SqlSimpleDataType>
    {
        protected override string Key => "ColumnsOfTypeClob";

        protected override bool IsApplicable(SqlSimpleDataType node, TdPreConversionAssessmentContext ctx)
        {
            // Unlike most collectors here, this test does not call base.IsApplicable, so only the
            // keyword decides.
            return ((SqlKeyword)node.TypeAlias).Kind == Miberia.AnsiSql.AST.Keyword.Clob;
        }
    }
}
