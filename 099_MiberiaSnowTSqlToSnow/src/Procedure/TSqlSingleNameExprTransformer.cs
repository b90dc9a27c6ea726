/*
 * Turns a T-SQL single-name expression into a JavaScript single-access node during
 * "TSql->Javascript" translation. It is exported through MEF, and the importing constructor
 * receives the provider that maps the T-SQL name to its JavaScript identifier.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using IAssessmentContext = Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlSingleNameExprTransformer : TSqlBaseTransformer<TSqlSingleNameExpr, TSqlToJSContext>
    {
        readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

        [ImportingConstructor]
        public TSqlSingleNameExprTransformer(
            IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        protected override void Transform(TSqlSingleNameExpr node, Zenletia.Common.AST.IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The provider's result is cast to JSIdent, so a result of any other runtime type
            // throws an InvalidCastException here; the wrapped access node is added to the target
            // slot.
            TargetUtils.Add<JSSingleAccess>(
                    target,
                    JSEmit.Instance.SingleAccess((JSIdent)this.ProcedureVariableTransformationProvider.TransformName(node, ctx))
                );
        }
    }
}
