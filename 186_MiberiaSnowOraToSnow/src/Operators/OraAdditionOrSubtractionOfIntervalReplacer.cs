/*
 * Decides, for plus and minus operations in the Oracle-to-Snowflake pass, whether an interval is
 * being combined with something other than a date, typing each operand through the context's
 * symbol resolver. The node does not qualify when both operands are numeric or when the migration
 * data service reports that interval datatypes are in use. On entering a node, the solved type of
 * the whole operation is attached as a decoration: no type marks missing dependencies, while an
 * Interval type marks an interval operation. Both services arrive through composition imports and
 * are kept for the life of the instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
namespace Miberia.Snow.OraToSnow.Operators
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAdditionOrSubtractionOfIntervalReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
    {
        private const string UnknownType = "Unknown";
        private readonly IOraSymbolTypeHelper SymbolTypeHelper;
        private readonly IMigrationDataService MigrationDataService;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public OraAdditionOrSubtractionOfIntervalReplacer(
            [Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper,
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            SymbolTypeHelper = symbolTypeHelper;
            MigrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context)
        {
            // Any operator other than + or - rejects the node at once, before any type solving.
            if (node.Operator.Kind is not (Miberia.AnsiSql.AST.Operator.Plus or Miberia.AnsiSql.AST.Operator.Minus))
            {
                return false;
            }

            var leftType = GetNodeType(node.Left, context);
            var rightType = GetNodeType(node.Right, context);
            var leftIsNumeric = SymbolTypeHelper.IsNumericType(leftType);
            var rightIsNumeric = SymbolTypeHelper.IsNumericType(rightType);

            // Two numeric operands are plain arithmetic, so the interval check is never reached
            // for them.
            if (leftIsNumeric && rightIsNumeric)
            {
                return false;
            }

            // Example: with UseIntervalDatatype false, an interval minus a number qualifies, but
            // an interval plus a Date value does not.
            return !MigrationDataService.UseIntervalDatatype
                   && IsIntervalOperation(leftType, rightType);
        }

        protected override void EnterNode(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            var operationType = OraTypeSolver.Instance.GetType(node, key => ctx.SymbolResolver.GetSymbol(key));

            // A null solved type is recorded as missing dependencies, and no interval decoration
            // is added for that node.
            if (operationType is null)
            {
                node.SetDecorationHasMissingDependencies(ctx.ItemInstance);
            }
            else if (operationType == SqlType.Interval)
            {
                node.SetDecorationIntervalOperation(ctx.ItemInstance);
            }
            
            base.EnterNode(node, ctx);
        }

        private SqlExpr AddIntervalEwi(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            var expressionWithNullType = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator), Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)));
            ctx.CurrentItem.SourceBuilder.CopyDecorations(expressionWithNullType, node);
            base.EwiProcessor.AddEwiDecoration(expressionWithNullType, ctx, IssueName.OperationWithIntervalEWI);
            return expressionWithNullType;
        }

        private string GetNotSupportedType(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            var leftType = GetNodeType(node.Left, ctx);
            var rightType = GetNodeType(node.Right, ctx);

            if (leftType == SqlType.Interval && rightType != null)
            {
                return rightType.ToString();
            }
            else if (rightType == SqlType.Interval && leftType != null)
            {
                return leftType.ToString();
            }

            return UnknownType;
        }

        /// <summary>
        /// The node qualifies when either side is Interval and the other is neither Date nor
        /// DateTime2, so two intervals qualify as well.
        /// </summary>
        private bool IsIntervalOperation(SqlSymbolType? left, SqlSymbolType? right)
        {
            return (left == SqlType.Interval && !IsDateType(right))
                   || (right == SqlType.Interval && !IsDateType(left));
        }

        private bool ParentIsBinaryExpr(OraToSnowContext ctx)
        {
            var parent = ctx.GetParents().FirstOrDefault(ctx, (_, node) => node is not SqlParenthesizedExpr);
            return parent is SqlCalculationOperation;
        }

        /// <summary>
        /// Only Date and DateTime2 count as dates, so other temporal types still qualify for the
        /// interval check.
        /// </summary>
        private bool IsDateType(SqlSymbolType? type) =>
            type == SqlType.Date
            || type == SqlType.DateTime2;

        /// <summary>
        /// Returns null when the solver cannot type the operand, and callers compare or classify
        /// that null as is.
        /// </summary>
        private SqlSymbolType? GetNodeType(SqlExpr node, OraToSnowContext ctx)
        {
            return OraTypeSolver.Instance.GetType(node, key => ctx.SymbolResolver.GetSymbol(key));
        }
    }
}
