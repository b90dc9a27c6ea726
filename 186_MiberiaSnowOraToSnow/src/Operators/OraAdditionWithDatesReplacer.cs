/*
 * Rewrites Oracle "+" expressions that involve dates for the Snow target, using the shared
 * pipeline in OraDateOperationBaseReplacer. The base class decides whether a node applies and
 * resolves the operand types; this class supplies the plain plus and the date-add path.
 * Float-with-date pairs and resolved date-number pairs go through EmitDateAdd. EmitDateAdd emits a
 * DATEADD_UDF call unless the code sits inside a SnowScript function or the original node has a
 * typed ETL variable placeholder operand; in those cases it emits a date-add-seconds expression
 * instead.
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
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Operators;

/// <summary>
/// Exported through MEF under the "Ora-&gt;Snow" contract; every import allows a default, so any
/// dependency may arrive as null and is passed to the base unchanged.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAdditionWithDatesReplacer : OraDateOperationBaseReplacer
    {
        private const string DateAddUdf = "DATEADD_UDF";

        [ImportingConstructor]
        public OraAdditionWithDatesReplacer(
            [Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper,
            [Import(AllowDefault = true)] IOraAdditionOrSubtractionWithDatesUtils dateOperationUtils,
            [Import(AllowDefault = true)] OraConversionService conversionFlagsService,
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService
        ) : base(symbolTypeHelper, dateOperationUtils, conversionFlagsService, migrationDataService)
        {
        }

        protected override string HandledOperator => "+";


        /// <summary>
        /// Reached from the base's regular path only when both types are supported and no UDF,
        /// coercion or EWI branch applied; it builds a plain addition from the operands the base
        /// assigned.
        /// </summary>
        protected override SqlExpr EmitOperation(SqlBinaryOperation node, SqlExpr result, SqlExpr rightValue, SqlExpr leftValue)
        {
            return Sql.Plus(leftValue, rightValue);
        }

        protected override SqlExpr EmitDateNumberUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx)
        {
            return EmitDateAdd(symbolTypes, node, ctx, "DATEADD_UDF.sql");
        }

        private Miberia.AnsiSql.AST.SqlExpr EmitDateAdd(
            (SqlSymbolType?, SqlSymbolType?) symbolTypes,
            SqlBinaryOperation node,
            OraToSnowContext ctx,
            string udfFileName)
        {
            // True when the left operand's type is a date; then node.Left is the date and
            // node.Right the offset, otherwise the two are swapped.
            bool dateOnRight = SymbolTypeHelper.IsDateType(symbolTypes.Item1);
            var dateExpr = node.Left;
            var numExpr = node.Right;
            if (!dateOnRight)
            {
                dateExpr = node.Right;
                numExpr = node.Left;
            }

            // Checks the offset side of the unrewritten original node, because the current node's
            // operands may already have been replaced.
            bool intervalByTypedVariable = OraDateOperationBaseReplacer.IsTypedEtlVariablePlaceholder(
                ctx.OriginalNode is SqlBinaryOperation original
                    ? (dateOnRight ? original.Right : original.Left)
                    : null,
                ctx);
            if (!IsInsideSnowScriptFunction(ctx)
                && !OraDateOperationBaseReplacer.HasTypedEtlVariablePlaceholderOperand(ctx))
            {
                return DateOperationUtils.EmitUdf(node, DateAddUdf, ctx, udfFileName);
            }
            // Precedence groups this as (typed placeholder and not already parenthesised) or any
            // binary operation; wrapping keeps an offset such as a - b together as one operand of
            // the emitted expression.
            if (intervalByTypedVariable && numExpr is not SqlParenthesizedExpr || numExpr is SqlBinaryOperation)
            {
                numExpr = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(numExpr));
            }
            // false selects addition; the base class passes true here only for the "-" operator.
            return DateOperationUtils.EmitDateAddSeconds(dateExpr, numExpr, false, node, ctx);
        }

        private static bool IsInsideSnowScriptFunction(OraToSnowContext ctx)
        {
            return ctx.ProceduralContext.To(
                ProceduralScope.ProceduralObjectKind.Function,
                TargetLanguages.SnowScript);
        }

        protected override SqlExpr TryEmitUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx)
        {
            if (!IsDateFloatOperation(symbolTypes) || !node.Operator.Text.Equals(HandledOperator))
            {
                return null;
            }
            return EmitDateAdd(symbolTypes, node, ctx, "DATEADD_UDF.sql");
        }

        /// <summary>
        /// Order-insensitive: (Float, Date) and (Timestamp, Float) both match, while two floats or
        /// a null type on the float side do not.
        /// </summary>
        protected static bool IsDateFloatOperation((SqlSymbolType?, SqlSymbolType?) symbolTypes)
        {
            return (symbolTypes.Item1 != null && symbolTypes.Item1.Value == SqlType.Float
                    && IsDateOrTimestamp(symbolTypes.Item2)) ||
                   (symbolTypes.Item2 != null && symbolTypes.Item2.Value == SqlType.Float
                    && IsDateOrTimestamp(symbolTypes.Item1));
        }
}
