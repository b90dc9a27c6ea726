using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Provides extension methods for <see cref="SqlInto"/> nodes.
/// </summary>
public static class IntoClauseExtensions
{
    /// <summary>
    /// Defines the expected number of targets in an INTO clause.
    /// </summary>
    /// <remarks>
    /// This constant assumes that only single-column assignments are supported.
    /// </remarks>
    private const int ExpectedInsertionTargets = 1;

    /// <summary>
    /// Determines whether the INTO clause contains exactly one target.
    /// </summary>
    /// <param name="node">The SQL INTO node.</param>
    /// <returns>True if there is only one target in the INTO clause; otherwise, false.</returns>
    public static bool HasOneTarget(this SqlInto node)
    {
        // Exactly one argument is required; zero or several targets both return false.
        return node.Arguments.Count == ExpectedInsertionTargets;
    }

    /// <summary>
    /// Determines if the INTO clause is inserting into a variable or parameter.
    /// </summary>
    /// <param name="node">The SQL INTO node.</param>
    /// <param name="resolver">The resolver used to determine symbol types.</param>
    /// <returns>True if inserting into a variable or parameter; otherwise, false.</returns>
    public static bool IsInsertingIntoVariableOrParameter(this SqlInto node, IAnsiSymbolResolver resolver)
    {
        // A null target sequence counts as false; any single variable or parameter target makes
        // the whole clause true.
        return node.GetTargets()?.Any(name =>
        {
            var symbol = resolver.GetSymbol<ISqlTypeSymbol>(name);

            // Ignore Parameter or Local Variable as we do not support:
            // - Multiple INSTO targets (SET A = X, B = Y, C = Z).
            // - Destructuring assignment (Table INTO A, B, C).
            return symbol is ILocalVariableSymbol or IParameterSymbol;
        }) ?? false;
    }

    /// <summary>
    /// Gets the target name(s) involved in the assignment.
    /// </summary>
    /// <param name="intoClause">The INTO clause.</param>
    /// <returns>A list of target names.</returns>
    public static IEnumerable<string> GetTargets(this SqlInto intoClause)
    {
        foreach (var argument in intoClause.Arguments)
        {
            // PostgreSQL variables within the INTO list are represented in one of two ways:
            // - As an `ISqlName` instance
            // - Or, prefixed with a "$"
            var expr = argument.GetExpression();

            // A target that is neither a name nor a $n reference throws rather than being skipped,
            // so the enumeration stops at the first unreadable target.
            if (!expr.TryGetTargetName(out var targetName))
            {
                // Core synthesized the INTO clause, so we assume that it has valid names. If `targetName` is null, it
                // means something has changed in Core. I added this `if` to raise an exception if the code changes, so
                // we can investigate this issue.
                throw new InvalidOperationException("The target name cannot be null. Please check the source code.");
            }

            yield return targetName;
        }
    }

    private static bool TryGetTargetName(this SqlExpr? node, out string? targetName)
    {
        // Names use the ANSI SQL format; dollar parameters keep their number text behind "$", for
        // example "$2".
        targetName = (node is ISqlName sqlName ? sqlName.GetName(NameFormat.SimpleQualified)
                     : node is SqlDollarExpression sqlDollarExpression ? $"${sqlDollarExpression.Number.Text}"
                     : null);

        return !string.IsNullOrEmpty(targetName);
    }
}
