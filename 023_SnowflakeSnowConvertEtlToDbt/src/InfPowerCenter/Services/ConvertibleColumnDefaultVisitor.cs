using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Decides whether an evaluated <c>COLUMNDEFAULTDEF</c> value can become a Snowflake column
/// <c>DEFAULT</c> clause instead of an explicit projected column.
///
/// A value is convertible when it is a literal, a non-NULL literal under a unary operator, or a
/// call to a known convertible built-in function. A null or <c>NULL</c> value, and anything else,
/// stays on the projection path.
///
/// Built on the <see cref="IValueExpressionVisitor"/> contract. Because that contract abstracts
/// column/variable references away (one <c>Name</c> node for any identifier, including functions),
/// there is no column-shape scan here – only a convertible-function whitelist, applied through the
/// <c>Name</c>, <c>Call</c> and <c>Opaque</c> nodes.
/// </summary>
public sealed class ConvertibleColumnDefaultVisitor : IValueExpressionVisitor
{
    /// <summary>
    /// Functions whose value is accepted as a column default; matched case-insensitively.
    /// </summary>
    private static readonly HashSet<string> ConvertibleFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "CURRENT_DATE",
        "CURRENT_TIMESTAMP",
        "LOCALTIMESTAMP",
        "SYSDATE",
        "SYSTIMESTAMP",
        "CURRENT_USER",
        "SESSION_USER",
        "USER",
    };

    /// <summary>
    /// Every callback returns this shared placeholder, because the visitor only records a verdict
    /// in the convertible field and never builds a node.
    /// </summary>
    private static readonly ValueNode Ignored = ValueNode.Opaque(string.Empty);

    /// <summary>
    /// Holds the verdict of the last callback that set it; callbacks that leave it alone keep it
    /// false for a fresh visitor.
    /// </summary>
    private bool convertible;

    /// <summary>
    /// Private so that each check goes through IsConvertible and gets a fresh visitor whose flag
    /// starts at false.
    /// </summary>
    private ConvertibleColumnDefaultVisitor()
    {
    }

    /// <summary>
    /// Returns true when the provider's evaluated default expression can be emitted as a Snowflake
    /// column <c>DEFAULT</c> (a constant or a convertible ANSI SQL function). A null or NULL
    /// expression returns false.
    /// </summary>
    public static bool IsConvertible(SqlExpr? defaultExpression)
    {
        var ast = defaultExpression?.GetExpr();
        // A null expression and a NULL literal are both rejected before the walk, so a NULL
        // default always stays a projected column.
        if (ast is null || ast.IsNullExpression())
        {
            return false;
        }

        // A new visitor per call keeps one expression's verdict from leaking into the next.
        var visitor = new ConvertibleColumnDefaultVisitor();
        ast.Accept(visitor);
        return visitor.convertible;
    }

    // --- leaves (column-agnostic) ---

    /// <summary>
    /// Numeric/string/boolean literal – the single constant form of the contract.
    /// </summary>
    public ValueNode Literal(string token, bool isStringLiteral) { convertible = true; return Ignored; }

    /// <summary>
    /// Any identifier. Whether it names a column or an ANSI SQL function is undecidable at the
    /// contract level, so it is matched against the convertible-function whitelist; a whitelisted
    /// name is convertible on its own.
    /// </summary>
    public ValueNode Name(IValueExpressionShape node)
    {
        // A name that is not an ISqlName, such as a plain column reference, sets the flag to
        // false.
        convertible = node is ISqlName name && ConvertibleFunctions.Contains(name.GetName(NameFormat.Unquoted));
        return Ignored;
    }

    // --- shaped calls/operators (column-neutral) ---

    /// <summary>
    /// A call node, e.g. <c>CURRENT_DATE()</c>; its name is matched against the whitelist.
    /// </summary>
    public ValueNode Call(string name, IEnumerable<IValueExpressionShape> arguments)
    {
        // A null call name is looked up as an empty string, which is not in the whitelist.
        convertible = ConvertibleFunctions.Contains(name ?? string.Empty);
        return Ignored;
    }

    /// <summary>
    /// Casts, conditionals, binary expressions, columns and parameters never set the flag, so they
    /// stay on the projection path.
    /// </summary>
    public ValueNode Cast(IValueExpressionShape value, string typeName)
    {
        return Ignored;
    }

    public ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue, IValueExpressionShape whenFalse)
    {
        return Ignored;
    }

    public ValueNode Grouping(IValueExpressionShape inner)
    {
        // A parenthesised expression gets the same verdict as its inner expression, checked
        // recursively; a non-SqlExpr inner value counts as null and returns false.
        convertible = IsConvertible(inner as SqlExpr);
        return Ignored;
    }

    /// <summary>
    /// A unary expression is convertible only when its operand is a non-NULL literal (for example a
    /// negative number); every other operand stays on the projection path.
    /// </summary>
    public ValueNode Unary(string token, IValueExpressionShape operand)
    {
        // Only a literal operand counts, so "-1" is convertible and "-col" or "-NULL" is not.
        convertible = (operand as SqlExpr)?.GetExpr() is SqlLiteralExpr literal && !literal.IsNullExpression();
        return Ignored;
    }

    public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right)
    {
        return Ignored;
    }

    // --- opacity floor (generic adapter path) ---

    /// <summary>
    /// Unclassified shapes are convertible only when their rendered source is exactly a
    /// whitelisted function name.
    /// </summary>
    public ValueNode Opaque(IValueExpressionShape node)
    {
        // Trimming lets "  SYSDATE " match, but text with arguments such as "SYSDATE()" does not.
        convertible = ConvertibleFunctions.Contains(node.RenderSource().Trim());
        return Ignored;
    }

    public ValueNode Column(string name, string text)
    {
        return Ignored;
    }

    public ValueNode Parameter(string name)
    {
        return Ignored;
    }
}
