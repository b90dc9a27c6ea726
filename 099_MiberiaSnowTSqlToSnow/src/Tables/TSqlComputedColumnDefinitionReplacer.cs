/*
 * Rewrites a T-SQL column definition whose first option is an AS expression into a Snowflake
 * computed column definition. NewNode asks GetColumnType for the emitted type and an optional cast
 * type, casts and parenthesizes the expression, then adds a collation and, inside CREATE TABLE, an
 * inline UNIQUE constraint. GetColumnType checks sources in order: a recorded type decoration,
 * decimal arithmetic sizing, then type solving with symbol lookups, falling back to VARIANT in
 * several cases. The unsupported-computed-column decoration on the original node is read and
 * written throughout, so flagging a UDF helper early suppresses the UNIQUE constraint and the
 * later warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables
{
    /// <summary>
    /// Registered under two export contract names, so the same replacer serves both translation
    /// pipelines.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlComputedColumnDefinitionReplacer : TSqlSingleReplaceAstDelegate<SqlColumnDefinition,
        ISqlTableElement, TSqlToSnowContext>
    {
        /// <summary>
        /// Shared computed-column solver, used to derive the column type and to spot money-typed
        /// subexpressions in ReturnsDecimalLiteralWithScale.
        /// </summary>
        private static readonly TSqlTypeSolver ColumnTypeSolver = new TSqlComputedColumnTypeSolver();
        /// <summary>
        /// These names fill the removed-options warning; ColumnOptionName is the fallback for any
        /// option or constraint type not matched below.
        /// </summary>
        private const string ColumnOptionName = "COLUMN OPTION";
        private const string PersistedOptionName = "PERSISTED";
        private const string NotNullOptionName = "NOT NULL";
        private const string NullOptionName = "NULL";
        private const string PrimaryKeyOptionName = "PRIMARY KEY";
        private const string UniqueOptionName = "UNIQUE";
        private const string CheckOptionName = "CHECK";
        private const string ForeignKeyOptionName = "FOREIGN KEY";
        /// <summary>
        /// Only an IIF call with exactly this many arguments has its two result branches scanned
        /// for literals.
        /// </summary>
        private const int IifArgumentCount = 3;
        private readonly ISqlDataTypeMapper DataTypeMapper;

        /// <summary>
        /// Only columns whose type is one of these receive a COLLATE option.
        /// </summary>
        private static readonly HashSet<SqlType> CharacterTypes = new()
        {
            SqlType.NChar,
            SqlType.NVarchar,
            SqlType.Char,
            SqlType.Varchar,
            SqlType.Text,
            SqlType.NText,
            SqlType.Character,
            SqlType.CharacterVarying,
            SqlType.NationalCharacter,
            SqlType.LongVarchar,
            SqlType.NationalCharacterVarying
        };

        /// <summary>
        /// Type is the emitted column type; a non-null CastType wraps the expression in a CAST to
        /// it; IsVariantFallback triggers the variant-conversion warning.
        /// </summary>
        private sealed record ComputedColumnType(
            SqlDataType Type,
            SqlDataType? CastType,
            bool IsVariantFallback)
        {
            /// <summary>
            /// Set only when decimal sizing reports a truncated quotient; the scale is printed in
            /// the truncated-division warning.
            /// </summary>
            public int? TruncatedQuotientScale { get; init; }
        }

        [ImportingConstructor]
        public TSqlComputedColumnDefinitionReplacer(
            [Import("TSql->Snow", typeof(ISqlDataTypeMapper))]
            ISqlDataTypeMapper dataTypeMapper)
        {
            DataTypeMapper = dataTypeMapper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        /// <summary>
        /// Only the first option is inspected, so an AS expression in any later position does not
        /// make the node applicable.
        /// </summary>
        protected override bool IsApplicable(SqlColumnDefinition node, TSqlToSnowContext context)
        {
            //Simple data types have no options or just a unique constraint at most, we should look for an expression here.
            return node.ColumnOptions.FirstOrDefault() is TSqlAsExpressionColumnOption;
        }

        protected override ISqlTableElement NewNode(SqlColumnDefinition node, TSqlToSnowContext ctx)
        {
            // Decorations (collation, computed type, unsupported reason) are read from the
            // original node, and its full option list is what removed options are computed from.
            var original = (SqlColumnDefinition)ctx.OriginalNode;
            var originalComputedExpr = (TSqlAsExpressionColumnOption)original.ColumnOptions.First;
            var firstOption = (TSqlAsExpressionColumnOption)node.ColumnOptions.First;
            // The type is derived from the original expression, while the emitted expression comes
            // from the current node.
            var columnType = GetColumnType(node, originalComputedExpr, ctx);

            // The cast, if any, is applied before parenthesizing, so a CAST result is itself
            // wrapped in parentheses.
            var expression = SqlUnsupportedComputedColumnHelper.EnsureParenthesized(
                CastToDeclaredType(firstOption.ComputedColumnExpr, columnType.CastType));

            // The reason is only set when none exists yet, so an earlier reason is kept and the
            // parent table is not marked a second time.
            if (!Decorations.IsUnsupportedComputedColumn(original, ctx.ItemInstance) &&
                Decorations.ContainsUdfHelperInvocation(expression, ctx.ItemInstance))
            {
                Decorations.SetUnsupportedComputedColumn(
                    original,
                    UnsupportedComputedColumnReason.UdfHelperFunction,
                    ctx.ItemInstance);
                Decorations.AddToParentTableAsUnsupported(
                    original,
                    UnsupportedComputedColumnReason.UdfHelperFunction,
                    ctx.GetParents(),
                    ctx.ItemInstance);
            }

            // Records whether a UNIQUE constraint was carried over, so it is not also reported as
            // removed.
            SqlUniqueColumnConstraint? addedUnique = null;
            var columnOptions = GetCollationOption(columnType.Type, original, ctx.ItemInstance);

            // The inline UNIQUE is kept only inside CREATE TABLE and only for a column not flagged
            // unsupported; it is appended after any collation.
            if (ctx.IsInCreateTable && !Decorations.IsUnsupportedComputedColumn(original, ctx.ItemInstance))
            {
                if (GetInlineUniqueConstraint(node) is { } uniqueConstraint)
                {
                    addedUnique = uniqueConstraint;
                    columnOptions = Sequence.Create<ISqlColumnDefinitionOption>(
                        columnOptions.Append(uniqueConstraint!).ToList());
                }
            }

            var result = SfEmit.Instance.ComputedColumnDefinition(
                node.ColumnName,
                columnType.Type,
                expression,
                columnOptions);
            // In ALTER TABLE, the unsupported reason is copied onto the new node so later handling
            // of the ADD can see it.
            if (ctx.IsInsideAlterTable
                && Decorations.IsUnsupportedComputedColumn(original, ctx.ItemInstance)
                && Decorations.GetUnsupportedComputedColumnReason(original, ctx.ItemInstance) is { } reason)
            {
                TSqlDecorations.SetAlterAddUnsupportedComputedColumnReason(result, reason, ctx.ItemInstance);
            }

            // Warnings are skipped for unsupported columns, since those are reported through the
            // unsupported reason instead.
            if (!Decorations.IsUnsupportedComputedColumn(original, ctx.ItemInstance) && columnType.IsVariantFallback)
            {
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.VariantConversion,
                    CommentPos.Above);
            }

            // The scale is formatted with the invariant culture so the warning text does not
            // depend on locale.
            if (!Decorations.IsUnsupportedComputedColumn(original, ctx.ItemInstance) &&
                columnType.TruncatedQuotientScale is { } truncatedScale)
            {
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.ComputedColumnIifTruncatedDivision,
                    CommentPos.Right,
                    node.ColumnName.GetName(NameFormat.Source),
                    truncatedScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            // Distinct keeps one entry per name, e.g. NOT NULL from a PERSISTED clause and a NOT
            // NULL constraint is listed once.
            var removedOptionNames = GetRemovedOptionNames(original, addedUnique != null).Distinct().ToList();
            if (removedOptionNames.Count > 0)
            {
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.ComputedColumnOptionsRemoved,
                    CommentPos.Right,
                    string.Join(", ", removedOptionNames),
                    node.ColumnName.GetName(NameFormat.Source));
            }

            return result;
        }

        /// <summary>
        /// Reports with keepsInlineUnique false, so an inline UNIQUE is always listed as removed
        /// here.
        /// </summary>
        internal static IReadOnlyList<string> GetRemovedOptionNames(SqlColumnDefinition original)
        {
            return GetRemovedOptionNames(original, false).Distinct().ToList();
        }

        /// <summary>
        /// Picks the first UNIQUE constraint that applies to this column alone, i.e. has no column
        /// list of its own.
        /// </summary>
        private static SqlUniqueColumnConstraint? GetInlineUniqueConstraint(
            SqlColumnDefinition node)
        {
            return node.ColumnOptions
                .OfType<SqlUniqueColumnConstraint>()
                .FirstOrDefault(constraint =>
                    constraint.GetConstraintType() == SqlConstraintType.Unique &&
                    !HasOwnColumnList(constraint));
        }

        private static bool HasOwnColumnList(SqlUniqueColumnConstraint constraint)
        {
            // Only the T-SQL constraint type can carry a column list; any other UNIQUE constraint
            // counts as having none.
            return constraint is TSqlUniqueColumnConstraint tSqlConstraint && tSqlConstraint.ColumnNameList.HasValue;
        }

        private static IEnumerable<string> GetRemovedOptionNames(SqlColumnDefinition original, bool keepsInlineUnique)
        {
            // The first option is the AS expression itself, which is translated rather than
            // removed.
            foreach (var option in original.ColumnOptions.Skip(1))
            {
                // PERSISTED is always reported, plus NOT NULL when the clause carries one.
                if (option is TSqlPersistedColumnOption persisted)
                {
                    yield return PersistedOptionName;
                    if (persisted.NotNullClause.HasValue)
                    {
                        yield return NotNullOptionName;
                    }

                    continue;
                }

                // Skips only the UNIQUE that NewNode kept; a UNIQUE with its own column list is
                // still reported.
                if (option is SqlUniqueColumnConstraint uniqueConstraint &&
                    uniqueConstraint.GetConstraintType() == SqlConstraintType.Unique &&
                    keepsInlineUnique &&
                    !HasOwnColumnList(uniqueConstraint))
                {
                    continue;
                }

                if (option is SqlColumnConstraint constraint)
                {
                    yield return GetConstraintName(constraint.GetConstraintType());
                    continue;
                }

                // Any other non-constraint option is reported under the generic name.
                yield return ColumnOptionName;
            }
        }

        private static string GetConstraintName(SqlConstraintType constraintType)
        {
            return constraintType switch
            {
                SqlConstraintType.PrimaryKey => PrimaryKeyOptionName,
                SqlConstraintType.Unique => UniqueOptionName,
                SqlConstraintType.Check => CheckOptionName,
                SqlConstraintType.ForeignKey => ForeignKeyOptionName,
                SqlConstraintType.NotNull => NotNullOptionName,
                SqlConstraintType.Null => NullOptionName,
                _ => ColumnOptionName
            };
        }

        /// <summary>
        /// Removes one level of parentheses only, taking the first expression inside.
        /// </summary>
        private static SqlExpr UnwrapParenthesizedExpr(SqlExpr node)
        {
            return node is SqlParenthesizedExpr parenthesizedExpr
                ? parenthesizedExpr.Expr.First
                : node;
        }

        /// <summary>
        /// A null cast type leaves the expression untouched, including any parentheses.
        /// </summary>
        private static SqlExpr CastToDeclaredType(SqlExpr expression, SqlDataType? castType)
        {
            if (castType == null)
            {
                return expression;
            }

            // Parentheses are stripped from the operand because CAST supplies its own.
            return Sql.CastSpecification(
                Sql.CastOperand(UnwrapParenthesizedExpr(expression)),
                Sql.CastTargetType(castType));
        }

        private static Sequence<ISqlColumnDefinitionOption> GetCollationOption(SqlDataType type,
            SqlColumnDefinition originalNode, IDecorable instance)
        {
            // Non-character types, or a column with no recorded collation, get no options at all.
            if (!CharacterTypes.Contains(type.Value) ||
                TSqlDecorations.GetComputedColumnCollation(originalNode, instance) is not { } collation)
            {
                return Sequence<ISqlColumnDefinitionOption>.Empty;
            }

            // The collation name is wrapped in single quotes and emitted as a simple name.
            return Sequence.Create<ISqlColumnDefinitionOption>(Sql.Collate(Sql.SimpleName($"'{collation}'")));
        }

        private ComputedColumnType GetColumnType(SqlColumnDefinition node,
            TSqlAsExpressionColumnOption originalComputedExpr, TSqlToSnowContext ctx)
        {
            // A type recorded on the unwrapped expression takes precedence and is used as-is with
            // no cast.
            if (TSqlDecorations.GetComputedColumnType(UnwrapParenthesizedExpr(
                            originalComputedExpr.GetComputedExpression),
                        ctx.ItemInstance)
                    is { } functionType)
            {
                return new ComputedColumnType(functionType, null, false);
            }

            var computedExpression = originalComputedExpr.GetComputedExpression;
            // The expression is typed first without symbols, then with the context's symbol
            // resolver for column references.
            var expressionType = TSqlTypeSolver.Instance.GetType(computedExpression)
                                 ?? TSqlTypeSolver.Instance.GetType(computedExpression, key => ctx.SymbolResolver.GetSymbol(key));
            // When the mapper would not transform the expression type, decimal arithmetic sizing
            // is tried before the general path.
            if (!DataTypeMapper.ShouldBeTransformed(TSqlTableValuedParameterFlattenBuilder.AstType(expressionType)))
            {
                var decimalShape = TSqlDecimalArithmeticSizer.GetDecimalResult(
                    computedExpression,
                    ctx,
                    out var requiresVariant,
                    out var truncatesQuotient);
                if (decimalShape != null)
                {
                    var decimalType = new SqlSymbolType(
                        SqlType.Decimal,
                        SqlPredefinedTypes.Decimal.Name,
                        decimalShape.Precision,
                        decimalShape.Scale);
                    var mappedType = DataTypeMapper.Transform(TSqlTableValuedParameterFlattenBuilder.AstType(decimalType), ctx);
                    // The mapped decimal is both column type and cast type, so the expression is
                    // cast to the sized decimal.
                    var decimalColumnType = new ComputedColumnType(mappedType, mappedType, false);
                    if (truncatesQuotient)
                    {
                        return decimalColumnType with { TruncatedQuotientScale = decimalShape.Scale };
                    }

                    return decimalColumnType;
                }

                // Sizing that yields no shape but needs a variant goes straight to VARIANT without
                // trying the general path.
                if (requiresVariant)
                {
                    return new ComputedColumnType(
                        Sql.VariantType(),
                        null,
                        true);
                }
            }

            var resolveSymbol = GetColumnSymbolResolver(ctx);
            // Three attempts in order: solver alone, solver with the column-aware resolver, then
            // the declared type of a column symbol with this name.
            var derivedType = ColumnTypeSolver.GetType(computedExpression)
                              ?? ColumnTypeSolver.GetType(computedExpression, resolveSymbol)
                              ?? ctx.SymbolResolver.GetSymbol<IColumnSymbol>(node.ColumnName.GetName(NameFormat.Source))?.Type;
            // A derived type the mapper would not transform becomes VARIANT with the variant
            // warning.
            if (!DataTypeMapper.ShouldBeTransformed(TSqlTableValuedParameterFlattenBuilder.AstType(derivedType)))
            {
                return new ComputedColumnType(
                    Sql.VariantType(),
                    null,
                    true);
            }

            // An unsized fixed-point type combined with a literal that has nonzero fractional
            // digits also falls back to VARIANT.
            if (IsUnsizedFixedPoint(derivedType) && ReturnsDecimalLiteralWithScale(
                    computedExpression,
                    resolveSymbol))
            {
                return new ComputedColumnType(
                    Sql.VariantType(),
                    null,
                    true);
            }

            return new ComputedColumnType(
                DataTypeMapper.Transform(TSqlTableValuedParameterFlattenBuilder.AstType(derivedType), ctx),
                null,
                false);
        }

        /// <summary>
        /// True for NUMERIC, DECIMAL, MONEY or SMALLMONEY whose size lacks a precision, including
        /// when there is no size at all.
        /// </summary>
        private static bool IsUnsizedFixedPoint(SqlSymbolType type)
        {
            return type.Value is SqlType.Numeric or SqlType.Decimal or SqlType.Money or SqlType.SmallMoney
                   && type.Size?.HasPrecision != true;
        }

        private static bool ReturnsDecimalLiteralWithScale(
            SqlExpr expression,
            Func<ISymbolKey, ISymbol?> resolveSymbol)
        {
            // For 1.50 * price the literal 1.50 sets both flags; for 2.00 * 3 only the first flag
            // is set, so the result is false.
            var hasPositiveDecimalLiteral = false;
            var hasNonzeroFractionalDigit = false;
            var expressions = new Stack<SqlExpr>();
            expressions.Push(expression);
            // An explicit stack walks the tree; the visit order does not matter because only two
            // flags accumulate.
            while (expressions.TryPop(out var valueExpression))
            {
                switch (valueExpression)
                {
                    // Any numeric literal sets the first flag; only its fractional digits decide
                    // the second.
                    case SqlLiteralExpr { Literal.Kind: LiteralKind.Numeric } literal:
                        hasPositiveDecimalLiteral = true;
                        hasNonzeroFractionalDigit |= HasNonzeroFraction(literal.Literal.Text);
                        break;
                    case SqlParenthesizedExpr parenthesizedExpr:
                        foreach (var child in parenthesizedExpr.Expr)
                        {
                            expressions.Push(child);
                        }
                        break;
                    case SqlCalculationOperation calculationExpr:
                        expressions.Push(calculationExpr.Left);
                        expressions.Push(calculationExpr.Right);
                        break;
                    // Only negation and unary plus are followed; other unary operators fall
                    // through to the default case.
                    case SqlUnaryExpr { Expr: { } operand } unaryExpr
                        when unaryExpr is SqlNegate or SqlPositive:
                        expressions.Push(operand);
                        break;
                    // Only result expressions of WHEN and ELSE branches are scanned; conditions
                    // are not.
                    case SqlCaseExpr caseExpr:
                        foreach (var option in caseExpr.CaseOption)
                        {
                            switch (option)
                            {
                                case SqlCaseWhen caseWhen:
                                    expressions.Push(caseWhen.Expr);
                                    break;
                                case SqlCaseElse caseElse:
                                    expressions.Push(caseElse.Expr);
                                    break;
                            }
                        }

                        break;
                    case SqlFunctionExpr functionExpr:
                        // IIF arguments 1 and 2 are the result branches; the condition at index 0
                        // is skipped.
                        if (TSqlFunctionIdentity.HasDirectAsciiName(functionExpr, "IIF") &&
                            functionExpr.ArgumentList.Arguments.Count == IifArgumentCount)
                        {
                            expressions.Push(functionExpr.ArgumentList.Arguments[1].GetExpr());
                            expressions.Push(functionExpr.ArgumentList.Arguments[2].GetExpr());
                        }
                        else if (TSqlFunctionIdentity.HasDirectAsciiName(functionExpr, "ISNULL")
                                 || TSqlFunctionIdentity.HasDirectAsciiName(functionExpr, "COALESCE"))
                        {
                            foreach (var argument in functionExpr.ArgumentList.Arguments)
                            {
                                expressions.Push(argument.GetExpr());
                            }
                        }
                        else if (!RoundsMoneyToScaleZero(valueExpression)
                                 && IsMoney(ColumnTypeSolver.GetType(valueExpression, resolveSymbol)))
                        {
                            hasNonzeroFractionalDigit = true;
                        }

                        break;
                    // A non-literal leaf typed as money, such as a money column, also counts as
                    // having a fraction.
                    default:
                        if (!RoundsMoneyToScaleZero(valueExpression)
                            && IsMoney(ColumnTypeSolver.GetType(valueExpression, resolveSymbol)))
                        {
                            hasNonzeroFractionalDigit = true;
                        }
                        break;
                }
            }

            // Both a numeric literal and a fractional source must be present somewhere in the
            // expression.
            return hasPositiveDecimalLiteral && hasNonzeroFractionalDigit;
        }

        private static bool RoundsMoneyToScaleZero(SqlExpr node)
        {
            // FLOOR and CEILING return whole values, so their money result is not treated as
            // fractional.
            return node is SqlFunctionExpr functionExpr && (
                TSqlFunctionIdentity.HasDirectAsciiName(functionExpr, "FLOOR")
                || TSqlFunctionIdentity.HasDirectAsciiName(functionExpr, "CEILING")
            );
        }

        private static bool IsMoney(SqlSymbolType? type)
        {
            return type?.Value is SqlType.Money or SqlType.SmallMoney;
        }

        private static bool HasNonzeroFraction(string literalText)
        {
            // Scans only the digits right after the first dot: "12.340" gives true, "5." and
            // "3.00E2" give false, and text with no dot gives false.
            var separatorIndex = literalText.IndexOf('.');
            return separatorIndex >= 0
                   && literalText[(separatorIndex + 1)..].TakeWhile(char.IsAsciiDigit)
                       .Any(digit => digit != '0');
        }

        private static Func<ISymbolKey, ISymbol?> GetColumnSymbolResolver(TSqlToSnowContext ctx)
        {
            // Outside ALTER TABLE, or with no target name, lookups go straight to the resolver.
            if (!ctx.IsInsideAlterTable || string.IsNullOrEmpty(ctx.AlterTableTarget))
            {
                return key => ctx.SymbolResolver.GetSymbol(key);
            }

            var alteredTable = ctx.AlterTableTarget;
            // Inside ALTER TABLE, an unresolved key is retried as a column of the altered table,
            // qualified as table.key.
            return key => ctx.SymbolResolver.GetSymbol(key)
                          ?? ctx.SymbolResolver.GetSymbol<IColumnSymbol>(alteredTable + "." + key.Key);
        }
    }
}
