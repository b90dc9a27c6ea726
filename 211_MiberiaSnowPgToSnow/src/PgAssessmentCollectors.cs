/*
 * Counts PostgreSQL CREATE FUNCTION statements by kind for the pre-conversion assessment. Each
 * node goes to an optional pattern-recognition collector, together with the current file locator,
 * a count key and a lines-of-code key. Functions are classified in a fixed order: table-valued
 * (multi- or single-statement), then scalar returning void, then other scalar (multi- or
 * single-statement). Nothing is recorded unless the context's resolver is a Pg symbol resolver and
 * a collector was injected.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

#region Base Classes

/// <summary>
/// Binds the Pg pre-conversion assessment context so derived collectors only have to name the node
/// type they visit.
/// </summary>
public abstract class PgBaseAssessmentCollector<TNode> : BaseAssessmentCollector<TNode, PgPreConversionAssessmentContext>
    where TNode : SqlCompound { }

#endregion

#region Function Assessment Collectors

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class PgCreateFunctionCollector : PgBaseAssessmentCollector<SqlCreateFunction>
{
    /// <summary>
    /// Null when no export matches the import, because AllowDefault is set; RegisterAssessmentNode
    /// then records nothing.
    /// </summary>
    private readonly IFunctionPatternRecognition AssessmentFunctionCollector;

    protected override string Key => string.Empty;

    [ImportingConstructor]
    public PgCreateFunctionCollector(
        [Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)]
        IFunctionPatternRecognition assessmentFunctionCollector
    )
    {
        AssessmentFunctionCollector = assessmentFunctionCollector;
    }

    protected override void Visit(SqlCreateFunction node, PgPreConversionAssessmentContext ctx)
    {
        // Ensure the symbol resolver is of the correct type
        if (ctx.SymbolResolver is IPgSymbolResolver resolver)
        {
            RegisterAssessmentNode(node, resolver, ctx);
        }
    }

    private void RegisterAssessmentNode(
        SqlCreateFunction node
        , IPgSymbolResolver resolver
        , PgPreConversionAssessmentContext ctx
        )
    {
        if (AssessmentFunctionCollector == null)
            return;

        // A null symbol skips the table-valued test and the void test and ends in the
        // SingleStatementFunctionCount branch.
        var symbol = ctx.SymbolResolver.GetSymbol<IFunctionSymbol>(node);
        // Determine the appropriate case statement based on the function type
        if (
            symbol != null
            // Even if the function type is TABLE we need to check if it's a TVF
            && resolver.IsTableValuedFunction(symbol.ObjectName)
        )
        {
            // For example, a table-valued function the resolver reports as multi-statement is
            // counted under MultiStatementUDTFCount, and all table-valued functions share the
            // TableValuedFunctionsLOC key.
            string countCase = resolver.IsMultiStatTableValuedFunction(symbol.ObjectName)
                ? "MultiStatementUDTFCount"
                : "SingleStatementUDTFCount";

            AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, countCase, "TableValuedFunctionsLOC");
            return;
        }

        // This runs only after the table-valued branch has returned, so a table-valued function is
        // never counted as returning void.
        if (symbol is IScalarFunction { Type.Value: (SqlType)Miberia.Pg.Sql.Ast.PgType.Void })
        {
            AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, "FunctionReturnsVoidCount", "FunctionReturnsVoidLoc");
            return;
        }

        string caseVar = symbol is PgScalarFunctionSymbol { IsMultiStatement: true } ? "MultistatementFunctionCount" : "SingleStatementFunctionCount";
        AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, caseVar, "ScalarFunctionLoc");
    }
}
#endregion
