namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Typed-tree callback a <see cref="IValueExpressionShape"/> hands itself
/// to. Each method builds one abstract <see cref="ValueNode"/> child.
/// </summary>
public interface IValueExpressionVisitor
{
    /// <summary>Binary operator.</summary>
    ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right);
    /// <summary>Unary operator.</summary>
    ValueNode Unary(string token, IValueExpressionShape operand);
    /// <summary>Function call with ordered arguments.</summary>
    ValueNode Call(string name, IEnumerable<IValueExpressionShape> arguments);
    /// <summary>Cast of a value to a type.</summary>
    ValueNode Cast(IValueExpressionShape value, string typeName);
    /// <summary>Conditional expression.</summary>
    ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue, IValueExpressionShape whenFalse);
    /// <summary>Parenthesised sub-expression.</summary>
    ValueNode Grouping(IValueExpressionShape inner);
    /// <summary>Literal with its display token and string-literal flag.</summary>
    ValueNode Literal(string token, bool isStringLiteral);
    /// <summary>Column reference with name and display text.</summary>
    ValueNode Column(string name, string text);
    /// <summary>Other named reference.</summary>
    ValueNode Name(IValueExpressionShape node);
    /// <summary>Bind parameter.</summary>
    ValueNode Parameter(string name);
    /// <summary>Explicit escape for forms the shape vocabulary does not cover.</summary>
    ValueNode Opaque(IValueExpressionShape node);

    /// <summary>
    /// A <c>CASE</c> expression as a conditional over <paramref name="branches"/>:
    /// when <paramref name="subject"/> is given each branch's <c>WHEN</c> reads as an
    /// equality against it (a simple <c>CASE</c>); when <paramref name="subject"/> is
    /// null each <c>WHEN</c> is already a complete test (a searched <c>CASE</c>). An
    /// absent <paramref name="otherwise"/> means <c>ELSE NULL</c>. The default builds
    /// the conditions and result from <see cref="ValueNode"/> primitives (equality is an
    /// operator node, the chain nested <c>iif</c> function nodes), so every visitor
    /// gets it without overriding.
    /// </summary>
    ValueNode Case(IValueExpressionShape subject, IReadOnlyList<CaseBranch> branches, IValueExpressionShape otherwise)
    {
        // The chain is built from the innermost value outwards, so it starts from the ELSE result,
        // or a NULL literal when there is none.
        var result = otherwise?.Accept(this) ?? ValueNode.LiteralValue("NULL", "NULL");
        // The subject is visited once and its node is shared by every branch's equality, rather
        // than being rebuilt per WHEN.
        var sourceValue = subject?.Accept(this);
        // Walking the branches backwards makes the first WHEN the outermost iif, which keeps SQL's
        // first-match order. For two branches the result is iif(w1, t1, iif(w2, t2, else)).
        for (var index = branches.Count - 1; index >= 0; index--)
        {
            var test = branches[index].When.Accept(this);
            if (sourceValue is not null)
            {
                // In a simple CASE the subject is on the left: subject = when.
                test = ValueNode.Operator("=", [sourceValue, test]);
            }
            var then = branches[index].Then.Accept(this);
            result = ValueNode.Function("iif", [test, then, result]);
        }
        return result;
    }
}
