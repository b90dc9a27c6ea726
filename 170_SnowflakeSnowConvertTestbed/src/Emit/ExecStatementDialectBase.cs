namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Shared <see cref="IExecStatementDialect"/> behaviour that does not change between the dialects that
/// support EXEC.
/// </summary>
internal abstract class ExecStatementDialectBase : IExecStatementDialect
{
    public string RenderStatement(ExecStatement statement)
    {
        // Procedure is the only shape routed to the abstract renderer; every other shape goes
        // through the function path.
        return statement.Shape == ExecCallShape.Procedure
            ? RenderProcedureCall(statement)
            : RenderFunctionCall(statement);
    }

    /// <summary>Renders a <see cref="ExecCallShape.Procedure"/> call — the only shape every dialect supports.</summary>
    protected abstract string RenderProcedureCall(ExecStatement statement);

    /// <summary>
    /// Renders a function call omitting <c>CALL</c>: a <b>table-valued</b> function is
    /// <c>SELECT * FROM fn(Args)</c>, while a scalar function is <c>SELECT fn(Args)</c>.
    /// </summary>
    protected virtual string RenderFunctionCall(ExecStatement statement)
    {
        // Any non-procedure shape that is not TableFunction renders as a scalar SELECT.
        return statement.Shape == ExecCallShape.TableFunction
            ? $"SELECT * FROM {RenderInvocation(statement)}"
            : $"SELECT {RenderInvocation(statement)}";
    }

    /// <summary>
    /// The call <c>fn(args…)</c> without any keyword.
    /// </summary>
    protected static string RenderInvocation(ExecStatement statement)
    {
        // Invocation arguments are positional, in Args order, with no parameter names; a statement
        // with no args renders as fn().
        return $"{statement.CallTarget}({string.Join(", ", statement.Args.Select(RenderScalar))})";
    }

    /// <summary>
    /// Renders one scalar argument of an <em>invocation</em> — the value only, no parameter name.
    /// </summary>
    protected static string RenderScalar(ExecArg arg)
    {
        // A Null-kind argument renders as bare NULL whatever its category or raw text.
        return arg.Kind == ExecArgKind.Null
            ? "NULL"
            : RenderValue(arg.RawValue, arg.Category);
    }

    /// <summary>
    /// How a raw value text is written for its category: a number as-is, a boolean as a bit, and
    /// everything else quoted.
    /// </summary>
    private static string RenderValue(string rawValue, ExecArgCategory category) => category switch
    {
        ExecArgCategory.Numeric => rawValue ?? string.Empty,
        ExecArgCategory.Boolean => RenderBoolean(rawValue ?? string.Empty),
        _ => Quote(rawValue ?? string.Empty)
    };

    /// <summary>
    /// A boolean literal written as a bit; any other text is emitted verbatim.
    /// </summary>
    private static string RenderBoolean(string value)
    {
        if (string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
        {
            // The match ignores case, so "TRUE" and "True" both render as 1.
            return "1";
        }

        return string.Equals(value, "false", StringComparison.OrdinalIgnoreCase)
            ? "0"
            : value;
    }

    /// <summary>
    /// Wraps a string literal in single quotes, doubling any embedded quote.
    /// </summary>
    private static string Quote(string value) => "'" + value.Replace("'", "''", StringComparison.Ordinal) + "'";
}
