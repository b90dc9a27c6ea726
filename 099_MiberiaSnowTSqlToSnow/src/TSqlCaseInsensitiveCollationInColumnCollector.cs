using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Populates PreConversionAssessmentContext.CaseInsensitiveCollationColumns with T-SQL
/// collation clauses accepted by the table-element base check that name a case-insensitive collation.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlCaseInsensitiveCollationInColumnCollector
    : TSqlBaseTableElementCollector<SqlCollate>
{
    protected override string Key => "CaseInsensitiveCollationColumns";

    protected override bool IsApplicable(SqlCollate node, TSqlPreConversionAssessmentContext ctx)
    {
        // The base table-element check must pass first. Only then is the collation name tested for
        // case-insensitivity.
        return base.IsApplicable(node, ctx)
            && ctx.IsInsensitiveCollation(node.CollationName);
    }
}
