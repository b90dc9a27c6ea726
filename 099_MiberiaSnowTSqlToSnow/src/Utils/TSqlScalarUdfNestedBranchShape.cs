using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes the routine body of a pure nested scalar decision tree. The body holds one
/// IF and one RETURN, plus valueless DECLAREs. Each arm of the IF is a single nested IF.
/// Each arm of a nested IF is a single SET-local or SELECT-local assignment. Conditions
/// and assigned values read no declared local, and the RETURN reads only locals that one
/// of the arms assigns.
/// </summary>
public static class TSqlScalarUdfNestedBranchShape
{
    public static bool FoldsIntoNestedCase(SqlCreateFunction node)
    {
        if (node.Body.Value is not TSqlRoutineBody body)
        {
            return false;
        }

        // Nested BEGIN...END blocks are flattened first, so a body wrapped in extra blocks still
        // counts as one IF and one RETURN.
        var statements = TopLevelStatements(body).ToList();
        var branches = statements.OfType<SqlBaseIf>().ToList();
        var returns = statements.OfType<SqlReturnStatement>().ToList();

        // One IF and its single return; every other top-level statement must be a
        // valueless DECLARE (`DECLARE @x VARCHAR;`), and an assigning declare would no
        // longer be a pure local store once the fold rewires its consumers.
        if (branches.Count != 1 ||
            returns.Count != 1 ||
            statements.Count != branches.Count + returns.Count + statements.Count(IsValuelessDeclare))
        {
            return false;
        }

        // Locals are gathered from every descendant DECLARE, so a declaration nested inside an IF
        // arm is still treated as a local that conditions must not read.
        var locals = DeclaredLocals(body);
        // Filled as a side effect while the branches are checked; it holds every local some arm
        // assigns, compared without regard to case.
        var assigned = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        if (!IsOuterBranch(branches[0], locals, assigned))
        {
            return false;
        }

        // Names in the RETURN that are not declared locals, such as parameters, are ignored; every
        // local it reads must have been assigned by some arm, or the fold would read a value no
        // branch supplied.
        return VariableNames(returns[0]).Where(locals.Contains).All(assigned.Contains);
    }

    static IEnumerable<ISqlCompound> TopLevelStatements(TSqlRoutineBody body)
    {
        return Unwrapped(body.Statements);
    }

    /// <summary>
    /// Compound BEGIN...END blocks are flattened into the statements they hold.
    /// </summary>
    static IEnumerable<ISqlCompound> Unwrapped(IEnumerable<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            var inner = statement is TSqlStat tsqlStat ? tsqlStat.Stat : statement;

            if (inner is SqlCompoundStat compound)
            {
                foreach (var nested in Unwrapped(compound.Statements))
                {
                    yield return nested;
                }

                continue;
            }

            if (inner is ISqlCompound direct)
            {
                yield return direct;
            }
        }
    }

    static bool IsOuterBranch(SqlBaseIf branch, HashSet<string> locals, HashSet<string> assigned)
    {
        // An ELSE IF chain would add a third arm that the two-level fold has no slot for, so any
        // ElseIf rejects the shape.
        if (branch.ElseIf.Count > 0 || ReadsLocal(branch.ConditionalExpression, locals))
        {
            return false;
        }

        // A missing ELSE yields only the THEN arm, so an IF without ELSE still passes when that
        // single arm holds a nested IF.
        return Arms(branch).All(arm =>
            IsSingleStatement(arm, out var only) &&
            only is SqlBaseIf nested &&
            IsInnerBranch(nested, locals, assigned));
    }

    static bool IsInnerBranch(SqlBaseIf branch, HashSet<string> locals, HashSet<string> assigned)
    {
        if (branch.ElseIf.Count > 0 || ReadsLocal(branch.ConditionalExpression, locals))
        {
            return false;
        }

        // Each arm must be exactly one assignment after flattening; an empty arm or two statements
        // fail in IsSingleStatement.
        return Arms(branch).All(arm =>
            IsSingleStatement(arm, out var only) &&
            only is not null &&
            IsAssignment(only, locals, assigned));
    }

    static IEnumerable<IEnumerable<ISqlStatement>> Arms(SqlBaseIf branch)
    {
        yield return branch.Statements;

        if (branch.Else.HasValue)
        {
            yield return branch.Else.Value!.Statements;
        }
    }

    static bool IsSingleStatement(IEnumerable<ISqlStatement> arm, out ISqlCompound? only)
    {
        // Counting after flattening means `BEGIN SET @x = 1 END` is one statement, while an empty
        // block counts as zero and fails.
        var statements = Unwrapped(arm).ToList();
        if (statements.Count != 1)
        {
            only = null;
            return false;
        }

        only = statements[0];
        return true;
    }

    /// <summary>
    /// `SET @x = &lt;expr&gt;` and clause-less `SELECT @x = &lt;expr&gt;`, whose value
    /// reads no declared local.
    /// </summary>
    static bool IsAssignment(ISqlCompound statement, HashSet<string> locals, HashSet<string> assigned)
    {
        // A SET with no expression has nothing to fold into a branch value, so it falls through
        // and is rejected.
        if (statement is TSqlSetLocalVariableStatement { Expr.HasValue: true } set)
        {
            if (ReadsLocal(set.Expr.Value!, locals))
            {
                return false;
            }

            assigned.Add(NameOf(set.VariableName));
            return true;
        }

        if (statement is SqlSelect { SelectBody.Columns.Count: 1 } select &&
            select.SelectBody.Columns.First is TSqlLocalVariableAssignExpression assign)
        {
            // Any FROM, WHERE or other clause would turn the assignment into a row read, so only a
            // bare `SELECT @x = expr` qualifies.
            if (select.SelectBody.SelectBodyClauses.Any() || ReadsLocal(assign.Expression, locals))
            {
                return false;
            }

            assigned.Add(NameOf(assign.Variable));
            return true;
        }

        return false;
    }

    static HashSet<string> DeclaredLocals(TSqlRoutineBody body)
    {
        var locals = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var declare in body.Descendants(false).OfType<SqlLocalVariableDeclare>())
        {
            foreach (var name in declare.VariablesNames.Names)
            {
                locals.Add(name.GetName(NameFormat.IdPart));
            }
        }

        return locals;
    }

    /// <summary>
    /// Declarations arrive as SqlDeclareStatement statements; only those whose items all
    /// lack an initializer pass through the fold as inert bindings.
    /// </summary>
    static bool IsValuelessDeclare(ISqlCompound statement)
    {
        // A DECLARE with no value is not valueless here; it must carry items and every one must
        // lack an initializer, so `DECLARE @a INT = 1, @b INT` fails.
        return statement is SqlDeclareStatement { Value.HasValue: true } declare &&
               declare.Value!.Value!.GetDeclarationItems().All(item =>
                   Declared(item) is SqlLocalVariableDeclare { AssignExpression.HasValue: false });
    }

    static object? Declared(ISqlDeclarationItem item)
    {
        // Items followed by a semicolon arrive wrapped, so the inner item is compared instead.
        return item is SqlDeclarationItemWithSemiColon withSemiColon ? withSemiColon.Item : item;
    }

    static bool ReadsLocal(ICompound? node, HashSet<string> locals)
    {
        return VariableNames(node).Any(locals.Contains);
    }

    static IEnumerable<string> VariableNames(ICompound? node)
    {
        // Descendants does not include the node itself, so a condition or value that is just `@x`
        // is checked here.
        if (node is TSqlAtNameExpr selfRead)
        {
            yield return NameOf(selfRead);
        }

        foreach (var descendant in node.Descendants(false).OfType<TSqlAtNameExpr>())
        {
            yield return NameOf(descendant);
        }
    }

    static string NameOf(ICompound? variable)
    {
        // A node that is not a name yields an empty string, which never matches a declared local.
        return variable is ISqlName name ? name.GetName(NameFormat.IdPart) : string.Empty;
    }
}
