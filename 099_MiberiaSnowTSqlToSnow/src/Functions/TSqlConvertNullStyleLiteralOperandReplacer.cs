using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// The literal-operand arm of the CONVERT+style NULL rewrite. The whole
    /// call folds to a typed NULL that carries the target type forward.
    /// The evaluated-operand arm is
    /// <see cref="TSqlConvertNullStyleEvaluatedOperandReplacer"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertNullStyleLiteralOperandReplacer : TSqlConvertNullStyleReplacerBase
    {
        [ImportingConstructor]
        public TSqlConvertNullStyleLiteralOperandReplacer(ITSqlDeclaredTypeReader declaredTypeReader)
            : base(declaredTypeReader)
        {
        }

        /// <summary>
        /// Only literal operands reach this arm; every other operand goes to the evaluated-operand
        /// arm, so each call is handled by exactly one of the two.
        /// </summary>
        protected override bool AcceptsOperand(SqlExpr operand) => operand is SqlLiteralExpr;

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
            => BuildTypedNull(node, ctx);
    }
}
