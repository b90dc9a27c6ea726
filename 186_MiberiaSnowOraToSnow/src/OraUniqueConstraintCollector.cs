/*
 * Counts unique constraint nodes in tables under the unique-constraint key, adding no filter
 * beyond the table element base.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraUniqueConstraintCollector : OraBaseTableElementCollector<SqlUnique>
{
    protected override string Key => "UniqueConstraintInTables";
}
