namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Classifies a column's default expression into the seedable classes the testbed row generator consumes:
/// <c>constant</c>, <c>current_time</c>, <c>generated_id</c>, <c>session</c>, and <c>unknown</c>; no default
/// yields no value. The classification walks the parsed <see cref="IValueExpressionShape"/> rather than the
/// authored source text.
///
/// It walks the shape through <see cref="TestbedColumnDefaultVisitor"/> with the language's mappings: a name found
/// (case-insensitively) in the mappings' volatile default kinds yields the matching volatile class, a known value function
/// yields <c>constant</c>, and any other function name or opaque node yields <c>unknown</c>.
///
/// The classifier is order-independent. The visitor tracks a volatility marker that only ever advances toward more volatile, so
/// the <c>current_time</c> &gt; <c>generated_id</c> &gt; <c>session</c> precedence holds no matter which
/// volatile name is visited first; a stable builtin or an opaque shape node never lowers a volatile marker.
/// </summary>
[Export]
public sealed class TestbedColumnDefaultClassifier
{
    /// <summary>Classifies <paramref name="defaultExpression"/>, or no value when it is absent.</summary>
    public string? Classify(SqlExpr? defaultExpression, ILanguageMappings? mappings)
    {
        return new TestbedColumnDefaultVisitor(mappings).Classify(defaultExpression);
    }
}

/// <summary>
/// Structural walker that classifies a column default shape under the given language mappings. Volatile markers reached by any
/// branch accumulate into one observation; an unresolved function name, a missing node or an opaque node marks the visit
/// unclassified, and the precedence picks the winning class once the walk completes.
/// </summary>
public sealed class TestbedColumnDefaultVisitor : IValueExpressionVisitor
{
    /// <summary>
    /// The node that answers every visit: this walker reads only the language mappings, never the AST, so each visit result
    /// is discarded and one shared instance serves them all.
    /// </summary>
    private static readonly ValueNode Ignored = ValueNode.Opaque(string.Empty);

    private readonly ILanguageMappings? mappings;
    private VolatileDefaultKind? volatileKind;
    private bool sawUnclassifiedFunction;

    public TestbedColumnDefaultVisitor(ILanguageMappings? mappings)
    {
        this.mappings = mappings;
    }

    /// <summary>Classifies <paramref name="defaultExpression"/>; null when the column carries no default.</summary>
    public string? Classify(SqlExpr? defaultExpression)
    {
        if (defaultExpression is null)
        {
            return null;
        }

        // Reset per call so one visitor can classify several defaults without earlier results
        // leaking in.
        this.volatileKind = null;
        this.sawUnclassifiedFunction = false;
        Descend(defaultExpression);

        // Checked in descending volatility, so any volatile marker outranks an unclassified
        // function.
        if (this.volatileKind == VolatileDefaultKind.Clock)
        {
            return "current_time";
        }

        if (this.volatileKind == VolatileDefaultKind.GeneratedId)
        {
            return "generated_id";
        }

        if (this.volatileKind == VolatileDefaultKind.Session)
        {
            return "session";
        }

        // A default made only of literals, columns, parameters and known stable functions comes
        // out as constant.
        return this.sawUnclassifiedFunction ? "unknown" : "constant";
    }

    public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right)
    {
        Descend(left);
        Descend(right);
        return Ignored;
    }

    public ValueNode Unary(string token, IValueExpressionShape operand)
    {
        Descend(operand);
        return Ignored;
    }

    public ValueNode Call(string name, IEnumerable<IValueExpressionShape>? arguments)
    {
        // The function name is judged before its arguments, but order does not matter since
        // markers only accumulate.
        Observe(name);

        if (arguments is not null)
        {
            foreach (IValueExpressionShape argument in arguments)
            {
                Descend(argument);
            }
        }

        return Ignored;
    }

    public ValueNode Cast(IValueExpressionShape value, string typeName)
    {
        Descend(value);
        return Ignored;
    }

    public ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue, IValueExpressionShape whenFalse)
    {
        Descend(condition);
        Descend(whenTrue);
        Descend(whenFalse);
        return Ignored;
    }

    public ValueNode Grouping(IValueExpressionShape inner)
    {
        Descend(inner);
        return Ignored;
    }

    public ValueNode Literal(string token, bool isStringLiteral) => Ignored;

    public ValueNode Column(string name, string text) => Ignored;

    public ValueNode Name(IValueExpressionShape node)
    {
        // A bare (function-less) default such as `CURRENT_TIMESTAMP` arrives as a name, not a call,
        // so the volatile catalog is consulted here too.
        if (node is ISqlName name)
        {
            // Unlike a call, a name absent from the volatile catalog is not marked unclassified.
            TakeVolatileKind(name.GetName(NameFormat.Simple));
        }

        return Ignored;
    }

    public ValueNode Parameter(string name) => Ignored;

    public ValueNode Opaque(IValueExpressionShape node)
    {
        // Any opaque node makes a non-volatile default unknown, but never lowers a volatile class.
        this.sawUnclassifiedFunction = true;
        return Ignored;
    }

    private void Descend(IValueExpressionShape? operand)
    {
        IValueExpressionShape? inner = operand;

        if (operand is SqlExpr expr)
        {
            // Peel a SqlExpr wrapper so the inner expression is visited directly.
            inner = expr.GetExpr();
        }

        if (inner is null)
        {
            // A wrapper with no inner expression cannot be classified, so it counts as
            // unclassified.
            this.sawUnclassifiedFunction = true;
            return;
        }

        inner.Accept(this);
    }

    /// <summary>Marks a function name as volatile or stable; an empty or unknown name marks the visit unclassified.</summary>
    private void Observe(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            this.sawUnclassifiedFunction = true;
            return;
        }

        // A volatile name counts as recognised even when absent from the value functions.
        if (!TakeVolatileKind(name) && !IsKnownStable(name))
        {
            this.sawUnclassifiedFunction = true;
        }
    }

    /// <summary>Marks the volatility of <paramref name="name"/> through the language's volatile catalog; false when unknown.</summary>
    private bool TakeVolatileKind(string? name)
    {
        // Without mappings or a volatile catalog nothing is ever volatile.
        if (string.IsNullOrEmpty(name) || this.mappings?.VolatileDefaultKinds is not { } volatiles || !volatiles.TryGetValue(name, out VolatileDefaultKind kind))
        {
            return false;
        }

        // Advance only toward more volatile so the precedence holds in any visit order.
        if (this.volatileKind is null || Volatility(kind) > Volatility(this.volatileKind.Value))
        {
            this.volatileKind = kind;
        }

        return true;
    }

    /// <summary>current_time &gt; generated_id &gt; session, the precedence the classifier publishes.</summary>
    private static int Volatility(VolatileDefaultKind kind) => kind switch
    {
        VolatileDefaultKind.Clock => 3,
        VolatileDefaultKind.GeneratedId => 2,
        _ => 1,
    };

    private bool IsKnownStable(string name)
    {
        // A value function whose class is Unknown is treated as unrecognised, not stable.
        return this.mappings?.ValueFunctions is { } valueFunctions
            && valueFunctions.TryGetValue(name, out ValueFunction function)
            && Enum.IsDefined(function.Class);
    }
}
