/*
 * Turns a T-SQL local variable declaration whose type is not a table type into a JavaScript `let`
 * declaration. Transform gets the JS name from the injected provider and sets ctx.HasScalarValue
 * from the resolved symbol while the children are transformed, and AfterChildren clears it again.
 * With an initial value, that value is transformed either into a declarator's init slot or, inside
 * a label statement, into an assignment while a bare `let` goes to ctx.LabelManager. Without a
 * value only the bare `let` is emitted or registered.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using JSVarDeclarator = Zenletia.JavaScript.AST.JSVarDeclarator;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export(Constants.TSqlToJs.TransformerKey, typeof(IExtensibleAstDelegate))]

public class TSqlLocalVariableDeclareTransformer : TSqlBaseTransformer<TSqlLocalVariableDeclare, TSqlToJSContext>
{
    /// <summary>
    /// Supplies the JavaScript name for the declared variable and is given by the composition
    /// container.
    /// </summary>
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    /// <summary>
    /// MEF calls this constructor and injects the provider.
    /// </summary>
    [ImportingConstructor]
    public TSqlLocalVariableDeclareTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(TSqlLocalVariableDeclare delegator, TSqlToJSContext context)
    {
        // Exact negation of the test in TSqlLocalVariableDeclareTableTypeTransformer, so each
        // declaration goes to just one of the two transformers.
        return delegator.DataType.Value is not SqlDataTypeAttribute { DataType: SqlTableType };
    }

    protected override void Transform(TSqlLocalVariableDeclare node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Only the first declared name is used for the name and the symbol lookup.
        var nameIdent = ProcedureVariableTransformationProvider.TransformName(node.VariablesNames.Names.First, ctx);
        var variableName = node.VariablesNames.Names.First.GetName(NameFormat.Original);
        // The lookup uses the original name, @ included; if no symbol is found or it is not an
        // ISqlTypeSymbol, HasScalarValue ends up false.
        var symbol = ctx.SymbolResolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(variableName)) as AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol;
        ctx.HasScalarValue = symbol?.Type?.Value.IsScalar() ?? false;

        node.VariablesNames.Names.First.MarkAsTransformed(ctx);
        node.VariablesNames.Names.First.MarkAsTransformed(ctx);
        if (node.AssignExpression.HasValue)
        {
            NodeDefaultWithValue(node, target, ctx, nameIdent);
            return;
        }

        NodeDefaultWithOutValue(target, ctx, nameIdent);
    }

    protected override void AfterChildren(TSqlLocalVariableDeclare node, TSqlToJSContext ctx)
    {
        // Clears the flag so it does not carry over to nodes transformed after this declaration.
        ctx.HasScalarValue = false;
    }

    private void NodeDefaultWithValue(TSqlLocalVariableDeclare node, IBuilderSlot target, TSqlToJSContext ctx, string name)
    {
        // The declaration's comments are cut from the node so they can be attached to the emitted
        // JavaScript statement.
        var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

        if (ctx.IsLabelStatement)
        {
            CreateVariableWithLabelStatement(node, target, ctx, name, originalComments);
            return;
        }

        CreateVariableWithOutLabelStatement(node, target, ctx, name, originalComments);
    }

    private void NodeDefaultWithOutValue(IBuilderSlot target, TSqlToJSContext ctx, string name)
    {
        // Inside a label statement nothing is added to target; the `let` is collected by the label
        // manager instead.
        if (ctx.IsLabelStatement)
        {
            var variable = Js.VarStat(
                Zenletia.JavaScript.AST.VarDeclarationKeyword.Let,
                Js.VarDeclarator(name));
            ctx.LabelManager.AddVariable(variable);
            return;
        }

        var varStatement = JSEmit.Instance.VarStat(
            Zenletia.JavaScript.AST.VarDeclarationKeyword.Let,
            new[] { JSEmit.Instance.VarDeclarator(name) },
            true);

        target.Add(varStatement);
    }

    private void CreateVariableWithLabelStatement(TSqlLocalVariableDeclare node, IBuilderSlot target,  TSqlToJSContext ctx, string name, Dictionary<CommentPos, List<IComment>> originalComments)
    {
        var exprStatement = new JSExpressionStat.Builder
        {
            Semicolon = true
        };
        var assignExpression = exprStatement.GetExprBuilder((JSAssign.Factory))
            .AddOriginalComments<JSAssign.Builder, JSAssign>(originalComments, JSLanguageServices.Instance);
        
        assignExpression.Operator = AsgOperator.Assign;

        // The variable node fills the left side and the value expression the right, with
        // JSDefaults.DefaultExpression passed as each slot's default.
        node.VariablesNames.Names.First.SetTarget(assignExpression.GetLeftSlot(), JSDefaults.DefaultExpression, ctx);
        node.AssignExpression.Value.Value.SetTarget(assignExpression.GetRightSlot(), JSDefaults.DefaultExpression, ctx);
        target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(exprStatement);

        var variable = Js.VarStat(
            Zenletia.JavaScript.AST.VarDeclarationKeyword.Let,
            Js.VarDeclarator(name));
        
        ctx.LabelManager.AddVariable(variable);
    }

    /// <summary>
    /// Builds a single `let name = value;` carrying the cut comments.
    /// </summary>
    private void CreateVariableWithOutLabelStatement(TSqlLocalVariableDeclare node, IBuilderSlot target, TSqlToJSContext ctx, string name,
        Dictionary<CommentPos, List<IComment>> originalComments)
    {
        var expressionStatement = new JSVarStat.Builder().AddOriginalComments<JSVarStat.Builder, JSVarStat>(originalComments, JSLanguageServices.Instance);
        expressionStatement.VarDeclarationKeyword = Zenletia.JavaScript.AST.VarDeclarationKeyword.Let;
        var varDeclarator = new JSVarDeclarator.Builder();
        varDeclarator.Name = name;
        // The value expression fills the declarator's init slot, with an init of
        // JSDefaults.DefaultExpression passed as the default.
        node.AssignExpression.Value.Value.SetTarget(varDeclarator.GetInitSlot(), JSEmit.Instance.VarInit(JSDefaults.DefaultExpression), ctx);
        expressionStatement.DeclaratorsBuilder.AddWithBuilder(varDeclarator);
        target.AddWithBuilder<JSVarStat, JSVarStat.Builder>(expressionStatement);
    }
}
