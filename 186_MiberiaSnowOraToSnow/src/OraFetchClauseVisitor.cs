/*
 * During pre-conversion assessment, counts FETCH FIRST clauses inside subqueries under
 * "UnsupportedFetchClause". It applies only when an enclosing subquery exists. The one case it
 * skips is an uncorrelated scalar subquery that uses the ROW keyword.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraFetchClauseVisitor : BaseAssessmentVisitor<SqlFetchFirstClause, OraPreConversionAssessmentContext>
{
	protected override bool IsApplicable(SqlFetchFirstClause node, OraPreConversionAssessmentContext ctx)
	{
		// With no enclosing subquery, the clause is not counted.
		SqlSubQuery subQuery = ctx.GetParents().FirstOfType<SqlSubQuery>(ctx);
		if (subQuery != null)
		{
			return IsNotUncorrelatedScalar(node, subQuery, ctx);
		}
		return false;
	}

	protected override void VisitLogic(SqlFetchFirstClause node, OraPreConversionAssessmentContext ctx)
	{
		ctx.UpdateSubqueryCount(SourceCalculator, "UnsupportedFetchClause");
	}

	private static bool IsNotUncorrelatedScalar(SqlFetchFirstClause node, SqlSubQuery subQuery, OraPreConversionAssessmentContext ctx)
	{
		// This is true when the clause says ROW rather than ROWS.
		bool flag = node.RowRowsKeyword.Kind.Equals(Keyword.Row);
		// An uncorrelated scalar subquery with ROW gives false and is not counted. ROWS, or any
		// other subquery type, gives true.
		return !(Decorations.GetDecorationSubQueryType(subQuery, ctx.ItemInstance) == SubQueryTypes.UncorrelatedScalar && flag);
	}
}
