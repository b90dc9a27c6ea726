/*
 * Decides whether a T-SQL CHOOSE call can be converted, and if so how its index must be converted
 * and which value family its result arms share. TryClassify checks the call's shape and then
 * passes the first argument to TryClassifyIndex and the rest to TryClassifyArms, which merges the
 * per-arm families from TryClassifyArm. Where a type alone does not settle a question, the proofs
 * fall back to constant folding, scalar subqueries, CASE results, column symbols and CTE columns,
 * all limited by a shared recursion budget. Nested CHOOSE calls and CTE columns are judged by
 * decorations already recorded for ctx.ItemInstance. IsProvenSetCteIntegerColumn proves that a
 * bare column under a CHOOSE reads a CTE column whose values stay within int range.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

internal static class TSqlChooseFunctionProof
{
    /// <summary>
    /// Recursion budget for every proof. Each recursive step passes remainingDepth - 1, and any
    /// helper that reaches zero or below answers false, so a deeply nested expression counts as
    /// unproven instead of recursing without limit.
    /// </summary>
    private const int MaximumProofDepth = 32;
    /// <summary>
    /// The int limits are held as decimal so that values folded in decimal arithmetic compare
    /// exactly. IsWithinIntRange is inclusive: 2147483647 passes and 2147483648 fails.
    /// </summary>
    private const decimal MinimumIntValue = int.MinValue;
    private const decimal MaximumIntValue = int.MaxValue;
    /// <summary>
    /// Shared type-set tables (boolean, integer, numeric, approximate, string, binary, datetime)
    /// that the classifiers only read.
    /// </summary>
    private static readonly TSqlMappings Mappings = new();

    internal static bool TryClassify(
        SqlFunctionExpr node,
        TSqlPreProcessContext ctx,
        out TSqlChooseIndexConversion indexConversion,
        out TSqlChooseArmFamily armFamily)
    {
        // Both outputs start as Unsupported, so every early false return leaves them in that
        // state.
        indexConversion = TSqlChooseIndexConversion.Unsupported;
        armFamily = TSqlChooseArmFamily.Unsupported;
        // Rejects a user-defined function named CHOOSE. Also rejects fewer than two arguments,
        // since an index plus at least one arm is needed, and any argument that is not a
        // SqlArgument, since only those expose Expr.
        if (!TSqlFunctionIdentity.HasDirectAsciiName(node, "CHOOSE")
            || ctx.TypeSolver.IsUserDefinedFunction(
                node,
                key => ctx.SymbolResolver.GetSymbol(key),
                out _)
            || node.ArgumentList.Arguments.Count < 2
            || node.ArgumentList.Arguments.Any(argument => argument is not SqlArgument))
        {
            return false;
        }

        var arguments = node.ArgumentList.Arguments
            .Cast<SqlArgument>()
            .Select(argument => argument.Expr)
            .ToList();
        // TryClassifyIndex may assign a conversion before it returns false, so the value is reset
        // here. Without the reset a caller could see a real conversion paired with a false result.
        if (!TryClassifyIndex(arguments[0], ctx, MaximumProofDepth - 1, out indexConversion))
        {
            indexConversion = TSqlChooseIndexConversion.Unsupported;
            return false;
        }

        // The arms are every argument after the index. TryClassifyArms sets armFamily to
        // Unsupported when it fails, but indexConversion still has to be cleared here.
        if (!TryClassifyArms(
                arguments.Skip(1),
                ctx,
                MaximumProofDepth - 1,
                out armFamily))
        {
            indexConversion = TSqlChooseIndexConversion.Unsupported;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Every arm (each argument after the first) must be a NULL literal or must pass the index
    /// rules with no conversion. That means an integer-typed value, or a value proven to lie within
    /// int range. Because the index rules are reused, a bigint arm passes only when its static
    /// value fits in int. A call with only an index argument returns true, because the loop never
    /// runs.
    /// </summary>
    internal static bool AreAllArmsBoundedIntegers(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        foreach (var argument in node.ArgumentList.Arguments.Skip(1))
        {
            if (argument is not SqlArgument { Expr: var sqlArgumentExpr })
            {
                return false;
            }

            var expression = sqlArgumentExpr;
            if (!IsNullLiteral(expression)
                && (!TryClassifyIndex(expression, ctx, MaximumProofDepth - 1, out var conversion)
                    || conversion != TSqlChooseIndexConversion.None))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Proves a bare column reference by chaining these conditions: a CHOOSE ancestor, an enclosing
    /// WITH clause whose main statement contains the reference, a FROM clause naming one unaliased
    /// CTE, exactly one matching non-recursive CTE with a column list, and a defining query column
    /// proven to lie within int range.
    /// </summary>
    internal static bool IsProvenSetCteIntegerColumn(
        TSqlSingleNameExpr expression,
        TSqlPreProcessContext ctx)
    {
        var columnName = expression.Name.Text;
        if (columnName is null
            || !IsUndelimitedAsciiIdentifier(columnName))
        {
            return false;
        }

        // parents is the ancestor chain from ctx. This first scan only establishes that some
        // ancestor is a CHOOSE call.
        var parents = ctx.GetParents();
        var hasChooseAncestor = false;
        foreach (var parent in parents)
        {
            if (parent is SqlFunctionExpr function && IsChooseSelector(function))
            {
                hasChooseAncestor = true;
                break;
            }
        }

        if (!hasChooseAncestor
            || parents.FirstOfType<SqlWithCte>(ctx) is not { } cte
            || parents.FirstOfType<SqlSelect>(ctx) is not { } selectQuery
            || cte.Statement is not { } statement)
        {
            return false;
        }

        // The WITH clause's own statement must be an ancestor. This places the reference in the
        // main statement rather than inside one of the CTE bodies.
        var ownsInnermostSelect = false;
        foreach (var parent in parents)
        {
            if (ReferenceEquals(parent, statement))
            {
                ownsInnermostSelect = true;
                break;
            }
        }

        // The FROM clause must expose a SingleTableSource that is a table-or-query factor with no
        // alias and an undelimited ASCII name, so that the name can be matched to a CTE by its
        // text alone.
        if (!ownsInnermostSelect
            || selectQuery.SelectBody.FromClause?.SingleTableSource
                is not SqlTableOrQueryFactor { TableOrQuery: { } tableReference } cteReference
            || cteReference.GetTableAlias() is not null
            || !TryGetUndelimitedAsciiIdentifier(tableReference, out var tableName))
        {
            return false;
        }

        // Matching is case-insensitive but requires undelimited names: FROM nums matches a CTE
        // called nums or NUMS, but not [nums]. There must be exactly one match, and it must have
        // an explicit column list, because the column is located by its position in that list.
        var ctes = cte.CTEs.OfType<SqlCommonTableExpression>()
            .Where(candidate => !candidate.Recursive.HasValue
                && TryGetUndelimitedAsciiIdentifier(candidate.QueryName, out var queryName)
                && queryName.Equals(tableName, StringComparison.OrdinalIgnoreCase))
            .ToList();
        if (ctes.Count != 1 || !ctes[0].WithColumnNameList.HasValue)
        {
            return false;
        }

        // Finds the column's position in the CTE's column list; a name listed twice is ambiguous,
        // so false. Example: WITH nums(a, b) with column b gives index 1, so the second select
        // column of the CTE query is checked.
        var resultIndex = -1;
        var resultName = ctes[0].WithColumnNameList.Value.ColumnNames;
        for (var index = 0; index < resultName.Count; index++)
        {
            if (TryGetUndelimitedAsciiIdentifier(resultName[index], out var declaredName)
                && declaredName.Equals(columnName, StringComparison.OrdinalIgnoreCase))
            {
                if (resultIndex >= 0)
                {
                    return false;
                }

                resultIndex = index;
            }
        }

        return resultIndex >= 0
            && IsQueryColumnProvenBoundedInteger(
                ctes[0].Query,
                resultIndex,
                ctx,
                MaximumProofDepth - 1);
    }

    /// <summary>
    /// Decides whether an expression can serve as a CHOOSE index and which conversion it needs.
    /// None means the value is used as is, CastToInt is for boolean and float/real, and Truncate is
    /// for approximate and scaled exact numerics. conversion may already be set when this returns
    /// false, so callers must discard it.
    /// </summary>
    private static bool TryClassifyIndex(
        SqlExpr expression,
        TSqlPreProcessContext ctx,
        int remainingDepth,
        out TSqlChooseIndexConversion conversion)
    {
        conversion = TSqlChooseIndexConversion.None;
        if (remainingDepth <= 0)
        {
            return false;
        }

        // A NULL index is accepted with no conversion.
        if (IsNullLiteral(expression))
        {
            return true;
        }

        // A nested CHOOSE is judged by the classification recorded for it under ctx.ItemInstance.
        // It is accepted only when its selected family is Null, or Numeric with a static string
        // arm. Once a decoration is found, that answer is final. Without a decoration, the call
        // falls through to the type checks.
        if (expression is SqlFunctionExpr function
            && IsChooseSelector(function)
            && TSqlDecorations.TryGetChooseFunctionClassification(
                function,
                ctx.ItemInstance,
                out _,
                out var selectedFamily,
                out var hasStaticStringArm,
                out _))
        {
            return selectedFamily == TSqlChooseArmFamily.Null
                || selectedFamily == TSqlChooseArmFamily.Numeric && hasStaticStringArm;
        }

        // A COUNT result is accepted with no conversion.
        if (IsCountFunction(expression, ctx))
        {
            return true;
        }

        // When no type can be resolved, the value-based proof decides, using one less level of
        // depth.
        var type = ResolveType(expression, ctx);
        if (type is null)
        {
            return IsProvenBoundedIntegerExpression(expression, ctx, remainingDepth - 1);
        }

        if (Mappings.BooleanTypes.Contains(type.Value))
        {
            conversion = TSqlChooseIndexConversion.CastToInt;
            return true;
        }

        // float and real get CastToInt, but only when their value folds statically within int
        // range. For example, the literal 1e3 folds to 1000.
        if (type.Value is SqlType.Float || type.Value is SqlType.Real)
        {
            conversion = TSqlChooseIndexConversion.CastToInt;
            return TryGetStaticNumericValue(expression, ctx, out var floatValue)
                && IsWithinIntRange(floatValue);
        }

        // Integer types other than bigint and numeric are accepted outright. Those two need a
        // static value within int range.
        if (Mappings.IntegerTypes.Contains(type.Value))
        {
            return type.Value is not SqlType.Bigint and not SqlType.Numeric
                || (TryGetStaticNumericValue(expression, ctx, out var integerValue)
                    && IsWithinIntRange(integerValue));
        }

        if (Mappings.AproxNumericTypes.Contains(type.Value))
        {
            conversion = TSqlChooseIndexConversion.Truncate;
            return TryGetStaticNumericValue(expression, ctx, out var approximateValue)
                && IsWithinIntRange(approximateValue);
        }

        // Scaled exact types such as decimal and money get Truncate. A type with at most nine
        // integer digits passes outright; otherwise a static in-range value or the bounded-integer
        // proof is required.
        if (Mappings.NumericTypes.Contains(type.Value))
        {
            if (RequiresTruncation(type))
            {
                conversion = TSqlChooseIndexConversion.Truncate;
            }

            if (!IsTypeBoundedToInt(type)
                && (!TryGetStaticNumericValue(expression, ctx, out var numericValue)
                    || !IsWithinIntRange(numericValue))
                && !IsProvenBoundedIntegerExpression(expression, ctx, remainingDepth - 1))
            {
                return false;
            }

            return true;
        }

        // A non-binary string is usable as an index only when it holds a static number within int
        // range, such as '3' or '1,000', and no conversion is recorded for it.
        return Mappings.StringTypes.Contains(type.Value)
            && !Mappings.BinaryTypes.Contains(type.Value)
            && TryGetStaticNumericValue(expression, ctx, out var stringValue)
            && IsWithinIntRange(stringValue);
    }

    /// <summary>
    /// Folds the arm families into one. NULL arms are skipped, so CHOOSE(i, NULL, NULL) yields Null
    /// and true. Numeric and String merge into Numeric only while every String arm seen so far is a
    /// static numeric string: CHOOSE(i, 1, '2') gives Numeric, but CHOOSE(i, 1, 'a') gives
    /// Unsupported. Any other mismatch, such as Numeric with Temporal, gives Unsupported.
    /// </summary>
    private static bool TryClassifyArms(
        IEnumerable<SqlExpr> arms,
        TSqlPreProcessContext ctx,
        int remainingDepth,
        out TSqlChooseArmFamily resultFamily)
    {
        resultFamily = TSqlChooseArmFamily.Null;
        var canUseNumericStrings = true;
        foreach (var armExpression in arms)
        {
            if (!TryClassifyArm(
                    armExpression,
                    ctx,
                    remainingDepth - 1,
                    out var armFamily,
                    out var isNumericString))
            {
                resultFamily = TSqlChooseArmFamily.Unsupported;
                return false;
            }

            if (armFamily == TSqlChooseArmFamily.Null)
            {
                continue;
            }

            if (armFamily == TSqlChooseArmFamily.String)
            {
                // The flag is updated before the mixing check so that the arm being merged counts.
                // After a non-numeric string arm, any later Numeric/String mix fails.
                canUseNumericStrings &= isNumericString;
            }

            if (resultFamily == TSqlChooseArmFamily.Null)
            {
                resultFamily = armFamily;
                continue;
            }

            var mixesScalarFamilies = armFamily != resultFamily
                && (resultFamily == TSqlChooseArmFamily.Numeric
                    || resultFamily == TSqlChooseArmFamily.String)
                && (armFamily == TSqlChooseArmFamily.Numeric
                    || armFamily == TSqlChooseArmFamily.String)
                && canUseNumericStrings;
            if (mixesScalarFamilies)
            {
                resultFamily = TSqlChooseArmFamily.Numeric;
            }
            else
            {
                resultFamily = armFamily != resultFamily
                    ? TSqlChooseArmFamily.Unsupported
                    : armFamily;
            }

            if (resultFamily == TSqlChooseArmFamily.Unsupported)
            {
                return false;
            }
        }

        return resultFamily != TSqlChooseArmFamily.Unsupported;
    }

    /// <summary>
    /// Maps a single arm to a family. COLLATE is unwrapped, and a nested CHOOSE uses its recorded
    /// family. Otherwise the resolved type decides: numeric or boolean types give Numeric,
    /// non-binary strings give String, and datetime types give Temporal. An unresolved type, or any
    /// other type, fails.
    /// </summary>
    private static bool TryClassifyArm(
        SqlExpr expression,
        TSqlPreProcessContext ctx,
        int remainingDepth,
        out TSqlChooseArmFamily family,
        out bool isNumericString)
    {
        family = TSqlChooseArmFamily.Unsupported;
        isNumericString = false;
        if (remainingDepth <= 0)
        {
            return false;
        }

        if (IsNullLiteral(expression))
        {
            family = TSqlChooseArmFamily.Null;
            return true;
        }

        if (expression is SqlExprCollate collate)
        {
            return TryClassifyArm(collate.Value, ctx, remainingDepth - 1, out family, out isNumericString);
        }

        if (expression is SqlFunctionExpr function && IsChooseSelector(function))
        {
            if (!TSqlDecorations.TryGetChooseFunctionClassification(
                    function,
                    ctx.ItemInstance,
                    out _,
                    out family,
                    out _,
                    out _))
            {
                return false;
            }

            isNumericString = family == TSqlChooseArmFamily.String
                && IsStaticallyNumericString(expression, ctx);
            return true;
        }

        var type = ResolveType(expression, ctx);
        if (type is null)
        {
            return false;
        }

        if (Mappings.NumericTypes.Contains(type.Value)
            || Mappings.BooleanTypes.Contains(type.Value))
        {
            family = TSqlChooseArmFamily.Numeric;
            return true;
        }

        if (Mappings.StringTypes.Contains(type.Value)
            && !Mappings.BinaryTypes.Contains(type.Value))
        {
            family = TSqlChooseArmFamily.String;
            isNumericString = IsStaticallyNumericString(expression, ctx);
            return true;
        }

        if (Mappings.DatetimeTypes.Contains(type.Value))
        {
            family = TSqlChooseArmFamily.Temporal;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Proves that a value lies within int range by one of four routes. These are static folding,
    /// the single column of a scalar subquery, a CASE whose every result is NULL or proven, or a
    /// name whose symbol leads to a defining expression.
    /// </summary>
    private static bool IsProvenBoundedIntegerExpression(
        SqlExpr expression,
        TSqlPreProcessContext ctx,
        int remainingDepth)
    {
        if (remainingDepth <= 0)
        {
            return false;
        }

        if (TryGetStaticNumericValue(expression, ctx, out var staticValue))
        {
            return IsWithinIntRange(staticValue);
        }

        if (expression is SqlSubQuery { QueryExpression: SqlSelect selectQuery }
            && selectQuery.IsSingleColumnQuery())
        {
            return IsProvenBoundedIntegerExpression(
                selectQuery.SelectBody.Columns.First,
                ctx,
                remainingDepth - 1);
        }

        // CASE needs at least one option. Every WHEN result and the ELSE result must be NULL or
        // proven, and an option of any other kind makes All fail.
        if (expression is SqlCaseExpr caseExpression && caseExpression.CaseOption.Any())
        {
            return caseExpression.CaseOption.All(option
                => (option is SqlCaseWhen when
                        && (IsNullLiteral(when.Expr)
                            || IsProvenBoundedIntegerExpression(
                                when.Expr,
                                ctx,
                                remainingDepth - 1)))
                    || (option is SqlCaseElse elseOption
                        && (IsNullLiteral(elseOption.Expr)
                            || IsProvenBoundedIntegerExpression(
                                elseOption.Expr,
                                ctx,
                                remainingDepth - 1))));
        }

        // A name is resolved through the symbol table. A column defined by an expression, or a
        // name referring to such a column, is judged by that defining expression. Otherwise the
        // answer rests on a decoration that marks the expression as a proven CTE integer column.
        if (expression is ISqlName sqlName)
        {
            var key = ctx.TypeSolver.KeyFactory.CreateKey(
                sqlName.GetName());
            var symbol = ctx.SymbolResolver.GetSymbol(key);
            if (symbol is ILazyColumnExpressionSymbol { NodeReference: SqlExpr columnExpression })
            {
                return IsProvenBoundedIntegerExpression(
                    columnExpression,
                    ctx,
                    remainingDepth - 1);
            }

            if (symbol is ILazyColumnNameSymbol columnNameSymbol
                && columnNameSymbol.GetReferencedColumn() is ILazyColumnExpressionSymbol
                    referencedColumn
                && referencedColumn.NodeReference is SqlExpr referencedExpression)
            {
                return IsProvenBoundedIntegerExpression(
                    referencedExpression,
                    ctx,
                    remainingDepth - 1);
            }

            return TSqlDecorations.IsProvenChooseCteIntegerColumn(
                expression,
                ctx.ItemInstance);
        }

        return false;
    }

    /// <summary>
    /// Checks the column at columnIndex across several query shapes. A SELECT must have that
    /// column. A set operation needs its left query and every part to pass. Nested and
    /// parenthesized queries are unwrapped. Example: in SELECT 1 UNION ALL SELECT 2, column 0 is
    /// proven because 1 and 2 both fold to in-range values.
    /// </summary>
    private static bool IsQueryColumnProvenBoundedInteger(
        ICompound query,
        int columnIndex,
        TSqlPreProcessContext ctx,
        int remainingDepth)
    {
        if (remainingDepth <= 0)
        {
            return false;
        }

        switch (query)
        {
            case SqlSelect selectQuery:
                return selectQuery.SelectBody.Columns.Count > columnIndex
                    && IsProvenBoundedIntegerExpression(
                        selectQuery.SelectBody.Columns[columnIndex],
                        ctx,
                        remainingDepth - 1);
            case SqlSetOperation { Left: { } left } setOperation:
                return IsQueryColumnProvenBoundedInteger(left, columnIndex, ctx, remainingDepth - 1)
                    && setOperation.Parts.All(part
                        => part is SqlSetOperationPart setOperationPart
                            && IsQueryColumnProvenBoundedInteger(
                                setOperationPart.Query,
                                columnIndex,
                                ctx,
                                remainingDepth - 1));
            case SqlSetOperationPart operationPart:
                return IsQueryColumnProvenBoundedInteger(
                    operationPart.Query,
                    columnIndex,
                    ctx,
                    remainingDepth - 1);
            case SqlNestedQuery { Select: { } nestedQuery }:
                return IsQueryColumnProvenBoundedInteger(
                    nestedQuery,
                    columnIndex,
                    ctx,
                    remainingDepth - 1);
            case TSqlParenthesizedSelect { SetQuery: { } parenthesizedQuery }:
                return IsQueryColumnProvenBoundedInteger(
                    parenthesizedQuery,
                    columnIndex,
                    ctx,
                    remainingDepth - 1);
            default:
                return false;
        }
    }

    /// <summary>
    /// Matches COUNT either in its ANSI set-function form or as a plain call to a function named
    /// COUNT that is not user-defined.
    /// </summary>
    private static bool IsCountFunction(SqlExpr expression, TSqlPreProcessContext ctx)
        => expression switch
        {
            SqlGeneralSetFunctionAnsi { ComputationalOperation.Kind: Miberia.AnsiSql.AST.Keyword.Count } => true,
            SqlFunctionExpr function
                when TSqlFunctionIdentity.HasDirectAsciiName(function, "COUNT")
                    && !ctx.TypeSolver.IsUserDefinedFunction(
                        function,
                        key => ctx.SymbolResolver.GetSymbol(key),
                        out _) => true,
            _ => false
        };

    /// <summary>
    /// Resolves a type, looking up symbols through ctx. A null result means the type is unknown:
    /// index classification then falls back to the value proof, while arm classification fails.
    /// </summary>
    private static SqlSymbolType? ResolveType(SqlExpr expression, TSqlPreProcessContext ctx)
        => ctx.TypeSolver.GetType(
            expression,
            key => ctx.SymbolResolver.GetSymbol(key),
            null,
            true);

    private static bool IsChooseSelector(SqlFunctionExpr node)
        => TSqlFunctionIdentity.HasDirectAsciiName(node, "CHOOSE");

    /// <summary>
    /// Recognizes NULL inside any number of single-expression parentheses, for example ((NULL)).
    /// </summary>
    private static bool IsNullLiteral(SqlExpr expression)
        => expression switch
        {
            SqlLiteralExpr { Literal.Kind: LiteralKind.Null } => true,
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized
                => IsNullLiteral(parenthesized.Expr.First),
            _ => false
        };

    /// <summary>
    /// Truncate applies to decimal, numeric, money and smallmoney, and to intervals with a positive
    /// scale.
    /// </summary>
    private static bool RequiresTruncation(SqlSymbolType type)
        => type.Value is SqlType.Decimal or SqlType.Numeric or SqlType.Money or SqlType.SmallMoney
            || (type.Value is SqlType.Interval
                && type.Size is { HasScale: true, Scale: > 0 });

    /// <summary>
    /// The integer part has precision minus scale digits. Nine digits allow at most 999,999,999,
    /// which fits in int. decimal(12,4) gives 8, so true; decimal(10,0) gives 10, so false. A
    /// missing precision gives false, and a missing scale counts as 0.
    /// </summary>
    private static bool IsTypeBoundedToInt(SqlSymbolType type)
    {
        var size = type.Size;
        if (size is not { HasPrecision: true })
        {
            return false;
        }

        long scale = 0;
        if (size.HasScale)
        {
            scale = size.Scale;
        }

        return scale >= 0 && size.Precision - scale <= 9;
    }

    private static bool IsWithinIntRange(decimal value)
        => value >= MinimumIntValue && value <= MaximumIntValue;

    /// <summary>
    /// True only for a string literal (possibly parenthesized or collated) that parses as a number.
    /// Requiring ResolveStaticString rejects expressions that fold to a number but are not strings,
    /// such as 1+1.
    /// </summary>
    private static bool IsStaticallyNumericString(
        SqlExpr expression,
        TSqlPreProcessContext ctx)
        => TryGetStaticNumericValue(expression, ctx, out _)
            && ResolveStaticString(expression) is not null;

    /// <summary>
    /// Returns the text of a string or national-string literal, looking through single parentheses
    /// and COLLATE, and returns null for anything else.
    /// </summary>
    private static string? ResolveStaticString(SqlExpr expression)
        => expression switch
        {
            SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NlString } literal
                => literal.GetLiteral(),
            SqlNLiteralExpr nLiteral => nLiteral.GetLiteral(),
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized
                => ResolveStaticString(parenthesized.Expr.First),
            SqlExprCollate collate => ResolveStaticString(collate.Value),
            _ => null
        };

    /// <summary>
    /// Folds constants in decimal arithmetic. String literal text is parsed with
    /// NumberStyles.Number, so '1,000' gives 1000 while an exponent is rejected. Other literals are
    /// parsed with NumberStyles.Float, so 1e3 gives 1000.
    /// </summary>
    private static bool TryGetStaticNumericValue(
        SqlExpr expression,
        TSqlPreProcessContext ctx,
        out decimal value)
    {
        var literalText = ResolveStaticString(expression);
        if (literalText is not null)
        {
            return decimal.TryParse(
                literalText,
                NumberStyles.Number,
                CultureInfo.InvariantCulture,
                out value);
        }

        switch (expression)
        {
            case SqlLiteralExpr literal:
                return decimal.TryParse(
                    literal.GetLiteral(),
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out value);
            case SqlNegate { Expr: var operand }
                when TryGetStaticNumericValue(operand, ctx, out var operandValue):
                value = -operandValue;
                return true;
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return TryGetStaticNumericValue(parenthesized.Expr.First, ctx, out value);
            // A cast folds to its operand's value; the target type is not applied.
            case SqlCastSpecification castSpecification:
                return TryGetStaticNumericValue(castSpecification.CastOperand.Operand.Value1, ctx, out value);
            case SqlExplicitCast { Expr: var operand }:
                return TryGetStaticNumericValue(operand, ctx, out value);
            case SqlPlus { Left: var left, Right: var right }
                when TryGetStaticNumericValue(left, ctx, out var leftValue)
                    && TryGetStaticNumericValue(right, ctx, out var rightValue):
                value = leftValue + rightValue;
                return true;
            case SqlMinus { Left: var left, Right: var right }
                when TryGetStaticNumericValue(left, ctx, out var leftValue)
                    && TryGetStaticNumericValue(right, ctx, out var rightValue):
                value = leftValue - rightValue;
                return true;
            case SqlMult { Left: var left, Right: var right }
                when TryGetStaticNumericValue(left, ctx, out var leftValue)
                    && TryGetStaticNumericValue(right, ctx, out var rightValue):
                value = leftValue * rightValue;
                return true;
            // Division by a static zero is not folded, so the expression counts as non-static.
            case SqlDiv { Left: var left, Right: var right }
                when TryGetStaticNumericValue(left, ctx, out var leftValue)
                    && TryGetStaticNumericValue(right, ctx, out var rightValue)
                    && rightValue != 0:
                value = leftValue / rightValue;
                return true;
            // Only a built-in ABS with exactly one argument is folded.
            case SqlFunctionExpr function
                when TSqlFunctionIdentity.HasDirectAsciiName(function, "ABS")
                    && !ctx.TypeSolver.IsUserDefinedFunction(
                        function,
                        key => ctx.SymbolResolver.GetSymbol(key),
                        out _)
                    && function.ArgumentList.Arguments.Count == 1
                    && function.ArgumentList.Arguments.First
                        is SqlArgument { Expr: var absOperand }
                    && TryGetStaticNumericValue(absOperand, ctx, out var absValue):
                value = Math.Abs(absValue);
                return true;
            default:
                value = 0;
                return false;
        }
    }

    /// <summary>
    /// Accepts only a simple name whose text passes IsUndelimitedAsciiIdentifier. Otherwise it
    /// returns false and sets identifier to an empty string.
    /// </summary>
    private static bool TryGetUndelimitedAsciiIdentifier(SqlName name, out string identifier)
    {
        if (name is SqlSimpleName { Name: { } simpleName }
            && IsUndelimitedAsciiIdentifier(simpleName.Text))
        {
            identifier = simpleName.Text;
            return true;
        }

        identifier = string.Empty;
        return false;
    }

    /// <summary>
    /// The name must be non-empty and unchanged by delimiter stripping. It must start with an ASCII
    /// letter or underscore, followed only by ASCII letters, digits or underscores. col_1 is
    /// accepted; [col], 1col and #tmp are rejected.
    /// </summary>
    private static bool IsUndelimitedAsciiIdentifier(string identifier)
        => !string.IsNullOrEmpty(identifier)
            && identifier.Equals(
                CommonUtils.StripIdentifierDelimiters(identifier),
                StringComparison.Ordinal)
            && (identifier[0] is >= 'A' and <= 'Z' or >= 'a' and <= 'z' or '_')
            && identifier.Skip(1).All(character =>
                (character is >= 'A' and <= 'Z')
                || (character is >= 'a' and <= 'z')
                || (character is >= '0' and <= '9')
                || character == '_');
}
