/*
 * Counts table-level check constraint definitions under the same key the column-level check
 * constraint collector uses, so both add to one count.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCheckConstraintCollector : OraBaseTableElementCollector<SqlCheckConstraintDefinition>
{
    protected override string Key => "CheckConstraintInTables";
}
