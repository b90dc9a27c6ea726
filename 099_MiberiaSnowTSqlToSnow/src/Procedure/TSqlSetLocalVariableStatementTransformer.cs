/*
 * Translates a T-SQL `SET @var <op> expr` into a JavaScript assignment statement. Transform looks
 * the variable up in the symbol table and sets the context's HasScalarValue flag when its type is
 * scalar; TSqlScalarSelectTransformer checks that flag for a SELECT inside the expression, and
 * AfterChildren clears it. The assignment's left and right sides are filled by handing the
 * variable and expression nodes their slots in the builder, and GetOperator maps the compound
 * T-SQL operator onto a JavaScript one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSetLocalVariableStatementTransformer : TSqlBaseTransformer<TSqlSetLocalVariableStatement, TSqlToJSContext>
{
    protected override bool IsApplicable(TSqlSetLocalVariableStatement delegator, TSqlToJSContext context)
    {        
        // Statements missing either the expression or the operator are not handled here.
        return delegator.Expr.HasValue && delegator.Operator.HasValue;
    }

    protected override void Transform(TSqlSetLocalVariableStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var identifier = node.VariableName.GetName(NameFormat.FullyQualified);
        var key = TSqlSymbolKeyFactory.Instance.CreateKey(identifier);
        ISqlTypeSymbol? symbol =
            ctx.SymbolResolver.GetSymbol(key) as ISqlTypeSymbol;
        // An unresolved symbol, a missing type or a non-scalar type all leave the flag false.
        ctx.HasScalarValue = symbol?.Type?.Value.IsScalar() ?? false;
        var comments = node.CopyNodeComments();
        
        var exprStat = new JSExpressionStat.Builder();
        exprStat.Semicolon = true;
        var ass = exprStat.GetExprBuilder<JSAssign, JSAssign.Builder>(JSAssign.Factory)
            .AddOriginalComments<JSAssign.Builder, JSAssign>(comments, JSLanguageServices.Instance);
        ass.Operator = GetOperator(node.Operator.Value);
        node.VariableName.SetTarget(ass.GetLeftSlot(), JSDefaults.DefaultExpression, ctx);
        node.Expr.Value.SetTarget(ass.GetRightSlot(), JSDefaults.DefaultExpression, ctx);

        target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(exprStat);
    }

    protected override void AfterChildren(TSqlSetLocalVariableStatement node, TSqlToJSContext ctx)
    {
        ctx.HasScalarValue = false;
    }

    private AsgOperator GetOperator(TSqlCompoundAssignmentOperator? op)
    {
        switch(op!.Kind)
        {
            case Miberia.Transact.Sql.Ast.Operator.Assignment: return AsgOperator.Assign;
            case Miberia.Transact.Sql.Ast.Operator.AddAssignment: return AsgOperator.Plus;
            case Miberia.Transact.Sql.Ast.Operator.SubtractAssignment: return AsgOperator.Minus;
            case Miberia.Transact.Sql.Ast.Operator.MultiplyAssignment: return AsgOperator.Mult;
            case Miberia.Transact.Sql.Ast.Operator.DivideAssignment: return AsgOperator.Div;
            case Miberia.Transact.Sql.Ast.Operator.ModulusAssignment: return AsgOperator.Mod;
            case Miberia.Transact.Sql.Ast.Operator.BitwiseAndAssignment: return AsgOperator.And;
            case Miberia.Transact.Sql.Ast.Operator.BitwiseOrAssignment: return AsgOperator.Or;
            case Miberia.Transact.Sql.Ast.Operator.BitwiseExclusiveOrAssignment: return AsgOperator.Xor;
            default: return AsgOperator.Assign;
        }
    }
}
