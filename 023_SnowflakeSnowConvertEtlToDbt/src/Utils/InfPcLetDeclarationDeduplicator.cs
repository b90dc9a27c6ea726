using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Sanitizes parser-emitted <c>let</c> statements inside expression-block bodies.
/// When the same let-declaration name appears more than once in a statement sequence,
/// every occurrence after the first is rewritten as a plain assignment
/// (<c>NAME := VALUE;</c>), preserving the captured statement comments.
/// </summary>
public static class InfPcLetDeclarationDeduplicator
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Returns a copy of <paramref name="statements"/> where every <see cref="SqlLocalVariableDeclare"/>
    /// that introduces a name already declared earlier in the sequence has been replaced with
    /// an assignment statement. The original statement's above/below comments are preserved.
    /// </summary>
    public static List<ISqlStatement> DeduplicateBlockDeclarations(IReadOnlyList<ISqlStatement> statements)
    {
        // Names are compared after normalization and case-insensitively, so differently cased
        // declarations of one variable count as duplicates.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var output = new List<ISqlStatement>(statements.Count);

        foreach (var statement in statements)
        {
            // Statements that are not single-variable let declarations with an initializer pass
            // through unchanged and never mark a name as seen.
            var declaration = AsSingleVariableLetDeclaration(statement);
            if (declaration is null)
            {
                output.Add(statement);
                continue;
            }

            var name = declaration.VariablesNames.Names[0].GetName(NameFormat.Normalized);
            // The first declaration of a name stays as is; every later one becomes an assignment.
            // For example, let A := 1; let A := 2 becomes let A := 1; A := 2.
            if (seen.Add(name))
            {
                output.Add(statement);
                continue;
            }

            output.Add(ToReassignment(statement, declaration));
        }

        return output;
    }

    /// <summary>
    /// Returns the inner <see cref="SqlLocalVariableDeclare"/> when the statement is a
    /// single-variable <c>let NAME := VALUE</c> declaration; otherwise <c>null</c>.
    /// </summary>
    private static SqlLocalVariableDeclare? AsSingleVariableLetDeclaration(ISqlStatement statement)
    {
        if (statement is not SqlStatementWithTermination
            {
                Statement: SfInlineDeclaration { Declaration: SqlLocalVariableDeclare decl }
            })
        {
            return null;
        }

        // Declarations without an initial value or naming several variables are left alone, since
        // they cannot become a single assignment.
        return decl.AssignExpression.HasValue && decl.VariablesNames.Names.Count == 1 ? decl : null;
    }

    /// <summary>
    /// Builds the replacement <c>NAME := VALUE;</c> assignment for a duplicate let-declaration,
    /// preserving above/below comments from the source statement.
    /// </summary>
    private static ISqlStatement ToReassignment(ISqlStatement statement, SqlLocalVariableDeclare declaration)
    {
        // Passing null for the type with only a value makes the declaration emit as a plain NAME
        // := VALUE assignment.
        var reassignment = Sql.LocalVariableDeclare(
            declaration.VariablesNames,
            null,
            declaration.AssignExpression.Value);

        var replacement = Sql.StatementWithTermination(reassignment, true);

        return CopyComments(statement, replacement);
    }

    private static ISqlStatement CopyComments(ISqlStatement source, ISqlStatement target)
    {
        var above = source.GetStart()[Zenletia.Common.AST.CommentPos.Above];
        var below = source.GetEnd()[Zenletia.Common.AST.CommentPos.Below];
        return target.ApplyToComments(
            above is null
                ? null
                : builder =>
                {
                    // Above comments are inserted from index zero in order, so they keep their
                    // sequence ahead of any comments the new statement already holds.
                    var index = 0;
                    foreach (var comment in above)
                    {
                        builder.Insert(index++, comment);
                    }
                },
            null,
            null,
            below is null
                ? null
                : builder =>
                {
                    // Below comments are appended after any existing ones.
                    foreach (var comment in below)
                    {
                        builder.Add(comment);
                    }
                });
    }
}
