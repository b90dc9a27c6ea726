/*
 * Counts TdSTGeometry type nodes under "ColumnsOfTypeGeospatial", with no checks beyond those of
 * the base table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdGeospatialColumnCollector : TdBaseTableElementCollector<TdSTGeometry>
    {
        protected override string Key => "ColumnsOfTypeGeospatial";
    }
}
