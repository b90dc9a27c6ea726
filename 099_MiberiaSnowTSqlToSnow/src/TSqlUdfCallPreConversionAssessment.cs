/*
 * Counts calls to user-defined functions, split by context. IsApplicable asks the type solver
 * whether the call is a UDF, with symbol lookups going through the context's resolver. VisitLogic
 * then adds one to either the DML or the DDL counter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Counts UDF calls and classifies them as inside/outside DML.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlUdfCallPreConversionAssessment :
    BaseAssessmentVisitor<SqlFunctionExpr, TSqlPreConversionAssessmentContext>
{
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlPreConversionAssessmentContext ctx)
    {
        return TSqlTypeSolver
            .Instance
            .IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out _);
    }

    protected override void VisitLogic(SqlFunctionExpr node, TSqlPreConversionAssessmentContext ctx)
    {
        // The choice rests only on IsInsideDml. Every UDF call with IsInsideDml false lands under
        // UdfCallsInDDLCount.
        var key = ctx.IsInsideDml ? "UdfCallsInDMLCount" : "UdfCallsInDDLCount";
        SourceCalculator.Add(key, 1);
    }
}
