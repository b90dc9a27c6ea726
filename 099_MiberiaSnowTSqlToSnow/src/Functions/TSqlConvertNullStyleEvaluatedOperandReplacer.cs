using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// The evaluated-operand arm of the CONVERT+style NULL rewrite: the
    /// operand <em>expression</em> may carry a NULL at run time even though no
    /// literal syntax is visible, so the <c>NVL2</c>-guarded form is emitted to
    /// keep invocation-time behavior. The literal-operand arm is
    /// <see cref="TSqlConvertNullStyleLiteralOperandReplacer"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertNullStyleEvaluatedOperandReplacer : TSqlConvertNullStyleReplacerBase
    {
        [ImportingConstructor]
        public TSqlConvertNullStyleEvaluatedOperandReplacer(ITSqlDeclaredTypeReader declaredTypeReader)
            : base(declaredTypeReader)
        {
        }

        /// <summary>
        /// Any non-literal operand, such as a column or expression, may be NULL at run time, so its
        /// NULL-ness must be tested in the output.
        /// </summary>
        protected override bool AcceptsOperand(SqlExpr operand) => operand is not SqlLiteralExpr;

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The second typed NULL is a copy, so the same node is not used
            // twice in the call.
            SqlCastSpecification typedNull = BuildTypedNull(node, ctx);
            // The operand is evaluated once as NVL2's test; both result branches are the typed
            // NULL, so the value is NULL either way while keeping the target type.
            SqlExpr operand = FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[1]).Expr!;

            return TSqlFunctionCallBuilder.Call("NVL2", operand, typedNull,
                typedNull.Copy(null, null, ctx));
        }
    }
}
