/*
 * Rewrites a CAST whose target is an interval type when the migration service is not set to use an
 * interval datatype. IsApplicable stores the operand, its solved type, the target qualifier and a
 * flag about an enclosing addition or subtraction in a context struct, which NewNode then reads.
 * Interval literals and interval-typed symbols become a call to an interval conversion UDF. Other
 * literals become a Snowflake interval literal or a normalized string, and remaining operands are
 * recast to VARCHAR(21).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{

    /// <summary>
    /// Transforms <b>TERADATA</b> SQL Cast normal intervals and literals to valid value converted to snowflake
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdIntervalCastSpecificationReplacer
        : TdSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, T12ToSnowReplacerContext
          , IntervalCastSpecificationContextStruct>
    {
        private readonly IMigrationDataService MigrationDataService;
        /// <summary>
        /// This name is used to register the UDF with the UdfManager and, prefixed with PUBLIC., as
        /// the name of the function call that is emitted.
        /// </summary>
        private const string IntervalToIntervalUdfName = "INTERVALTOINTERVAL_UDF";

        [ImportingConstructor]
        public TdIntervalCastSpecificationReplacer(
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            MigrationDataService = migrationDataService;
        }

        public override PriorityLevel SCPriority => PriorityLevel.NORMAL;

        protected override bool IsApplicable(SqlCastSpecification node, T12ToSnowReplacerContext context,
                                             out IntervalCastSpecificationContextStruct localCtx)
        {
            localCtx = default;
            // Otherwise the method returns false with localCtx left at its default; the pattern
            // also binds the interval type whose qualifier becomes the target.
            if (!MigrationDataService.UseIntervalDatatype &&
                node.Target is SqlCastTargetType { TypeTarget: SqlIntervalType interval }
            )
            {
                localCtx = new IntervalCastSpecificationContextStruct();
                localCtx.CastOperand = node.CastOperand.Operand.Value1;
                // Named references are resolved through the context's symbol resolver while the
                // operand type is solved.
                localCtx.OperandType = TdTypeSolver
                    .Instance
                    .GetType(localCtx.CastOperand, x => context.SymbolResolver.GetSymbol(x));
                localCtx.IntervalQualifier = interval.IntervalQualifier.Value;
                // The flag is computed here from the parent node, because TransformLiteral later
                // has only the struct to work with.
                localCtx.ShouldTransformToSnowflakeInterval = ShouldTransformToSnowflakeInterval(context);
                return true;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlCastSpecification node, T12ToSnowReplacerContext ctx,
                                           ref IntervalCastSpecificationContextStruct localCtx)
        {
            var isNegativeValue = false;
            // A leading minus is stripped and kept as a flag. Because localCtx is passed by ref,
            // the unwrapped operand replaces the stored one for the helpers below.
            if (localCtx.CastOperand is SqlNegate negate)
            {
                isNegativeValue = true;
                localCtx.CastOperand = negate.Expr;
            }

            // For an interval-typed operand, literals and interval symbol types go through the
            // UDF, which needs explicit source fields; any other interval expression is cast to
            // VARCHAR(21) instead.
            if (localCtx.OperandType is { Value: SqlType.Interval })
            {
                if (localCtx.CastOperand is SqlIntervalLiteral ||
                    localCtx.OperandType is SqlIntervalSymbolType)
                {
                    return GenerateUdf(localCtx, ctx, isNegativeValue);
                }

                var size = Sql.DataTypeSize(Sql.LiteralPrecision(21));

                var newTarget = Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), size));

                // Copy replaces only the target, so the operand stays as written in the source
                // node, minus sign included.
                return
                    node.Copy(target: newTarget);
            }

            // A non-interval literal, such as the '5' in CAST('5' AS INTERVAL DAY), is rewritten
            // from its text and the target qualifier.
            if (localCtx.CastOperand is SqlLiteralExpr literalExpr)
            {
                return TransformLiteral(literalExpr, localCtx, isNegativeValue);
            }

            // Any other non-interval operand also gets a VARCHAR(21) cast target.
            var newSize = Sql.DataTypeSize(Sql.LiteralPrecision(21));

            var newCastTarget =
                Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), newSize));

            return
                node.Copy(target: newCastTarget);
        }

        private SqlExpr TransformLiteral(SqlLiteralExpr literalExpr, IntervalCastSpecificationContextStruct localCtx,
                                         bool isNegativeValue)
        {

            // Inside a plus or minus that has a non-interval side, a Snowflake interval literal is
            // built; otherwise the value becomes a normalized string literal.
            if (localCtx.ShouldTransformToSnowflakeInterval)
            {
                return TdIntervalLiteralGenerationUtils.GenerateSnowflakeIntervalLiteral(
                    literalExpr.Literal,
                    localCtx.IntervalQualifier,
                    isNegativeValue);
            }

            return CreateFixedIntervalString(literalExpr.Literal.Text, localCtx.IntervalQualifier, isNegativeValue);
        }

        private SqlExpr GenerateUdf(IntervalCastSpecificationContextStruct localCtx, T12ToSnowReplacerContext context,
                                    bool isNegativeValue)
        {
            string sourceStart;
            string sourceEnd;

            // For a literal, the source fields come from its own qualifier and the value is
            // replaced by its normalized string. Because localCtx is a copy here, that change
            // stays local to this call.
            if (localCtx.CastOperand is SqlIntervalLiteral literalInterval)
            {
                (sourceStart, sourceEnd) = GetStartAndEndFields(literalInterval.IntervalQualifier.Value);
                localCtx.CastOperand = CreateFixedIntervalString(
                    literalInterval.Literal.Text,
                    literalInterval.IntervalQualifier.Value,
                    isNegativeValue);
            }
            else
            {
                // The condition in NewNode ensures this is a SqlIntervalSymbolType. A type with no
                // End reuses its start, so a start named hour gives ('HOUR', 'HOUR').
                var operandSymbolIntervalType = (SqlIntervalSymbolType)localCtx.OperandType;
                sourceStart = operandSymbolIntervalType.Start.Name.ToUpperInvariant();
                sourceEnd = operandSymbolIntervalType.End?.Name.ToUpperInvariant() ?? sourceStart;
            }

            var (targetStart, targetEnd) = GetStartAndEndFields(localCtx.IntervalQualifier);
            // The argument order is value, source start, source end, target start, target end. For
            // example, an interval DAY TO HOUR cast to MINUTE passes the value, 'DAY', 'HOUR',
            // 'MINUTE', 'MINUTE'.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(localCtx.CastOperand),
                Sql.Argument(Sql.LiteralExpr(sourceStart)),
                Sql.Argument(Sql.LiteralExpr(sourceEnd)),
                Sql.Argument(Sql.LiteralExpr(targetStart)),
                Sql.Argument(Sql.LiteralExpr(targetEnd))
            };


            // The UDF is registered only when the context has a UdfManager, but the call is
            // emitted either way.
            context.UdfManager?.AddUDF(IntervalToIntervalUdfName, context);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr($"PUBLIC.{IntervalToIntervalUdfName}"), Sql.ArgumentList(arguments)
            );
        }

        private (string start, string end) GetStartAndEndFields(SqlIntervalQualifier qualifier)
        {
            // A qualifier with a TO part yields its start and end keywords; for a single-field
            // qualifier, its whole text, upper-cased, serves as both.
            if (qualifier is
                {
                    To.HasValue: true
                }
               )
            {
                var start = qualifier.Start.Keyword.Value.Text.ToUpperInvariant();
                var end = qualifier.End.Value.Keyword.Value.Text.ToUpperInvariant();
                return (start, end);
            }

            var text = qualifier.GetText().ToUpperInvariant();
            return (text, text);
        }

        private SqlLiteralExpr CreateFixedIntervalString(string originalIntervalValue,
                                                         SqlIntervalQualifier qualifier, bool isNegativeInterval)
        {
            // The surrounding single quotes are trimmed before normalizing, so the literal '3' is
            // passed as 3 together with the qualifier and the sign.
            var fixedLiteral =
                TdIntervalLiteralGenerationUtils.FixStringRepresentation(originalIntervalValue.Trim('\''), qualifier,
                                                                         isNegativeInterval);

            return Sql.LiteralExpr(fixedLiteral);
        }

        private bool ShouldTransformToSnowflakeInterval(T12ToSnowReplacerContext context)
        {
            // Only an enclosing addition or subtraction can call for a Snowflake interval literal.
            if (context.Parent is not SqlPlus and not SqlMinus)
            {
                return false;
            }

            var parent = (SqlCalculationOperation)context.Parent;
            var leftType = TdTypeSolver.Instance.GetType(parent.Left, x => context.SymbolResolver.GetSymbol(x));
            var rightType = TdTypeSolver.Instance.GetType(parent.Right, x => context.SymbolResolver.GetSymbol(x));
            var typeLeftIsInterval = leftType is { Value: SqlType.Interval };
            var typeRightIsInterval = rightType is { Value: SqlType.Interval };
            // The result is true unless both operands solve to an interval type. For example, a
            // date plus an interval gives true, and an interval minus an interval gives false.
            return !typeLeftIsInterval || !typeRightIsInterval;
        }
    }
}
