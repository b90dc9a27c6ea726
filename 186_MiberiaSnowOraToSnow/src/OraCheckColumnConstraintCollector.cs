/*
 * Counts column-level check constraints in tables under the same key the table-level check
 * constraint collector uses, so both add to one count.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCheckColumnConstraintCollector : OraBaseTableElementCollector<SqlCheckColumnConstraint>
{
    protected override string Key => "CheckConstraintInTables";
}
