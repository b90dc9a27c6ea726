/*
 * Represents folded variable bindings as an immutable linked list, newest binding first. A
 * variable read is answered by the nearest binding for that name. There are three kinds of
 * binding: a plain value, a conditional value rendered as CASE, or a parameter that must be cast
 * to a coerced type. Held values are expanded under the scope that existed before the binding. A
 * self-referencing assignment therefore sees the earlier value instead of recursing.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

public class TSqlScalarUdfFoldScope : ITSqlFoldScope
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly string variable;
    private readonly SqlExpr? value;
    private readonly TSqlScalarUdfFoldScope? previous;
    private readonly TSqlFunctionToSqlContext context;
    private readonly SqlDataType? coercedParameterType;
    private readonly SqlExpr? condition;
    private readonly SqlExpr? elseValue;
    /// <summary>
    /// True only for a conditional binding with no else value and no earlier binding. The unmet
    /// branch then yields the raw argument.
    /// </summary>
    private readonly bool keepsArgument;

    public TSqlScalarUdfFoldScope(
        string variable,
        SqlExpr value,
        TSqlScalarUdfFoldScope? previous,
        TSqlFunctionToSqlContext context)
    {
        this.variable = variable;
        this.value = value;
        this.previous = previous;
        this.context = context;
    }

    /// <summary>
    /// Leaves `value` null. `EmitHeldValue` checks the coerced type first, so that null is never
    /// emitted.
    /// </summary>
    private TSqlScalarUdfFoldScope(
        string parameter,
        SqlDataType parameterType,
        TSqlScalarUdfFoldScope? previous,
        TSqlFunctionToSqlContext context)
    {
        variable = parameter;
        this.previous = previous;
        this.context = context;
        coercedParameterType = parameterType;
    }

    public static TSqlScalarUdfFoldScope ForCoercedParameter(
        string parameter,
        SqlDataType parameterType,
        TSqlScalarUdfFoldScope? previous,
        TSqlFunctionToSqlContext context)
        => new(parameter, parameterType, previous, context);

    public TSqlScalarUdfFoldScope(
        string variable,
        SqlExpr condition,
        SqlExpr value,
        SqlExpr? elseValue,
        bool keepsArgument,
        TSqlScalarUdfFoldScope? previous,
        TSqlFunctionToSqlContext context)
        : this(variable, value, previous, context)
    {
        this.condition = condition;
        this.elseValue = elseValue;
        this.keepsArgument = keepsArgument;
    }

    public bool Binds(string name) => Find(name) is not null;

    /// <summary>
    /// An unbound name resolves to a NULL literal.
    /// </summary>
    public SqlExpr Resolve(TSqlAtNameExpr read)
    {
        var scope = Find(read.GetName(NameFormat.Value));
        return scope is null
            ? TSqlScalarUdfFoldEmitter.NullLiteral()
            : scope.EmitHeldValue(read);
    }

    private SqlExpr EmitHeldValue(TSqlAtNameExpr read)
    {
        if (coercedParameterType is { } parameterType)
            return TSqlScalarUdfFoldEmitter.EmitCoercedParameter(read, parameterType, context);

        var stored = TSqlScalarUdfFoldEmitter.EmitStoredValue(value, previous, context);
        if (condition is null)
            return stored;

        // When the condition is false, the fallback order is: the explicit else value, then an
        // earlier binding, then the argument when the keep-argument flag is set, and otherwise
        // NULL.
        var otherwise = elseValue is null
            ? previous is not null && previous.Binds(variable)
                ? previous.Resolve(read)
                : keepsArgument
                    ? TSqlScalarUdfFoldEmitter.EmitArgument(read, context)
                    : TSqlScalarUdfFoldEmitter.NullLiteral()
            : TSqlScalarUdfFoldEmitter.EmitStoredValue(elseValue, previous, context);

        return Sql.CaseExpr(
            expr: null,
            Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(
                    TSqlScalarUdfFoldEmitter.EmitCondition(condition, previous, context),
                    stored),
                Sql.CaseElse(otherwise)));
    }

    /// <summary>
    /// Matches names through `SameVariable` rather than by ordinal equality.
    /// </summary>
    private TSqlScalarUdfFoldScope? Find(string name)
    {
        for (var current = this; current is not null; current = current.previous)
            if (TSqlScalarUdfFoldShape.SameVariable(current.variable, name))
                return current;

        return null;
    }
}
