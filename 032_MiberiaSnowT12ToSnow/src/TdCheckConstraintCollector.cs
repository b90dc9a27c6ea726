/*
 * Counts table-level CHECK constraint definitions under the same "CheckConstraintColumns" key as
 * the column-level collector, so both forms report under one key.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCheckConstraintCollector : TdBaseTableElementCollector<SqlCheckConstraintDefinition>
    {
        protected override string Key => "CheckConstraintColumns";
    }
}
