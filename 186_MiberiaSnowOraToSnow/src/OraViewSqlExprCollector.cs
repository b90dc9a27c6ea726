/*
 * Base for collectors counting expressions in views. Visit skips the base visit and adds one under
 * the key when a view query expression is among the parents and the subclass test passes.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraViewSqlExprCollector <TExprType> : OraBaseAssessmentCollector<TExprType>
    where TExprType : SqlExpr
{
    protected abstract bool IsApplicable(TExprType node);

    protected override void Visit(TExprType node, OraPreConversionAssessmentContext ctx)
    {
        if (ctx.GetParents().HasOfType<SqlViewQueryExpression>(ctx) && IsApplicable(node))
            SourceCalculator.Add(Key, 1, false);
    }
}
