using System;
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Simulates the active <c>.SET NULLSTRING</c> value in statement order, so an
/// <c>.EXPORT DATA</c> block can pre-coalesce nullable columns into the same string
/// Teradata writes for NULL.
/// </summary>
public static class BteqExportNullStringTracker
{
    /// <summary>
    /// Only single or double quotes delimit a NULLSTRING literal.
    /// </summary>
    private const char SingleQuote = '\'';
    private const char DoubleQuote = '"';

    /// <summary>
    /// Advances the active NULLSTRING state past one script statement.
    /// </summary>
    public static (string Literal, TdsStatementSColon Origin)? Advance(
        (string Literal, TdsStatementSColon Origin)? active,
        TdsStatementSColon wrapper,
        bool fallThrough = false)
    {
        // Returns the new active state; null means no NULLSTRING is known to be in force.
        switch (wrapper.Statement)
        {
            // A label clears the prior NULLSTRING unless execution falls through into it.
            case TdsLabel when !fallThrough:
            // .DEFAULTS resets NULLSTRING unconditionally, also across a fall-through label.
            case TdsDefaults:
                return default;
            case TdsNull nullCommand:
                // The newest `.SET NULLSTRING` definition supersedes the prior value.
                string? parsed = ParseNullString(nullCommand);
                // An unparseable argument clears the value rather than keeping the previous one,
                // since the runtime setting changed to something unknown.
                return parsed != null ? (parsed, wrapper) : null;
            case TdsIf conditional when ChangesNullSetting(conditional):
                // A nested NULLSTRING change clears the enclosing value; without an ELSE,
                // the branch is conditional, so no single value is guaranteed.
                return default;
            default:
                // Statements that do not touch NULLSTRING carry the state forward unchanged.
                return active;
        }
    }

    /// <summary>
    /// The NULLSTRING state in force immediately before a bound SELECT wrapper.
    /// </summary>
    public static (string Literal, TdsStatementSColon Origin)? ResolveAtBoundSelect(
        IReadOnlyList<TdsStatementSColon> statementWrappers,
        int exportIndex,
        TdsStatementSColon boundSelectWrapper,
        (string Literal, TdsStatementSColon Origin)? active,
        bool fallThrough = false)
    {
        // Walk from the EXPORT to its SELECT in source order, tracking `.SET NULLSTRING`.
        for (int i = exportIndex + 1; i < statementWrappers.Count; i++)
        {
            var wrapper = statementWrappers[i];
            // Compared by reference, so the wrapper must be the same instance taken from
            // statementWrappers.
            if (wrapper == boundSelectWrapper)
            {
                return active;
            }
            active = Advance(active, wrapper, fallThrough);
        }
        // If the SELECT is never reached after the EXPORT, no value is reported.
        return default;
    }

    /// <summary>
    /// Extracts the string literal a <c>.SET NULLSTRING</c> command supplies.
    /// </summary>
    private static string? ParseNullString(TdsNull nullCommand)
    {
        if (!nullCommand.Argument.HasValue)
        {
            return null;
        }
        string token = nullCommand.Argument.Value.Text;
        // Fewer than three characters cannot hold two quotes around a non-empty literal, so '' is
        // also rejected.
        if (token.Length < 3)
        {
            return null;
        }
        char quote = token[0];
        if ((quote != SingleQuote && quote != DoubleQuote) || token[token.Length - 1] != quote)
        {
            return null;
        }
        // Drops the enclosing quotes, e.g. 'NA' gives NA.
        string inner = token[1..^1];
        // A surviving enclosing quote character inside the literal marks an escape
        // whose exact value cannot be recovered.
        if (inner.Contains(quote))
        {
            return null;
        }
        return inner;
    }

    /// <summary>
    /// A conditional whose execution-time branch changes the NULLSTRING setting.
    /// </summary>
    private static bool ChangesNullSetting(TdsIf conditional)
    {
        ITdsScriptStatement instruction = conditional.Instruction;
        // Nested IFs are unwrapped so only the innermost instruction decides.
        while (instruction is TdsStatementSColon { Statement: TdsIf nested })
        {
            instruction = nested.Instruction;
        }
        // Only a direct NULLSTRING or DEFAULTS command counts as a change; other nested statements
        // leave the state intact.
        return instruction is TdsStatementSColon { Statement: TdsNull or TdsDefaults };
    }
}
