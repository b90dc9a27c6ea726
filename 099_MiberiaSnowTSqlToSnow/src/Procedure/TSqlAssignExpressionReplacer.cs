/*
 * Replaces a T-SQL local variable assignment inside an embedded statement with only its right-hand
 * expression. The assignment itself is kept separately as a JavaScript arrow function added to the
 * context's AssignmentOperations list. BeforeChildren first tells the binding manager to ignore
 * single-access binding for the assigned variable. NewNode then transforms the variable name,
 * builds and queues the operation, and marks the original variable as migrated. GetOperation and
 * GetOperator turn the T-SQL compound operator into the matching JavaScript assignment operator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using static Miberia.Snow.Common.TargetUtils;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAssignExpressionReplacer : TSqlSingleReplaceAstDelegate<TSqlLocalVariableAssignExpression, SqlExpr, TSqlEmbeddedStatementContext>
{
  private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

  [ImportingConstructor]
  public TSqlAssignExpressionReplacer([Import(typeof(IProcedureVariableTransformationProvider))] IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
  {
      ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
  }

    protected override void BeforeChildren(TSqlLocalVariableAssignExpression node, TSqlEmbeddedStatementContext ctx)
    {
        // This runs before the children are transformed, so the variable is registered for this
        // item instance before its occurrences are visited.
        TSqlBindingManager.Instance.IgnoreSingleAccessBinding( node.Variable, ctx.ItemInstance);
    }
    protected override SqlExpr NewNode(TSqlLocalVariableAssignExpression node, TSqlEmbeddedStatementContext ctx)
    {
        // The name goes through the shared provider, so the queued assignment targets the same
        // identifier that other variable references are emitted with.
        var variableName = ProcedureVariableTransformationProvider.TransformName((ISqlName)node.Variable, ctx);
        ctx.AssignmentOperations.Add(GetOperation(variableName, node.Operator));
        // The SQL tree keeps only the right-hand side; the write to the variable survives only as
        // the queued lambda.
        var returnValue = node.Expression;
        ((TSqlLocalVariableAssignExpression?)ctx.OriginalNode)!.Variable.MarkTransformation(ctx, Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Migrated);
        return returnValue;
    }
    private JSExpr GetOperation(string name,TSqlCompoundAssignmentOperator @operator)
    {
        var jsName = Js.SingleAccess(Js.Ident(name));
        var value = Js.SingleAccess(Js.Ident(ProcedureVariableTransformationProvider.OperationParameterName));
        var op = GetOperator(@operator);
        var assign = Js.Assign(jsName, op, value);
        // For example, if the transformed name is v and the provider's parameter name is p, the
        // operator += produces an arrow function equivalent to p => v += p.
        return Js.ArrowFunction(Js.ArgList(value), assign);
    }
    private AsgOperator GetOperator(TSqlCompoundAssignmentOperator @operator)
    {
        // Any operator kind that is not listed here maps to plain Assign.
        return @operator.Kind switch
        {
            Operator.Assignment => AsgOperator.Assign,
            Operator.AddAssignment => AsgOperator.Plus,
            Operator.SubtractAssignment => AsgOperator.Minus,
            Operator.ModulusAssignment => AsgOperator.Mod,
            Operator.MultiplyAssignment => AsgOperator.Mult,
            Operator.DivideAssignment => AsgOperator.Div,
            Operator.BitwiseAndAssignment => AsgOperator.And,
            Operator.BitwiseExclusiveOrAssignment => AsgOperator.Xor,
            Operator.BitwiseOrAssignment => AsgOperator.Or,
            _ => AsgOperator.Assign,
        };
    }
}
