/*
 * Rewrites Oracle binary operations in which a date meets a number, string or interval, with
 * subclasses fixing the operator and the emitted forms. IsApplicable filters on the operator text,
 * a decoration that excludes the node, and the resolved operand types. NewNode resolves types
 * again from the original node, then tries three things in turn: keep the node unchanged, let the
 * subclass emit a UDF, or run the regular path. The regular path chooses between a date-number
 * UDF, a date/string coercion, an EWI, and the subclass's plain operation. Operand types come from
 * a fallback chain of resolvers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Operators;

public abstract class OraDateOperationBaseReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
    {
        // ReSharper disable once MemberCanBePrivate.Global
        protected readonly IOraSymbolTypeHelper SymbolTypeHelper;
        /// <summary>
        /// Used for support checks, operand assignment and every emitted form: UDF calls, EWIs and
        /// date-add-seconds expressions.
        /// </summary>
        protected readonly IOraAdditionOrSubtractionWithDatesUtils DateOperationUtils;
        private readonly OraConversionService ConversionFlagsService;
        /// <summary>
        /// Its UseIntervalDatatype flag selects which rule ShouldKeepAsIs applies.
        /// </summary>
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        protected OraDateOperationBaseReplacer(
            [Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper,
            [Import(AllowDefault = true)] IOraAdditionOrSubtractionWithDatesUtils dateOperationUtils,
            [Import(AllowDefault = true)] OraConversionService conversionFlagsService,
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService
            )
        {
            SymbolTypeHelper = symbolTypeHelper;
            DateOperationUtils = dateOperationUtils;
            ConversionFlagsService = conversionFlagsService;
            MigrationDataService = migrationDataService;
        }

        /// <summary>
        /// The operator is checked first, so nodes with other operators never reach type
        /// resolution.
        /// </summary>
        protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context)
        {
            if (!IsCorrectOperator(node))
                return false;

            if (OraDecorations.GetDecorationIntervalTextDateDifference(node, context.ItemInstance))
                return false;
            (SqlSymbolType leftType, SqlSymbolType rightType) = ResolveOperandTypes(node, context);
            return ShouldProcessOperation(leftType, rightType);
        }

        private (SqlSymbolType, SqlSymbolType) ResolveOperandTypes(SqlBinaryOperation node, OraToSnowContext context)
        {
            var leftType = ResolveOperandType(node.Left, context);
            var rightType = ResolveOperandType(node.Right, context);
            return (leftType, rightType);
        }

        /// <summary>
        /// The first non-null result wins, in this order: the type solver, the self-qualified name,
        /// the collection element field, then the ETL placeholder decoration. A LEVEL name returns
        /// null before any of them runs.
        /// </summary>
        private static SqlSymbolType ResolveOperandType(SqlExpr operand, OraToSnowContext context)
        {
            // LEVEL outside a hierarchical query is left unresolved.
            if (operand is SqlSingleNameExpr operandName
                && OraHierarchicalPseudocolumns.IsLevel(operandName.GetName())
                && !OraDecorations.IsHierarchicalLevelPseudocolumn(operandName, context.ItemInstance))
            {
                return null;
            }
            return OraTypeSolver.Instance.GetType(operand, key => context.SymbolResolver.GetSymbol(key))
                   ?? ResolveSelfQualifiedOperandType(operand, context)
                   ?? ResolveCollectionElementFieldType(operand, context)
                   ?? ResolveEtlVariablePlaceholderExpressionType(operand, context);
        }

        protected static bool IsTypedEtlVariablePlaceholder(SqlExpr operand, OraToSnowContext context)
        {
            return ResolveEtlVariablePlaceholderExpressionType(operand, context) != null;
        }

        /// <summary>
        /// False when the original node is not a binary operation; otherwise either of its operands
        /// may match.
        /// </summary>
        protected static bool HasTypedEtlVariablePlaceholderOperand(OraToSnowContext context)
        {
            return context.OriginalNode is SqlBinaryOperation original
                   && (IsTypedEtlVariablePlaceholder(original.Left, context)
                       || IsTypedEtlVariablePlaceholder(original.Right, context));
        }

        public static SqlSymbolType ResolveEtlVariablePlaceholderExpressionType(SqlExpr expression, OraToSnowContext context)
        {
            SqlType? compatibilityType = AssessmentDecorations.GetEtlVariablePlaceholderExpressionType(expression, context.ItemInstance);
            // The enum name becomes the type name, so SqlType.Date yields a symbol type named
            // "Date".
            return compatibilityType == null
                ? null
                : new SqlSymbolType(compatibilityType.Value, compatibilityType.Value.ToString());
        }

        // A two-part name qualified by the enclosing procedure or function name is resolved by its member name alone.
        private static SqlSymbolType ResolveSelfQualifiedOperandType(SqlExpr operand, OraToSnowContext context)
        {
            if (operand is not SqlExprName exprName)
                return null;

            var unqualifiedNames = new List<string>(exprName.Names);
            // Only exactly two-part names qualify, and only inside a named procedure or function.
            if (unqualifiedNames.Count != 2 || string.IsNullOrEmpty(context.ProcedureOrFunctionName))
                return null;

            var qualifier = OraIdentifierUtils.Unquote(unqualifiedNames[0]);
            // Only the last dotted segment counts: for a unit named PKG.PROC, the operand PROC.V
            // matches case-insensitively and resolves as V alone.
            var scriptBaseName = OraIdentifierUtils.Unquote(context.ProcedureOrFunctionName).Split('.').Last();
            if (!qualifier.Equals(scriptBaseName, StringComparison.OrdinalIgnoreCase))
                return null;

            // Names decorated as self-qualified range variables are excluded and stay unresolved
            // here.
            if (OraDecorations.GetDecorationSelfQualifiedRangeVariable(exprName, context.ItemInstance))
                return null;

            var memberRef = Sql.SingleNameExpr(unqualifiedNames[1]);
            return OraTypeSolver.Instance.GetType(memberRef, key => context.SymbolResolver.GetSymbol(key));
        }

        // collection(index).field access resolves through the element type of the collection.
        private static SqlSymbolType ResolveCollectionElementFieldType(SqlExpr operand, OraToSnowContext context)
        {
            if (operand is not SqlMemberAccessExpr { Owner: SqlFunctionExpr { Name: ISqlName functionName } } memberAccess
                || memberAccess.Member is not { } fieldName)
                return null;

            // Every link must hold: a known collection, a custom collection type, a non-empty
            // content type name, and that name resolving to a scope. The field is then looked up
            // in that scope; a symbol that is not a type symbol gives null.
            if (OraCollectionHelper.TryGetCollectionKind(context.SymbolResolver, functionName.GetName(), out var collectionSymbolType)
                && collectionSymbolType is ISqlCollectionCustomSymbolType collectionType
                && collectionType.ContentType is { Name: { Length: > 0 } } contentType
                && context.SymbolResolver.GetSymbol(OraSymbolKeyFactory.Instance.CreateKey(contentType.Name)) is IScope structScope)
            {
                var fieldKey = OraSymbolKeyFactory.Instance.CreateKey(fieldName.GetName());
                return (structScope.GetSymbol(fieldKey) as ISqlTypeSymbol)?.Type;
            }

            return null;
        }

        private bool ShouldProcessOperation(SqlSymbolType leftType, SqlSymbolType rightType)
        {
            var leftSupported = DateOperationUtils.IsSupportedType(leftType);
            var rightSupported = DateOperationUtils.IsSupportedType(rightType);
            var leftNumeric = SymbolTypeHelper.IsNumericType(leftType);
            var rightNumeric = SymbolTypeHelper.IsNumericType(rightType);
            var leftRightHaveDate = SymbolTypeHelper.IsDateType(leftType) || SymbolTypeHelper.IsDateType(rightType);

            // Needs a date operand and at least one supported type, and rejects any pair in which
            // both sides count as numeric.
            return (leftSupported || rightSupported) && leftRightHaveDate && !(leftNumeric && rightNumeric);
        }

        private bool IsCorrectOperator(SqlBinaryOperation node)
        {
            return node.Operator.Text.Equals(HandledOperator);
        }

        protected abstract string HandledOperator { get; }

        protected abstract SqlExpr EmitOperation(SqlBinaryOperation node, SqlExpr result, SqlExpr rightValue, SqlExpr leftValue);

        protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            // Use OriginalNode to get unprocessed types - node's operands may have been replaced by other replacers
            var symbolType = ResolveOperandTypes((SqlBinaryOperation)ctx.OriginalNode, ctx);

            if (ShouldKeepAsIs(symbolType.Item1, symbolType.Item2, node, ctx))
                return node;

            // A null result means the subclass declined, and the regular path runs.
            var udfEmitted = TryEmitUdf(symbolType, node, ctx);
            if (udfEmitted != null) return udfEmitted;

            return ProcessRegularOperation(node, ctx, symbolType);
        }

        private bool ShouldKeepAsIs(SqlSymbolType leftType, SqlSymbolType rightType, SqlBinaryOperation node, OraToSnowContext context)
        {
            // With intervals off, the only kept case is a Date-typed left operand with an interval
            // literal on the right of the current node.
            if (!MigrationDataService.UseIntervalDatatype)
            {
                // when we dont use interval, we need to keep the interval literal in the add command
                return leftType is { Value: SqlType.Date } && node.Right is SqlIntervalLiteral;
            }

            var parents = context.GetParents();
            //If expression is within interval no need for conversions.
            if (parents.FirstOrDefault(context, (_, x) => x is SqlValueExpressionInterval) != null)
                return true;

            // Null types count as non-interval, so an unresolved operand never keeps the node by
            // itself.
            var leftTypeIsInterval = leftType is not null && leftType.Value == SqlType.Interval;
            var rightTypeIsInterval = rightType is not null && rightType.Value == SqlType.Interval;

            // Interval-typed operands need no conversion.
            return leftTypeIsInterval || rightTypeIsInterval;
        }

        protected abstract SqlExpr TryEmitUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx);

        protected abstract SqlExpr EmitDateNumberUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx);

        /// <summary>
        /// The branch order decides the result: date-number UDF, date/string coercion,
        /// unsupported-order EWI, unsupported-type EWI, and finally the plain operation.
        /// </summary>
        private SqlExpr ProcessRegularOperation(SqlBinaryOperation node, OraToSnowContext ctx, (SqlSymbolType, SqlSymbolType) symbolType)
        {
            var isLeftSupported = DateOperationUtils.IsSupportedType(symbolType.Item1);
            var isRightSupported = DateOperationUtils.IsSupportedType(symbolType.Item2);
            var usesUnsupportedTypes = !isRightSupported || !isLeftSupported;

            SqlExpr rightValue = null;
            SqlExpr leftValue = null;

            // When either side is unsupported, AssignOperands is skipped, both values stay null
            // and the interval-literal test in IsResolvedDateNumberOperation passes trivially.
            if (isRightSupported && isLeftSupported)
                DateOperationUtils.AssignOperands(node, symbolType, out rightValue, out leftValue, out usesUnsupportedTypes);

            // The test is symmetric in the two values, so passing them in either order gives the
            // same result.
            if (IsResolvedDateNumberOperation(symbolType, rightValue, leftValue))
                return EmitDateNumberUdf(symbolType, node, ctx);

            var dateStringCoercion = TryEmitDateStringCoercionUdf(symbolType, node, ctx);
            if (dateStringCoercion != null)
                return dateStringCoercion;

            if (IsUnsupportedOrderDateNumberOperation(symbolType))
                return DateOperationUtils.EmitEwi(node, symbolType, ctx);

            if (usesUnsupportedTypes)
            {
                return DateOperationUtils.EmitEwi(node, symbolType, ctx);
            }

            return EmitOperation(node, node, leftValue, rightValue);
        }

        /// <summary>
        /// Subclasses override this to reject an operand order. A rejected order disables both the
        /// date-number UDF and the string coercion, and the node ends in an EWI.
        /// </summary>
        protected virtual bool SupportsDateNumberOperandOrder((SqlSymbolType?, SqlSymbolType?) symbolType)
        {
            return true;
        }

        private bool IsResolvedDateNumberOperation((SqlSymbolType?, SqlSymbolType?) symbolType, SqlExpr leftValue, SqlExpr rightValue)
        {
            // The XOR requires exactly one date operand: (Date, Number) passes, (Date, Date) does
            // not.
            var datePlusNumber = SymbolTypeHelper.IsDateType(symbolType.Item1) ^ SymbolTypeHelper.IsDateType(symbolType.Item2);
            var hasNumericOperand = SymbolTypeHelper.IsNumericType(symbolType.Item1) || SymbolTypeHelper.IsNumericType(symbolType.Item2);
            var notIntervalLiteral = !(leftValue is SqlIntervalLiteral) && !(rightValue is SqlIntervalLiteral);

            return datePlusNumber && hasNumericOperand && notIntervalLiteral && SupportsDateNumberOperandOrder(symbolType);
        }

        private Miberia.AnsiSql.AST.SqlExpr TryEmitDateStringCoercionUdf(
            (SqlSymbolType?, SqlSymbolType?) symbolType,
            SqlBinaryOperation node,
            OraToSnowContext ctx)
        {
            bool leftDate = SymbolTypeHelper.IsDateType(symbolType.Item1);
            bool rightDate = SymbolTypeHelper.IsDateType(symbolType.Item2);
            bool leftText = IsCharacterType(symbolType.Item1);
            bool rightText = IsCharacterType(symbolType.Item2);
            // For example, d + '5' with d a date and '5' a Varchar: the character side is coerced
            // to numeric and added as seconds.
            if (!((leftDate && rightText) || (rightDate && leftText)) || !SupportsDateNumberOperandOrder(symbolType))
                return null;

            var dateExpr = leftDate ? node.Left : node.Right;
            var offsetExpr = leftDate ? node.Right : node.Left;
            var offsetValue = DateOperationUtils.CoerceCharToNumeric(offsetExpr);
            return DateOperationUtils.EmitDateAddSeconds(
                dateExpr,
                offsetValue,
                HandledOperator.Equals("-"),
                node,
                ctx);
        }

        private static bool IsCharacterType(SqlSymbolType type)
        {
            // A null type is not a character type.
            return type?.Value is SqlType.Char or SqlType.Varchar or SqlType.NChar or SqlType.NVarchar;
        }

        private bool IsUnsupportedOrderDateNumberOperation((SqlSymbolType?, SqlSymbolType?) symbolType)
        {
            var datePlusNumber = SymbolTypeHelper.IsDateType(symbolType.Item1) ^ SymbolTypeHelper.IsDateType(symbolType.Item2);
            var hasNumericOperand = SymbolTypeHelper.IsNumericType(symbolType.Item1) || SymbolTypeHelper.IsNumericType(symbolType.Item2);

            // Reached only after the date-number UDF and the coercion have declined; it matches
            // the same date-number shape whose operand order is rejected.
            return datePlusNumber && hasNumericOperand && !SupportsDateNumberOperandOrder(symbolType);
        }

        /// <summary>
        /// Null gives false; only Date and Timestamp match.
        /// </summary>
        protected static bool IsDateOrTimestamp(ISqlSymbolType type) =>
            type?.Value is SqlType.Date or SqlType.Timestamp;

}
