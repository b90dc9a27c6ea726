/*
 * Works out the case sensitivity of T12 string expressions and comparisons, and wraps an
 * expression in a collation or an RTRIM call to match. For a single expression the result comes
 * from a CASESPECIFIC cast, a cast decoration, a literal or a column's constraints, in that order.
 * The T12 session mode supplies the fallback wherever none of these is explicit. Comparisons
 * combine the two sides' results through a fixed resolution table. The replacer-context methods
 * expect a T12ToSnowReplacerContext.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Interfaces.CaseSensitivity;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers.Collate
{
    [Export]
    public class TdCaseSensitivityCollateHelper : ICaseSensitivityHelper
    {
        /// <summary>
        /// Because the import allows a default, composition may supply null here. The session-mode
        /// branches below read SessionMode from this field, so they rely on the service being
        /// present.
        /// </summary>
        private readonly TdSessionModeConversionService TdSessionModeConversionService;

        [ImportingConstructor]
        public TdCaseSensitivityCollateHelper([Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
        {
            this.TdSessionModeConversionService = tdSessionModeConversionService;
        }

        // ==================== Core Methods ====================
        public CaseSensitivityEnum GetExprCaseSensitivity(SqlExpr expr, ToSnowContext ctx)
        {
            // The cast throws InvalidCastException if the caller passes any other ToSnowContext.
            var replaceContext = (T12ToSnowReplacerContext)ctx;
            if (!IsExprStringType(expr, replaceContext))
                return CaseSensitivityEnum.NA;

            // TdExprCaseSpecific must be matched before the general cast and name cases. Anything
            // that is not a cast or a literal is resolved as a column name through the symbol
            // table.
            return expr switch
            {
                TdExprCaseSpecific tdExprCasespecific => GetCastCaseSpecification(tdExprCasespecific, replaceContext),
                SqlCastSpecification castSpecification => GetCastSpecificationCaseSpecification(castSpecification, replaceContext),
                SqlLiteralExpr literalExpr => GetLiteralExprCaseSpecification(),
                _ => GetConstraintCaseSpecification(NamingUtils.GetNonTopLevelObjectName(expr), replaceContext)
            };
        }

        /// <summary>
        /// For example, NOT CASESPECIFIC against CASESPECIFIC gives Default in either order.
        /// Not_CaseSpecificWithRTrim on the left takes the right side's value, so
        /// Not_CaseSpecificWithRTrim against CaseSpecific gives CaseSpecific. A pair the table does
        /// not list gives NA.
        /// </summary>
        public CaseSensitivityEnum GetComparisonCaseSensitivity(SqlExpr left, SqlExpr right, ToSnowContext ctx)
        {
            // If either side is definitely not a string, return NA
            if (TdCaseSensitivityHelper.IsKnownNonStringType(left, ctx) || TdCaseSensitivityHelper.IsKnownNonStringType(right, ctx))
                return CaseSensitivityEnum.NA;

            // Both sides are evaluated only after the cheap non-string check has passed.
            CaseSensitivityEnum leftSens = GetExprCaseSensitivity(left, ctx);
            CaseSensitivityEnum rightSens = GetExprCaseSensitivity(right, ctx);

            // If exactly equal → result is that value
            if (leftSens == rightSens)
                return rightSens;

            // NA handling: NA + X = X (if X is not NA)
            bool leftNA = leftSens == CaseSensitivityEnum.NA;
            bool rightNA = rightSens == CaseSensitivityEnum.NA;
            // One NA side is neutral, so NA against CaseSpecific gives CaseSpecific. Two NA sides
            // were already handled by the equality check.
            if (leftNA || rightNA)
            {
                if (!leftNA) return leftSens;
                return rightSens; // leftNA is true, rightNA is false
            }

            // Conflict → default if any side is Default
            if (leftSens == CaseSensitivityEnum.Default || rightSens == CaseSensitivityEnum.Default)
                return CaseSensitivityEnum.Default;

            // General resolution table for non‑NA sensitivities
            return (leftSens, rightSens) switch
            {
                (CaseSensitivityEnum.Not_CaseSpecific, CaseSensitivityEnum.CaseSpecific) => CaseSensitivityEnum.Default,
                (CaseSensitivityEnum.Not_CaseSpecific, _) => CaseSensitivityEnum.Not_CaseSpecific,
                (CaseSensitivityEnum.Not_CaseSpecificWithRTrim, _) => rightSens,
                (CaseSensitivityEnum.CaseSpecific, CaseSensitivityEnum.Not_CaseSpecific) => CaseSensitivityEnum.Default,
                (CaseSensitivityEnum.CaseSpecific, _) => CaseSensitivityEnum.CaseSpecific,
                _ => CaseSensitivityEnum.NA
            };
        }

        /// <summary>
        /// Default and Not_CaseSpecificWithRTrim become collations, and every other non-NA, non-NotSpecified,
        /// non-Unspecified value becomes an RTRIM wrapper.
        /// </summary>
        public SqlExpr ApplyCaseSensitivityToExpr(SqlExpr expr, CaseSensitivityEnum caseSensitivity) =>
            caseSensitivity switch
            {
                CaseSensitivityEnum.NA => expr,
                CaseSensitivityEnum.Unspecified => expr,
                CaseSensitivityEnum.NotSpecified => expr,
                CaseSensitivityEnum.Default => CaseSensitivityUtils.ApplyCollate(expr, caseSensitive: true),
                CaseSensitivityEnum.Not_CaseSpecificWithRTrim => CaseSensitivityUtils.ApplyCollate(expr, caseSensitive: false),
                _ => CaseSensitivityUtils.ApplyRTrim(expr)
            };

        /// <summary>
        /// A false result here makes GetExprCaseSensitivity return NA before any pattern matching.
        /// </summary>
        public bool IsExprStringType(SqlExpr expr, ToSnowContext ctx) =>
            TdCaseSensitivityHelper.IsStringTypeOrCaseSpecific(expr, ctx);

        // ==================== Helper Methods (Group by purpose) ====================

        // Constraint‑based detection
        private CaseSensitivityEnum GetConstraintCaseSpecification(string name, T12ToSnowReplacerContext ctx)
        {
            // The as-cast yields null for a missing symbol or a non-column symbol, and either case
            // falls through to the no-constraint default below.
            var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) as IColumnSymbol;
            if (symbol?.ColumnConstraintTypes != null)
            {
                // Constraints are stored as type full names. CASESPECIFIC is checked first, so a
                // column that carries both constraints counts as CaseSpecific.
                if (symbol.ColumnConstraintTypes.Contains(typeof(TdCaseSpecificColumnConstraint).FullName))
                    return CaseSensitivityEnum.CaseSpecific;
                if (symbol.ColumnConstraintTypes.Contains(typeof(TdNotCaseSpecificColumnConstraint).FullName))
                    return CaseSensitivityEnum.Not_CaseSpecific;
                // A column with a constraint list but no case constraint follows the session mode:
                // ANSI mode gives CaseSpecific, and any other mode gives Not_CaseSpecific.
                return TdSessionModeConversionService.SessionMode == TdSessionMode.Ansi ? CaseSensitivityEnum.CaseSpecific : CaseSensitivityEnum.Not_CaseSpecific;
            }
            // With no column information at all, the result is Default in ANSI mode and
            // Not_CaseSpecificWithRTrim otherwise.
            return TdSessionModeConversionService.SessionMode == TdSessionMode.Ansi ? CaseSensitivityEnum.Default : CaseSensitivityEnum.Not_CaseSpecificWithRTrim;
        }

        // Cast specification handling
        private CaseSensitivityEnum GetCastSpecificationCaseSpecification(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // The decoration recorded on the cast node in the item instance is the starting value.
            var sensitivity = TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance);
            // An operand that is absent, or that is not an SqlExpr, leaves only the decoration's
            // value.
            var expression = node.CastOperand.Operand.HasValue1 ? node.CastOperand.Operand.Value1 as SqlExpr : null;
            return expression == null
                ? sensitivity
                : GetExprInsideCastCaseSpecification(expression, sensitivity, ctx);
        }

        // Cast case specific handling (T12 specific)
        private CaseSensitivityEnum GetCastCaseSpecification(TdExprCaseSpecific expr, T12ToSnowReplacerContext ctx)
        {
            // NOT CASESPECIFIC maps to Not_CaseSpecificWithRTrim and plain CASESPECIFIC maps to
            // Default, before the inner expression refines the value.
            var castSpecification = expr.CaseSpecific.Not.HasValue ? CaseSensitivityEnum.Not_CaseSpecificWithRTrim : CaseSensitivityEnum.Default;
            return GetExprInsideCastCaseSpecification(expr.Expr, castSpecification, ctx);
        }

        // Determine sensitivity of an expression inside a cast
        private CaseSensitivityEnum GetExprInsideCastCaseSpecification(SqlExpr innerExpr, CaseSensitivityEnum castCaseSpecification, T12ToSnowReplacerContext ctx)
        {
            switch (innerExpr)
            {
                case SqlSingleNameExpr singleNameExpr:
                    var name = NamingUtils.GetNonTopLevelObjectName(singleNameExpr);
                    var constraintSpec = GetConstraintCaseSpecification(name, ctx);
                    // With a NOT CASESPECIFIC cast, a column declared Not_CaseSpecific stays
                    // Not_CaseSpecific, and any other column becomes Not_CaseSpecificWithRTrim.
                    // With any other cast, a Not_CaseSpecific column becomes Default and every
                    // other column becomes CaseSpecific.
                    return castCaseSpecification == CaseSensitivityEnum.Not_CaseSpecificWithRTrim
                        ? constraintSpec == CaseSensitivityEnum.Not_CaseSpecific ? constraintSpec : CaseSensitivityEnum.Not_CaseSpecificWithRTrim
                        : constraintSpec == CaseSensitivityEnum.Not_CaseSpecific ? CaseSensitivityEnum.Default : CaseSensitivityEnum.CaseSpecific;

                case SqlLiteralExpr _:
                    // A literal cast to CASESPECIFIC (Default) becomes CaseSpecific. Any other
                    // cast value passes through unchanged.
                    return castCaseSpecification == CaseSensitivityEnum.Default
                        ? CaseSensitivityEnum.CaseSpecific
                        : castCaseSpecification;

                default:
                    // Other inner expressions take the cast's value as it is.
                    return castCaseSpecification;
            }
        }

        // Literal handling
        private CaseSensitivityEnum GetLiteralExprCaseSpecification()
        {
            // Literals follow the session mode alone: ANSI mode gives CaseSpecific, and any other
            // mode gives Not_CaseSpecificWithRTrim.
            return TdSessionModeConversionService.SessionMode == TdSessionMode.Ansi
                ? CaseSensitivityEnum.CaseSpecific
                : CaseSensitivityEnum.Not_CaseSpecificWithRTrim;
        }
    }
}
