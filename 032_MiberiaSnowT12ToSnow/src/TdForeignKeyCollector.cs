/*
 * Counts referential constraint definitions under "ForeignKeyColumns"; applicability and recording
 * are left to the base table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdForeignKeyCollector : TdBaseTableElementCollector<SqlReferentialConstraintDefinition>
    {
        protected override string Key => "ForeignKeyColumns";
    }
}
