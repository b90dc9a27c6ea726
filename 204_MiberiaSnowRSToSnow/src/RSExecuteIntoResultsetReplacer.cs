/*
 * Lowers an EXECUTE ... INTO whose dynamic command returns rows into a compound statement built by
 * RSExecuteIntoResultsetExpand. The expansion uses two freshly reserved names, one for a result
 * and one for a cursor. TryGetLowerableParts is the single gate, and both IsApplicable and NewNode
 * call it. The command must be a parsed query or a literal starting with SELECT or WITH. Every
 * INTO target must be a plain scalar variable. When the enclosing procedure or function is found,
 * its declarations decide whether a target is scalar; outside one, the binder's type resolution
 * decides.
 */
namespace Miberia.Snow.RSToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSExecuteIntoResultsetReplacer : SingleReplaceAstDelegate<SqlExecute, ISqlStatement, RSToSnowContext>
{
    /// <summary>
    /// These are matched only as whole words at the start of the literal command, after any opening
    /// quote or dollar delimiter is stripped.
    /// </summary>
    private static readonly string[] RowReturningLeadingKeywords = { "SELECT", "WITH" };

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlExecute node, RSToSnowContext context)
        => TryGetLowerableParts(node, context, out _, out _);

    protected override ISqlStatement NewNode(SqlExecute node, RSToSnowContext ctx)
    {
        // NewNode runs the gate again so that it can receive the rebuilt parts; if the gate fails,
        // the original node is returned unchanged.
        if (!TryGetLowerableParts(node, ctx, out var queryBody, out var into) || queryBody is null || into is null)
        {
            return node;
        }

        // Names are reserved only after the gate passes, so a statement that is not lowered does
        // not advance the shared counter.
        var names = ReserveNames(node, ctx);
        return Sql.CompoundStat(
            Sequence.Create<ISqlStatement>(RSExecuteIntoResultsetExpand.CreateStatements(queryBody, into, names)));
    }

    private static bool TryGetLowerableParts(
        SqlExecute node,
        RSToSnowContext context,
        out SqlExecuteBody? queryBody,
        out SqlInto? into)
    {
        queryBody = null;
        into = null;

        // Only expression and name bodies qualify, and a body without an INTO clause is left
        // alone.
        if (node.ExecuteBody is not { } body || body is not (SqlExecuteBodyExpr or SqlExecuteBodyName))
        {
            return false;
        }

        if (body.IntoClause is not { } intoClause)
        {
            return false;
        }

        if (body.ExecuteOptions.Count != 1)
        {
            return false;
        }

        // A name body skips the row-returning test because it has no literal text or parsed query
        // to inspect; it still goes through the target checks.
        if (!(IsBareTargetList(intoClause.Into)
            && (body is not SqlExecuteBodyExpr targetCommand || IsRowReturningLiteralCommand(targetCommand.Expr))
            && AreScalarVariableTargets(intoClause.Into, node, context)
            && !IsSingleTargetMultiColumnWithoutScalarBinding(body, intoClause.Into, node, context)))
        {
            return false;
        }

        // The copy is rebuilt from the command expression or name alone, so the INTO clause and
        // the execute option are not carried into the new body.
        queryBody = body switch
        {
            SqlExecuteBodyExpr expression => Sql.ExecuteBodyExpr(expression.Expr),
            SqlExecuteBodyName name => Sql.ExecuteBodyName(name.Name),
            _ => null
        };

        into = intoClause.Into;
        return queryBody is not null;
    }

    /// <summary>
    /// Determines whether the INTO target is a bare variable list.
    /// A <c>PgIntoClause</c> carrying <c>SELECT INTO</c> table options or the TABLE keyword
    /// names a new table instead of variables and is not lowered by this replacer.
    /// </summary>
    private static bool IsBareTargetList(SqlInto into)
    {
        if (into is not PgIntoClause pgInto)
        {
            return true;
        }

        return !pgInto.TableOptions.HasValue && !pgInto.Table.HasValue;
    }

    /// <summary>
    /// A dynamic command is row-returning when its first parsed branch is a query, or, for an
    /// unparsed command, when its literal text holds no statement separator and begins with
    /// SELECT or WITH.
    /// </summary>
    private static bool IsRowReturningLiteralCommand(SqlExpr commandExpression)
    {
        if (commandExpression is SqlDynamicSqlBlockExpr dynamicExpression)
        {
            // Only the first branch of a parsed block is inspected, and a block with no branches
            // counts as not row-returning.
            return dynamicExpression.Branches.Count > 0 && IsRowReturningStatement(dynamicExpression.Branches[0]);
        }

        return IsRowReturningSourceLiteral(commandExpression);
    }

    private static bool IsRowReturningStatement(ICompound branch)
        => RSDynamicSqlBranchUnwrapper.UnwrapBoundedStatement(branch) is SqlSetQuery;

    private static bool IsRowReturningSourceLiteral(SqlExpr commandExpression)
    {
        // A semicolon in any literal piece of a concatenation rejects the whole command; for
        // example, 'SELECT 1; ' || x is rejected.
        if (HoldsStatementSeparator(commandExpression))
        {
            return false;
        }

        var expression = commandExpression;
        // This follows the left operand down to the leftmost piece. For 'SELECT a FROM ' || t || '
        // WHERE b', only 'SELECT a FROM ' is tested.
        while (expression is SqlBinaryOperation binary)
        {
            expression = binary.Left;
        }

        if (!TryGetStringLiteralText(expression, out var literalText))
        {
            return false;
        }

        var command = StripOpeningStringDelimiter(literalText);
        foreach (var keyword in RowReturningLeadingKeywords)
        {
            // The length test makes sure a character follows the keyword. "SELECT *" passes
            // because position 6 is a space. "SELECTION" fails because position 6 is a letter, and
            // a bare "SELECT" fails on length.
            if (command.Length > keyword.Length
                && command.StartsWith(keyword, StringComparison.OrdinalIgnoreCase)
                && !IsIdentifierCharacter(command[keyword.Length]))
            {
                return true;
            }
        }

        return false;
    }

    private static bool HoldsStatementSeparator(SqlExpr commandExpression)
    {
        if (TryGetStringLiteralText(commandExpression, out var literalText))
        {
            return literalText.Contains(';');
        }

        // Variables and other non-literal operands count as having no separator, since their text
        // cannot be seen here.
        return commandExpression is SqlBinaryOperation concatenation
            && (HoldsStatementSeparator(concatenation.Left) || HoldsStatementSeparator(concatenation.Right));
    }

    private static bool TryGetStringLiteralText(SqlExpr expression, out string text)
    {
        if (expression is SqlLiteralExpr { Literal: { } literal }
            && literal.Kind == Miberia.AnsiSql.AST.LiteralKind.String)
        {
            // A literal with null text is treated as empty, so it never starts with a keyword.
            text = literal.Text ?? string.Empty;
            return true;
        }

        text = string.Empty;
        return false;
    }

    private static string StripOpeningStringDelimiter(string literalText)
    {
        var text = literalText.TrimStart();
        if (text.StartsWith("E'", StringComparison.OrdinalIgnoreCase)
            || text.StartsWith("U&'", StringComparison.OrdinalIgnoreCase))
        {
            // Everything up to and including the first quote is dropped, so "E'select 1'" becomes
            // "select 1'".
            return text[(text.IndexOf('\'') + 1)..].TrimStart();
        }

        if (text.StartsWith('\''))
        {
            return text[1..].TrimStart();
        }

        // For dollar quoting, the text after the second dollar sign is kept. "$q$SELECT" yields
        // "SELECT", and "$$SELECT" also yields "SELECT". With no second dollar sign, the text is
        // returned as trimmed.
        if (text.StartsWith('$'))
        {
            var delimiterEnd = text.IndexOf('$', 1);
            if (delimiterEnd >= 0)
            {
                return text[(delimiterEnd + 1)..].TrimStart();
            }
        }

        return text;
    }

    private static bool IsIdentifierCharacter(char character)
        => char.IsLetterOrDigit(character) || character == '_' || character == '$';

    /// <summary>
    /// True when every INTO target is a plain, unqualified name. Inside a routine each target must
    /// be one of the routine's scalar declarations; outside one, the binder must not resolve it to
    /// an array type.
    /// </summary>
    private static bool AreScalarVariableTargets(SqlInto into, SqlExecute node, RSToSnowContext context)
    {
        // An INTO with no targets is not lowered.
        if (into.Arguments.Count == 0)
        {
            return false;
        }

        var routine = GetEnclosingRoutine(node, context);
        // The declaration-name set exists only inside a routine; outside one it stays null and the
        // binder check below applies instead.
        var scalarNames = routine is not null
            ? RSDecorations.GetExecuteIntoScalarDeclarationNames(routine, context.ItemInstance)
            : null;
        foreach (var targetBase in into.Arguments)
        {
            // Only plain arguments without a colon whose expression is a name are accepted.
            if (targetBase is not SqlArgument { Colon.HasValue: false, Expr: ISqlName targetName })
            {
                return false;
            }

            // Qualified targets such as rec.field are rejected.
            if (targetName.GetName(NameFormat.SimpleQualified).Contains('.'))
            {
                return false;
            }

            if (scalarNames is not null
                && !scalarNames.Contains(RSExecuteIntoScalarDeclarations.SimpleNameOf(targetName)))
            {
                return false;
            }

            // Outside a routine, only a target that resolves to an array is rejected, so a target
            // the binder cannot resolve still passes.
            if (routine is null && PgTypeSolver.Instance.GetTypeByName(
                targetName,
                key => context.SymbolResolver.GetSymbol(key, default, default)) is { Value: SqlType.Array })
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when a single plain target receives a query with more than one explicit column and the
    /// target is not known to be scalar: inside a routine it is not among the routine's scalar
    /// declarations; outside one the binder does not prove it scalar.
    /// </summary>
    private static bool IsSingleTargetMultiColumnWithoutScalarBinding(
        SqlExecuteBody body,
        SqlInto into,
        SqlExecute node,
        RSToSnowContext context)
    {
        // Only the single-target case is examined; several targets never trigger this rejection.
        if (into.Arguments.Count != 1
            || into.Arguments[0] is not SqlArgument { Colon.HasValue: false, Expr: ISqlName targetName })
        {
            return false;
        }

        // If the column count is unknown, as with a literal command or an asterisk, or if it is 1
        // or less, the single target is not refused here.
        if (!TryGetRowReturningSelectColumnCount(body, out var selectColumnCount) || selectColumnCount <= 1)
        {
            return false;
        }

        var routine = GetEnclosingRoutine(node, context);
        // For example, INTO v with a parsed 'SELECT a, b' is refused unless v is among the
        // routine's scalar declarations. Outside a routine, it is refused unless the binder
        // resolves v to a type other than an array; an unresolved v is refused.
        return routine is not null
            ? !RSDecorations.GetExecuteIntoScalarDeclarationNames(routine, context.ItemInstance)
                .Contains(RSExecuteIntoScalarDeclarations.SimpleNameOf(targetName))
            : !RSExecuteIntoScalarDeclarations.IsProvablyScalarExecuteIntoTarget(targetName, context);
    }

    /// <summary>
    /// Recovers the projected-column count of a parsed dynamic command: its first branch must
    /// unwrap to a SELECT whose column list holds no asterisk.
    /// </summary>
    private static bool TryGetRowReturningSelectColumnCount(SqlExecuteBody body, out int columnCount)
    {
        columnCount = 0;
        // Only a parsed dynamic block with at least one branch yields a count.
        if (body is not SqlExecuteBodyExpr { Expr: SqlDynamicSqlBlockExpr { Branches: { Count: > 0 } branches } })
        {
            return false;
        }

        return TryGetSelectColumnCount(branches[0], out columnCount);
    }

    private static bool TryGetSelectColumnCount(ICompound branch, out int columnCount)
    {
        columnCount = 0;
        if (RSDynamicSqlBranchUnwrapper.UnwrapBoundedStatement(branch) is not SqlSelect { SelectBody: { } selectBody })
        {
            return false;
        }

        // Both SELECT * and t.* make the column count unknowable.
        if (selectBody.Columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true }))
        {
            return false;
        }

        columnCount = selectBody.Columns.Count;
        return columnCount > 0;
    }

    private static (string Result, string Cursor) ReserveNames(SqlExecute node, RSToSnowContext ctx)
    {
        // Names are compared case-insensitively. Every simple name that appears in the enclosing
        // routine counts as taken, not just its declarations.
        var occupied = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (GetEnclosingRoutine(node, ctx) is { } enclosingRoutine)
        {
            foreach (var name in enclosingRoutine.DescendentCompounds(false).OfType<SqlName>())
            {
                occupied.Add(RSExecuteIntoScalarDeclarations.SimpleNameOf(name));
            }
        }

        // Advance the counter until neither generated name collides with a name used in the routine.
        (string Result, string Cursor) names;
        // The counter lives on the shared context, so it advances before each attempt and across
        // statements. For example, at 3 with execute_into_cursor_4 already used, the loop skips
        // the 4 pair and returns the 5 pair.
        do
        {
            ctx.ExecuteIntoResultsetCounter++;
            names = ($"execute_into_resultset_{ctx.ExecuteIntoResultsetCounter}",
                     $"execute_into_cursor_{ctx.ExecuteIntoResultsetCounter}");
        } while (occupied.Contains(names.Result) || occupied.Contains(names.Cursor));

        return names;
    }

    /// <summary>
    /// This returns the first parent that is a procedure or function creation, or null when the
    /// statement lies outside one.
    /// </summary>
    private static ICompound? GetEnclosingRoutine(SqlExecute node, RSToSnowContext context)
        => context.GetParents().FirstOrDefault(context, (_, parent) => parent is SqlCreateProcedure or SqlCreateFunction);
}
