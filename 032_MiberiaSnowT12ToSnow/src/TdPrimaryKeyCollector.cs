/*
 * Counts primary key nodes under "PrimaryKeyColumns", leaving applicability wholly to the base
 * table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdPrimaryKeyCollector : TdBaseTableElementCollector<SqlPrimaryKey>
    {
        protected override string Key => "PrimaryKeyColumns";
    }
}
