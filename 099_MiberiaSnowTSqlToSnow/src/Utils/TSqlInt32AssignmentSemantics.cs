/*
 * Adds overflow guards to T-SQL INT variables that are updated as @v = @v + n with a positive
 * literal n. MarkSourceRangeGuards runs in preprocessing over a function. It first collects
 * literal store bounds for every variable, then decorates each qualifying self-increment whose
 * variable is not proven to stay within INT32. TryBuild runs later, during conversion, and reads
 * that decoration back to wrap the converted value in a CASE. The two steps share state only
 * through TSqlDecorations keyed by the item instance, so marking must happen before building.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Guards T-SQL INT variables that are incremented by a positive literal with an explicit
/// overflow check in the converted code, unless all their stores are proven to stay within INT32.
/// </summary>
public static class TSqlInt32AssignmentSemantics
{
    /// <summary>
    /// Per-variable accumulator. It holds the largest literal seed, the sum of all literal
    /// self-increments, and whether any other kind of store was seen.
    /// </summary>
    private sealed class LiteralStoreBounds
    {
        public long MaxSeed { get; set; }
        public long TotalIncrement { get; set; }
        public bool HasForeignStore { get; set; }

        /// <summary>
        /// Both operands are long, so the sum cannot wrap. For example, seed 2147483000 plus
        /// increments totalling 1000 gives 2147484000, which exceeds 2147483647, so the variable is
        /// not bounded.
        /// </summary>
        public bool StaysInSourceRange()
            => MaxSeed + TotalIncrement <= Int32UpperBound;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const int Int32UpperBound = int.MaxValue;

    /// <summary>
    /// Used as the THEN branch of the guard CASE built by TryBuild.
    /// </summary>
    public static SqlExpr BuildOverflowExpression()
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_NUMBER"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(Sql.LiteralExpr("SSC_INT32_OVERFLOW"))
            ))
        );
    }

    /// <summary>
    /// Returns true when at least one SET statement was decorated.
    /// </summary>
    public static bool MarkSourceRangeGuards(SqlCreateFunction node, TSqlPreProcessContext context)
    {
        var boundedBatchVariables = GetLiteralBoundedVariableNames(node);
        var marked = false;

        foreach (var set in node
                     .DescendentCompounds(false)
                     .OfType<TSqlSetLocalVariableStatement>())
        {
            // The bounded set compares names ignoring case, so @Count and @count refer to the same
            // variable.
            if (TryGetPositiveIncrement(set, context, out var increment)
                && !boundedBatchVariables.Contains(set.VariableName.GetName(NameFormat.Default)))
            {
                TSqlDecorations.MarkInt32OverflowGuardIncrement(set, increment, context.ItemInstance);
                marked = true;
            }
        }

        return marked;
    }

    public static bool TryBuild(
        TSqlSetLocalVariableStatement source,
        SqlExpr target,
        SqlExpr convertedExpression,
        TSqlToSnowContext context,
        out SqlExpr result)
    {
        result = convertedExpression;
        // Only functions converted with a ToSsFunction pattern are guarded. Otherwise result stays
        // the converted expression and the method returns false.
        var pattern = context.FunctionPattern?.Pattern;
        if (pattern != FunctionTargetTransformation.ToSsFunction
            && pattern != FunctionTargetTransformation.ToSsFunctionWithoutSchema)
        {
            return false;
        }

        var increment = TSqlDecorations.GetInt32OverflowGuardIncrement(source, context.ItemInstance);
        // A non-positive increment means no guard applies for this statement.
        if (increment <= 0)
            return false;

        // The threshold is the upper bound minus the increment, which cannot underflow because the
        // increment is positive. With increment 5, any target above 2147483642 takes the overflow
        // branch, since target + 5 would pass int.MaxValue.
        var condition = Sql.Gt(
            target,
            Sql.SignedNumericLiteral(Int32UpperBound - increment)
        );
        var thenValue = BuildOverflowExpression();

        // Builds CASE WHEN target > threshold THEN overflow expression ELSE converted expression
        // END.
        result = Sql.CaseExpr(
            null,
            Sequence.Create(Sql.CaseWhen(condition, thenValue),
                (SqlCaseOption)Sql.CaseElse(convertedExpression)));
        return true;
    }

    /// <summary>
    /// A variable is bounded when it only receives unsigned literal seeds and unsigned literal
    /// increments of itself, and its largest seed plus the sum of its increments fits in INT32.
    /// Parameters and any other store make the variable unbounded.
    /// </summary>
    private static ISet<string> GetLiteralBoundedVariableNames(SqlCreateFunction node)
    {
        // Every variable seen gets an entry, even one that is never assigned a value, so it can
        // still qualify with MaxSeed 0 and TotalIncrement 0.
        var bounds = new Dictionary<string, LiteralStoreBounds>(StringComparer.OrdinalIgnoreCase);

        // Parameters take caller-supplied values of unknown size, so they are always treated as
        // unbounded.
        foreach (var parameter in node.StatementParameters ?? System.Array.Empty<ITypedParameter>())
        {
            var name = parameter.GetParameterName();
            if (!string.IsNullOrEmpty(name))
                GetBounds(bounds, name).HasForeignStore = true;
        }

        foreach (var statement in node.DescendentCompounds(false))
        {
            switch (statement)
            {
                case ISqlVariableAssignment ddlAssignment:
                    CollectStore(ddlAssignment, bounds);
                    break;
                case TSqlLocalVariableAssignExpression assignExpression:
                    CollectStore(assignExpression, bounds);
                    break;
            }
        }

        // Only entries with no foreign store whose seed plus increments fit in INT32 are returned.
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var entry in bounds)
        {
            if (!entry.Value.HasForeignStore && entry.Value.StaysInSourceRange())
                result.Add(entry.Key);
        }
        return result;
    }

    private static void CollectStore(
        ISqlVariableAssignment statement,
        IDictionary<string, LiteralStoreBounds> bounds)
    {
        // Names and values are paired only in the single-name case. Several names, or more than
        // one value, mark every listed name as foreign.
        var names = statement.GetAssignedVariableNames().ToList();
        var values = statement.GetAssignedValues().ToList();

        for (var index = 0; index < names.Count; index++)
        {
            var variableName = names[index].GetName(NameFormat.Default);
            var variableBounds = GetBounds(bounds, variableName);
            if (names.Count != 1 || values.Count > 1)
            {
                variableBounds.HasForeignStore = true;
                continue;
            }

            // With one name and no value, nothing is recorded and the variable keeps its current
            // bounds.
            if (values.Count == 1)
                RecordStore(variableName, values[0], variableBounds);
        }
    }

    private static void CollectStore(
        TSqlLocalVariableAssignExpression assignExpression,
        IDictionary<string, LiteralStoreBounds> bounds)
    {
        // Assignments whose target is not a plain name are ignored entirely.
        if (assignExpression.Variable is not ISqlName variableName)
            return;

        var normalizedVariableName = variableName.GetName(NameFormat.Default);
        var variableBounds = GetBounds(bounds, normalizedVariableName);
        // Compound operators such as += are not analysed and make the variable unbounded.
        if (!IsPlainOperator(assignExpression.Operator))
        {
            variableBounds.HasForeignStore = true;
            return;
        }

        RecordStore(normalizedVariableName, assignExpression.Expression, variableBounds);
    }

    private static void RecordStore(
        string variableName,
        SqlExpr value,
        LiteralStoreBounds bounds)
    {
        // An unsigned literal acts as a seed, and only the largest seed is kept because seeds
        // replace the value rather than add to it.
        if (value is SqlSignedNumericLiteral literal && IsUnsignedInt32Literal(literal, out var seed))
        {
            bounds.MaxSeed = System.Math.Max(bounds.MaxSeed, seed);
            return;
        }

        // Only @v + n with the same name (ignoring case) and an unsigned literal n counts as an
        // increment. Each such store adds n once to the total.
        if (value is SqlPlus plus
            && plus.Left is ISqlName incrementedName
            && plus.Right is SqlSignedNumericLiteral incrementLiteral
            && incrementedName.GetName(NameFormat.Default)
                .Equals(variableName, StringComparison.OrdinalIgnoreCase)
            && IsUnsignedInt32Literal(incrementLiteral, out var increment))
        {
            bounds.TotalIncrement += increment;
            return;
        }

        // Any other expression, such as a call, another variable, or n + @v, makes the variable
        // unbounded.
        bounds.HasForeignStore = true;
    }

    private static LiteralStoreBounds GetBounds(
        IDictionary<string, LiteralStoreBounds> bounds,
        string variableName)
    {
        if (!bounds.TryGetValue(variableName, out var variableBounds))
        {
            variableBounds = new LiteralStoreBounds();
            bounds.Add(variableName, variableBounds);
        }
        return variableBounds;
    }

    /// <summary>
    /// Any explicit sign is rejected, including '+'. NumberStyles.None also rejects whitespace,
    /// decimal points and exponents, and int.TryParse rejects values above int.MaxValue such as
    /// 3000000000.
    /// </summary>
    private static bool IsUnsignedInt32Literal(
        SqlSignedNumericLiteral literal,
        out int value)
    {
        value = 0;
        return !literal.Sign.HasValue
            && int.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
    }

    private static bool TryGetPositiveIncrement(
        TSqlSetLocalVariableStatement source,
        TSqlPreProcessContext context,
        out int increment)
    {
        increment = 0;
        // Requires the exact shape @v = @v + n, with a plain operator, a left-hand name equal to
        // the target, and a positive unsigned INT32 literal.
        if (!IsPlainOperator(source.Operator)
            || !source.Expr.HasValue
            || source.Expr.Value is not SqlPlus plus
            || plus.Left is not ISqlName incrementedName
            || plus.Right is not SqlSignedNumericLiteral incrementLiteral
            || !NamesMatch(source.VariableName, incrementedName)
            || !IsUnsignedInt32Literal(incrementLiteral, out increment)
            || increment <= 0)
        {
            return false;
        }

        var normalizedName = source.VariableName.GetName(NameFormat.Default);
        // The variable is looked up as a local first and then as a parameter. Only a declared INT
        // type qualifies, so types such as BIGINT are never guarded.
        var declaredType =
            context.SymbolResolver.GetSymbol<ILocalVariableSymbol>(normalizedName)?.Type
            ?? context.SymbolResolver.GetSymbol<IParameterSymbol>(normalizedName)?.Type;
        return declaredType?.Value == SqlType.Int;
    }

    /// <summary>
    /// A missing operator counts as not plain.
    /// </summary>
    private static bool IsPlainOperator(
        Zenletia.Common.AST.Option<TSqlCompoundAssignmentOperator> assignmentOperator)
        => assignmentOperator.HasValue && IsPlainOperator(assignmentOperator.Value);

    private static bool IsPlainOperator(TSqlCompoundAssignmentOperator assignmentOperator)
        => assignmentOperator.Kind == Operator.Assignment;

    private static bool NamesMatch(ISqlName left, ISqlName right)
        => left.GetName(NameFormat.Default)
            .Equals(right.GetName(NameFormat.Default), StringComparison.OrdinalIgnoreCase);
}
