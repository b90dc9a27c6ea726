/*
 * Turns a T-SQL cursor declaration that carries a query into JavaScript cursor-setup code. The
 * helper generator first rewrites the cursor's select and collects its bind variables. Only if
 * that succeeds is the cursor renamed, stored on the shared context, marked migrated, and given
 * the shared cursor helper. A label statement hoists the cursor as a var through the label
 * manager, while any other statement writes a let declaration into the target slot. Child nodes
 * are skipped in every case.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCursorDeclareTransformer : TSqlBaseTransformer<SqlCursorDeclare, TSqlToJSContext>
{
    /// <summary>
    /// Maps the T-SQL cursor name to the variable name used in the generated JavaScript.
    /// </summary>
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator;

    [ImportingConstructor]
    public TSqlCursorDeclareTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider,
      TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    protected override bool IsApplicable(SqlCursorDeclare delegator, TSqlToJSContext context)
    {
        // if no value, comes from declaring a cursor as a variable
        return delegator.SetQueryOrName.HasValue;
    }
    protected override void Transform(SqlCursorDeclare node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Runs before anything else reads the node, because the node is passed by ref and may be
        // replaced. The extracted comments are used only on the let path below.
        var cursorHelperDeclarationVariables = CommentUtils.ExtractAndPruneComments(ref node);

        // When this returns false, nothing is emitted and the cursor name is not recorded, but
        // child nodes are still skipped.
        if (tSqlCursorHelperGenerator.GetCursorNewSelectStatementAndBinds(node.getExpr().Value1, out var newSelectStatement, out var varsDeclarationList, ctx))
        {
            var transformedCursorName = ProcedureVariableTransformationProvider.TransformName(node.CursorName, ctx);

            // The context now holds this cursor's transformed name, where later steps sharing the
            // context can read it.
            ctx.CursorName = transformedCursorName;

            node.CursorProperties.Value.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true);
            // True only for a SqlWithReturn returnability. It reaches the generated code as a
            // JavaScript boolean literal.
            bool withReturn = node.CursorProperties.Value.Returnability is SqlWithReturn;

            // Both branches register the helper. Only this branch leaves out the pruned comments
            // and uses var instead of let.
            if (ctx.IsLabelStatement)
            {
                tSqlCursorHelperGenerator.AddJsCursorHelper(ctx.HelpersManager.HelpersBuilderSlot, ctx);

                var newVarDeclarator = tSqlCursorHelperGenerator.CreateCursorInit(transformedCursorName, false,
                        newSelectStatement, varsDeclarationList, JSEmit.Instance.Literal(withReturn));
            
                ctx.LabelManager.AddVariable(Js.VarStat(VarDeclarationKeyword.Var, new List<JSVarDecl> { newVarDeclarator }));
            } 
            else
            {
                tSqlCursorHelperGenerator.AddJsCursorHelper(ctx.HelpersManager.HelpersBuilderSlot, ctx);
                // Writes the initialization directly at the statement's position in the target
                // slot, with the extracted comments attached.
                tSqlCursorHelperGenerator.AddCursorInit(target, transformedCursorName,
                    VarDeclarationKeyword.Let,
                    cursorHelperDeclarationVariables,
                    newSelectStatement, varsDeclarationList, JSEmit.Instance.Literal(withReturn));
            }
        }

        // Runs whether or not the cursor code was generated, so the declaration's inner nodes are
        // never transformed on their own.
        ctx.Visitor.SkipChildren(true);
    }


}
