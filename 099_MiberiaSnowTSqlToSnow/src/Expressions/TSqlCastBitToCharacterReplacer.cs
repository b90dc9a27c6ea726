using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Rewrites a <c>CAST</c> to a character type whose operand is bit-valued so the
    /// operand is rendered as its digit before the cast, as T-SQL does with its
    /// <c>'0'</c>/<c>'1'</c> renderings. Skipped when the cast sits inside a SQL table
    /// element, where a function-call wrapper is not a valid row-value constructor
    /// operand.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCastBitToCharacterReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlCastSpecification, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context)
        {
            return node.Target is SqlCastTargetType castTarget
                && castTarget.TypeTarget is { } targetType
                && TSqlBitCharacterRendering.IsCharacter(targetType)
                && node.CastOperand.Operand.HasValue1
                && !context.GetParents().HasOfType<SqlTableElement>(context)
                && TSqlBitCharacterRendering.IsBitValued(node.CastOperand.Operand.Value1, context);
        }

        protected override SqlCastSpecification NewNode(SqlCastSpecification node, TSqlToSnowContext ctx)
        {
            var bitExpr = node.CastOperand.Operand.Value1;
            // The digit form is built from the unmodified operand, so whatever expression produced
            // the bit is kept inside the wrapper.
            var stringifiedOperand = TSqlBitCharacterRendering.AsDigit(bitExpr);

            // The explicit cast picks the SqlExpr branch of the operand choice so Copy gets the
            // expected union type.
            var newOperand = node.CastOperand.Copy(
                (Choice<SqlExpr, SqlImplicitlyTypedValueSpecification>)stringifiedOperand, ctx);
            // A null target is passed as it stands; the operand is the only part replaced, while
            // the node's own target is left as it was.
            return node.Copy(newOperand, null, ctx);
        }
    }
}
