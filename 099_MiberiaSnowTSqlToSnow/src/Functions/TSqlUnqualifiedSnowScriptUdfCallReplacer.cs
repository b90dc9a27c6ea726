/*
 * Rewrites calls to user-defined functions whose target transformation, looked up by the symbol
 * key in the context's map, is CalledAsProcedure. The rewritten call gets a single-part name and
 * keeps its arguments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// A call to a user-defined function that is migrated to be called as a procedure keeps only the function's own name.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUnqualifiedSnowScriptUdfCallReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.AlreadyCorrect;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The out symbol is used below only after this returns true, hence the null-forgiving
        // access.
        if (!TSqlTypeSolver.Instance.IsUserDefinedFunction(node, key => context.SymbolResolver.GetSymbol(key), out _, out IFunctionSymbol? symbol))
            return false;

        // Without a target-transformation map the call is never rewritten.
        return context.UserDefinedFunctionTargetTransformation is not null &&
               UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(context.UserDefinedFunctionTargetTransformation, symbol!.Key.Key, out var target) &&
               target is FunctionTargetTransformation.CalledAsProcedure;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The new single-part name is built from the name's original-format text.
        var name = node.GetName().GetName(NameFormat.Original);
        return node.Copy(Sql.SingleNameExpr(name), node.ArgumentList, context);
    }
}
