using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Populates <c>AssessmentContractData["CursorForUpdate"]</c>
/// with T-SQL updatability clauses that occur within a cursor
/// declaration or SET cursor context. The enclosing-context
/// predicate walks the search-state parent stack.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlCursorForUpdateCollector
    : TSqlBaseAssessmentCollector<SqlUpdatabilityClause>
{
    protected override string Key => "CursorForUpdate";

    protected override bool IsApplicable(
        SqlUpdatabilityClause node, TSqlPreConversionAssessmentContext ctx)
    {
        // Only clauses nested somewhere under a cursor declaration or a SET cursor are counted.
        // The same clause in other statements is skipped.
        return ctx.GetParents().Any(
            ctx,
            (c, x) => x is SqlCursorDeclare || x is TSqlSetCursor);
    }
}
