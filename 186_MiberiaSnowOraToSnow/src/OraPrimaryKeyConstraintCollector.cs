/*
 * Counts primary key definitions in tables under the primary-key key, adding no filter beyond the
 * table element base.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPrimaryKeyConstraintCollector : OraBaseTableElementCollector<SqlPrimaryKey>
{
    protected override string Key => "PrimaryKeyConstraintInTables";
}
