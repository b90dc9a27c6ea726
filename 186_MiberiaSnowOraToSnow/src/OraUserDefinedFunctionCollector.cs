/*
 * Classifies calls to user-defined functions by placement. A call with any query ancestor counts
 * under "FunctionCallsInsideQueries"; any other call counts under "FunctionCallsOutsideQueries".
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraUserDefinedFunctionCollector : OraBaseAssessmentCollector<SqlFunctionExpr>
{
    protected override string Key => "FunctionCallsInsideQueries";

    protected override void Visit(SqlFunctionExpr node, OraPreConversionAssessmentContext ctx)
    {
        // Calls that do not resolve to a user-defined function through the symbol resolver are not
        // counted at all.
        if (!OraTypeSolver.Instance.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key),
                out SqlSymbolType? _))
        {
            return;
        }

        var parents = ctx.GetParents();
        // Any query ancestor counts, so a call in a subquery nested in a statement also counts as
        // inside a query.
        if (parents.Any(ctx, (a, e) => CommonUtils.IsQuery(e)))
        {
            SourceCalculator.Add(Key);
            return;
        }

        SourceCalculator.Add("FunctionCallsOutsideQueries");
    }
}
