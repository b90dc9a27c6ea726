/*
 * Decides whether an operand of a binary bitwise operator counts as bit-valued by recursing
 * through single-expression parentheses and AND, OR and XOR nodes and handing every other node to
 * a caller-supplied leaf resolver. Results are memoized as decorations on the instance, keyed per
 * node, so TryGetFact and Classify share one cache. ResolveLeaf and ResolveBinaryLeaf are the
 * stock resolvers, the second testing for binary or varbinary types. When a binary resolver is
 * passed, a pair may mix one bit side with one binary side.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Functions;
using System;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>Classifies the operand side of a binary bitwise operator as bit or varbit.</summary>
public static class TSqlBitwiseOperandClassifier
{
    /// <summary>True for operands whose classification should continue through recursive composite handling.</summary>
    public static bool IsComposite(SqlExpr source)
    {
        return source is SqlLogicalAnd
            || source is SqlLogicalOr
            || source is Transact.Sql.Ast.TSqlBitwiseExclusiveOr
            || (source is SqlParenthesizedExpr parenthesized && parenthesized.Expr is { Count: 1 });
    }

    /// <summary>Classifies an operand recursively, using <paramref name="resolveLeaf"/> for leaf operands.</summary>
    public static bool Classify(
        SqlExpr source,
        IDecorable instance,
        Func<SqlExpr, bool> resolveLeaf,
        Func<SqlExpr, bool> resolveBinary = null)
    {
        // A stored result for this node ends the walk, so each node is classified at most once per
        // instance.
        if (TryGetFact(source, instance, out var cached))
        {
            return cached;
        }

        var result = source switch
        {
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized => Classify(parenthesized.Expr[0], instance, resolveLeaf, resolveBinary),
            SqlLogicalAnd binary => ClassifyPair(binary.Left, binary.Right, instance, resolveLeaf, resolveBinary),
            SqlLogicalOr binary => ClassifyPair(binary.Left, binary.Right, instance, resolveLeaf, resolveBinary),
            Transact.Sql.Ast.TSqlBitwiseExclusiveOr binary => ClassifyPair(binary.Left, binary.Right, instance, resolveLeaf, resolveBinary),
            _ => resolveLeaf(source),
        };

        // The stored key must match the one TryGetFact reads, or the cache never hits.
        DecorationUtils.SetDecoration(source, instance, 639973556600000001L, result);
        return result;
    }

    private static bool ClassifyPair(
        SqlExpr left,
        SqlExpr right,
        IDecorable instance,
        Func<SqlExpr, bool> resolveLeaf,
        Func<SqlExpr, bool> resolveBinary)
    {
        var leftResult = Classify(left, instance, resolveLeaf, resolveBinary);
        // Without a binary resolver, both sides must be bit, and && skips classifying the right
        // side when the left is false.
        if (resolveBinary is null)
        {
            return leftResult && Classify(right, instance, resolveLeaf);
        }

        var rightResult = Classify(right, instance, resolveLeaf, resolveBinary);
        // For example, a bit left side with a non-bit right side still yields true when
        // resolveBinary(right) is true. A non-bit left side needs a bit right side and a binary
        // left side.
        return leftResult ? rightResult || resolveBinary(right) : rightResult && resolveBinary(left);
    }

    /// <summary>Leaf resolver for bitwise STUFF descendants.</summary>
    public static bool ResolveBinaryLeaf(SqlExpr source, ISymbolResolverContext context)
    {
        // Nested single-expression parentheses are peeled before the type is resolved.
        while (source is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            source = parenthesized.Expr[0];
        }

        // Composite operators and subqueries never count as binary leaves.
        if (source is SqlLogicalAnd or SqlLogicalOr or Transact.Sql.Ast.TSqlBitwiseExclusiveOr or SqlSubQuery)
        {
            return false;
        }

        var type = TSqlBitCharacterRendering.ResolveType(source, context);
        return type is not null && TSqlBinaryTypeUtils.IsBinaryOrVarbinary(type.Value);
    }

    /// <summary>Checks a memoized classification.</summary>
    public static bool TryGetFact(SqlExpr source, IDecorable instance, out bool result)
    {
        return instance.GetDecoration<bool>(639973556600000001L).TryGetValue(source, out result);
    }

    /// <summary>Leaf resolver for bit-valued semantics.</summary>
    public static bool ResolveLeaf(SqlExpr source, ISymbolResolverContext context)
    {
        // A function call counts only when it is CONVERT resolving to a bit type; any other
        // function yields false.
        return source is SqlFunctionExpr convert
            ? TSqlFunctionIdentity.HasDirectAsciiName(convert, "CONVERT") && TSqlBitCharacterRendering.IsBit(TSqlBitCharacterRendering.ResolveType(convert, context))
            : TSqlBitCharacterRendering.IsBitValued(source, context);
    }
}
