/*
 * Replaces conversion calls that pass the base class checks and whose first argument is a data
 * type that TSqlNumericToDatetimeConversion treats as a datetime target. NewNode classifies the
 * source operand and picks one of three results. These are the base conversion unchanged, a cast
 * of the warning comment literal to the target type, or the base conversion decorated with the
 * managed issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertNumericToDatetimeReplacer : TSqlConvertFunctionReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            if (!base.IsApplicable(node, context))
            {
                return false;
            }

            return node.ArgumentList.Arguments[0] is TSqlDataTypeArgument dataType &&
                TSqlNumericToDatetimeConversion.IsDatetimeTarget(dataType.DataType);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var source = TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1);
            // A missing source or a failed classification falls back to the base conversion with
            // no issue attached.
            if (source is null ||
                !TSqlNumericToDatetimeConversion.TryClassify(source, node.ArgumentList.Arguments[1], ctx, out var warningComment, out var managedIssue))
            {
                return base.NewNode(node, ctx);
            }

            if (managedIssue is null)
            {
                var dataType = ((TSqlDataTypeArgument)node.ArgumentList.Arguments[0]).DataType;
                return Sql.CastSpecification(
                    Sql.CastOperand(Sql.LiteralExpr(warningComment)),
                    Sql.CastTargetType(dataType));
            }

            // The base result may be null, and the decoration is added only when it is not.
            var result = base.NewNode(node, ctx);
            if (result != null)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, managedIssue.Value);
            }

            return result;
        }
    }
}
