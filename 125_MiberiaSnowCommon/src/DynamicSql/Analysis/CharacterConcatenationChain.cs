using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

/// <summary>
/// Collects every unary plus in a character-context concatenation chain rooted at a full
/// expression's root. Travel recurses only through SqlPlus, SqlPositive, and parenthesized
/// expression wrappers. When every operand reached is a string literal or a character variable,
/// the collected unary pluses are returned; any other operand yields an empty set.
/// </summary>
public static class CharacterConcatenationChain
{
    public static IReadOnlySet<SqlPositive> CollectUnaryPlusNodes(SqlExpr root, Func<string, bool> isCharacterVariable)
    {
        // Reference equality keeps distinct SqlPositive nodes apart even if the AST types define
        // value equality.
        var nodes = new HashSet<SqlPositive>(ReferenceEqualityComparer.Instance);
        var stack = new Stack<SqlExpr>();
        stack.Push(root);

        while (stack.TryPop(out var current))
        {
            switch (current)
            {
                case SqlPlus plus:
                    // Right is pushed before Left so that Left is popped first, visiting operands
                    // in source order.
                    stack.Push(plus.Right);
                    stack.Push(plus.Left);
                    continue;
                case SqlPositive positive:
                    nodes.Add(positive);
                    stack.Push(positive.Expr);
                    continue;
                // The guard skips a wrapper whose GetExpr returns itself, which would otherwise be
                // pushed forever; such a node falls through to the operand check and fails it.
                case SqlParenthesizedExpr parenthesized when !ReferenceEquals(parenthesized.GetExpr(), parenthesized):
                    stack.Push(parenthesized.GetExpr());
                    continue;
            }

            if (!IsCharacterOperand(current, isCharacterVariable))
            {
                // A single non-character operand cancels the whole chain: a fresh empty set is
                // returned and nothing collected so far escapes.
                return new HashSet<SqlPositive>();
            }
        }

        return nodes;
    }

    private static bool IsCharacterOperand(SqlExpr expr, Func<string, bool> isCharacterVariable)
    {
        return expr switch
        {
            SqlNLiteralExpr => true,
            SqlLiteralExpr { Literal: { } literal } => literal.Kind is LiteralKind.String or LiteralKind.Char,
            ISqlName name => isCharacterVariable(name.GetName(NameFormat.SimpleQualified)),
            _ => false,
        };
    }
}
