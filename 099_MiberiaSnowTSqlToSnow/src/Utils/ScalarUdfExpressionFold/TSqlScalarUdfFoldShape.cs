using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// Reads a scalar function body into fold steps; every reader here returns null rather than a
/// partial result, so one unreadable statement declines the whole body.
/// </summary>
public static class TSqlScalarUdfFoldShape
{
    /// <summary>
    /// Reads one body's statements one step at a time as a sequence of write, guard, guarded-write
    /// and return steps, or null on a construct the fold cannot read: the whole fold runs or does
    /// not, so a shape it cannot decide returns nothing rather than a partial reading. Statements
    /// that fill one of the given table variables pass unread, and guarded writes are read only
    /// when asked for.
    /// </summary>
    public static List<TSqlScalarUdfFoldStep>? ReadSteps(
        TSqlRoutineBody? body,
        bool readsGuardedWrites = false,
        IReadOnlySet<string>? splitFilledVariables = null)
    {
        // A body with no statement list to read is declined outright, before any flattening.
        var statements = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body);
        return statements is null
            ? null
            : Read(statements.FlattenBlocks().ToList(), readsGuardedWrites, splitFilledVariables);
    }

    /// <summary>
    /// The cursor over a body's flattened statements. Only the body's last statement may close the
    /// scan; reaching the end without a closing return leaves the body undecided.
    /// </summary>
    private static List<TSqlScalarUdfFoldStep>? Read(
        List<ISqlStatement> statements,
        bool readsGuardedWrites = false,
        IReadOnlySet<string>? splitFilledVariables = null)
    {
        var steps = new List<TSqlScalarUdfFoldStep>();
        for (var index = 0; index < statements.Count; index++)
        {
            // Only the last statement may close the scan, so writes and select writes are accepted
            // strictly before it and a final return only at it.
            var isLast = index == statements.Count - 1;
            // A table variable fill is skipped only mid-body; as the last statement it falls
            // through to the switch and is declined, since it cannot close the scan.
            if (!isLast && IsSplitFillStatement(statements[index], splitFilledVariables))
                continue;
            switch (statements[index])
            {
                // A typed variable declaration is kept as a write of each declared name, with its
                // initialiser when it has one.
                case SqlDeclareStatement declare when !isLast:
                    if (!ReadDeclare(declare, steps))
                        return null;
                    break;
                case TSqlSetLocalVariableStatement set when !isLast && IsPlainAssignment(set):
                    steps.Add(new TSqlScalarUdfFoldStep
                    {
                        Kind = TSqlScalarUdfFoldStepKind.Write,
                        Variable = set.VariableName.GetName(),
                        Value = set.Expr.Value,
                    });
                    break;
                // These arms precede the guard arm so an IF whose arm assigns is taken as a
                // guarded write first; an IF that does not read as one falls through to be tried
                // as a returning guard.
                case var _ when readsGuardedWrites && !isLast
                    && statements[index] is SqlBaseIf guardedWrites && ReadGuardedWrite(guardedWrites) is { } written:
                    steps.Add(written);
                    break;
                case var _ when readsGuardedWrites && !isLast
                    && statements[index] is SqlSelect selected && ReadSelectWrite(selected) is { } selectWrite:
                    steps.Add(selectWrite);
                    break;
                // An IF with an elseif chain matches no arm and lands in the default, declining
                // the body.
                case SqlBaseIf { ElseIf.Count: 0 } guard:
                    if (!ReadGuard(guard, isLast, steps))
                        return null;
                    // Mid-body a guard adds one step and the scan goes on; as the last statement
                    // its else return has been added and the steps are complete.
                    if (!isLast)
                        continue;
                    return steps;
                // The tail's final return closes the scan; anywhere else, or a return the fold
                // cannot read, leaves the whole body undecided.
                case SqlReturnStatement { } return_ when isLast
                    && ReturnedValue(return_) is { } accepted:
                    steps.Add(new TSqlScalarUdfFoldStep
                        { Kind = TSqlScalarUdfFoldStepKind.Return, Value = accepted });
                    return steps;
                default:
                    return null;
            }
        }
        // Running off the end means no statement closed the scan, for example an empty body or one
        // ending in a write.
        return null;
    }

    /// <summary>
    /// One guarded write of a variable: an arm that assigns it, alone or paired with an else that
    /// assigns the same variable. An elseif chain, or an else that writes something else, is not it.
    /// </summary>
    private static TSqlScalarUdfFoldStep? ReadGuardedWrite(SqlBaseIf if_)
    {
        // Both arms must be a single plain SET of the same variable; otherwise this returns null
        // and the caller tries the IF as a returning guard instead.
        if (if_.ElseIf.Count > 0
            || SetOfArm(if_.Statements) is not { } arm)
            return null;
        var variable = arm.VariableName.GetName();
        SqlExpr? unchanged = null;
        if (if_.Else.HasValue)
        {
            // Variable names are matched case-insensitively, so SET @V in one arm and SET @v in
            // the other count as one write.
            if (SetOfArm(if_.Else.Value.Statements) is not { } reverted
                || !SameVariable(variable, reverted.VariableName.GetName()))
                return null;
            unchanged = reverted.Expr.Value;
        }
        return new TSqlScalarUdfFoldStep
        {
            Kind = TSqlScalarUdfFoldStepKind.GuardedWrite,
            Variable = variable,
            Target = arm.VariableName,
            Condition = if_.ConditionalExpression,
            Value = arm.Expr.Value,
            ElseValue = unchanged,
        };
    }

    /// <summary>
    /// The single plain assignment an arm makes, or null. A compound assignment reads the
    /// variable, so it is not a write the fold can expose as one.
    /// </summary>
    private static TSqlSetLocalVariableStatement? SetOfArm(IEnumerable<ISqlStatement> statements)
    {
        var flat = statements.FlattenBlocks().ToList();
        return flat.Count == 1 && flat[0] is TSqlSetLocalVariableStatement set && IsPlainAssignment(set)
            ? set
            : null;
    }

    /// <summary>
    /// A SELECT @variable = expression write: either a plain assignment select without any clause,
    /// or, when it has a FROM, a write guarded on the select yielding a row.
    /// </summary>
    private static TSqlScalarUdfFoldStep? ReadSelectWrite(SqlSelect select)
    {
        var body = select.SelectBody;
        // Exactly one column, a plain @variable = expression, with no leading select options;
        // SELECT @a = 1, @b = 2 is declined.
        if (body.Columns.Count != 1
            || body.Columns.First is not TSqlLocalVariableAssignExpression assignment
            || assignment.Variable is not TSqlAtNameExpr variable
            || assignment.Operator.Kind != Operator.Assignment
            || body.StartOptions.Count > 0)
            return null;

        // Without FROM, any other clause would make the assignment depend on rows that do not
        // exist, so it is declined rather than read as an unconditional write.
        return body.FromClause is not null
            ? ReadRowGuardedSelectWrite(select, variable, assignment.Expression)
            : body.WhereClause is not null
                || body.GroupByClause is not null
                || body.HavingClause is not null
                || body.OrderByClause is not null
                || body.LimitClause is not null
                || body.IntoClause is not null
                ? null
                : new TSqlScalarUdfFoldStep
                {
                    Kind = TSqlScalarUdfFoldStepKind.Write,
                    Variable = variable.GetName(),
                    Value = assignment.Expression,
                };
    }

    private static TSqlScalarUdfFoldStep? ReadRowGuardedSelectWrite(
        SqlSelect select,
        TSqlAtNameExpr variable,
        SqlExpr value)
    {
        var body = select.SelectBody;
        var name = variable.GetName();
        // Ordering, offset and fetch would change which row is picked, so only FROM plus at most
        // one WHERE is kept.
        if (select.OrderBy.HasValue
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue
            || !body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause)
            || body.SelectBodyClauses.OfType<SqlWhereClause>().Count() > 1
            || !IsRowIndependentValue(value, name)
            || body.SelectBodyClauses.Any(clause => ReadsVariable(clause, name)))
            return null;

        // The guard only asks whether a row exists, so its select list is the constant 1 over the
        // original FROM and WHERE clauses.
        var columns = new SqlExpr[]
        {
            Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Integer)),
        };
        var guardQuery = Sql.Select(
            Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(columns),
                body.SelectBodyClauses));
        return new TSqlScalarUdfFoldStep
        {
            Kind = TSqlScalarUdfFoldStepKind.GuardedWrite,
            Variable = name,
            Target = variable,
            // The write takes place only when the select's FROM and WHERE yield a row.
            Condition = Sql.ExistsPredicate(Sql.SubQuery(guardQuery, true, true)),
            Value = value,
        };
    }

    /// <summary>
    /// Only literals or a different variable count as row-independent; a column reference or the
    /// target variable itself does not.
    /// </summary>
    private static bool IsRowIndependentValue(SqlExpr value, string variable) =>
        value is SqlLiteralExpr or SqlNLiteralExpr
        || value is TSqlAtNameExpr name
            && !SameVariable(name.GetName(), variable);

    private static bool ReadsVariable(SqlSelectBodyClause clause, string variable) =>
        clause.DescendentCompounds(false).OfType<TSqlAtNameExpr>()
            .Any(read => SameVariable(read.GetName(), variable));

    /// <summary>
    /// Compares two body variable names case-insensitively. Transact
    /// treats <c>@V</c> and <c>@v</c> as one name.
    /// </summary>
    public static bool SameVariable(string? left, string? right) =>
        string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether a statement inserts into or declares one of the given table variables.
    /// </summary>
    private static bool IsSplitFillStatement(
        ISqlStatement statement,
        IReadOnlySet<string>? splitFilledVariables)
    {
        // With no table variables given, nothing is skipped and every statement is read.
        if (splitFilledVariables is null || splitFilledVariables.Count == 0)
            return false;
        var filled = statement switch
        {
            SqlInsertStatement insert => TSqlTableVariableConstantFill.TargetVariable(insert),
            SqlDeclareStatement declare => TSqlTableVariableSplitFill.SingleTableVariableName(declare),
            _ => null,
        };
        return filled is not null && splitFilledVariables.Contains(filled);
    }

    /// <summary>
    /// Whether a SET assigns a value with a plain assignment rather than a compound one; a compound
    /// assignment reads the variable it writes, so the fold cannot treat it as a plain write.
    /// </summary>
    private static bool IsPlainAssignment(TSqlSetLocalVariableStatement set)
        => set.Expr.HasValue
            && (!set.Operator.HasValue || set.Operator.Value.Kind == Operator.Assignment);

    /// <summary>
    /// Reads a guard whose arm returns: mid-body it must have no else, and as the body's last
    /// statement its else must return too, which closes the scan.
    /// </summary>
    private static bool ReadGuard(
        SqlBaseIf if_,
        bool isLast,
        List<TSqlScalarUdfFoldStep> steps)
    {
        if (ReturnedValueOfArm(if_.Statements) is not { } guarded)
            return false;
        steps.Add(new TSqlScalarUdfFoldStep
        {
            Kind = TSqlScalarUdfFoldStepKind.Guard,
            Condition = if_.ConditionalExpression,
            Value = guarded,
        });

        // Mid-body a guard with an else would make the rest of the body unreachable on one side,
        // so only a guard without else may continue.
        if (!isLast)
            return !if_.Else.HasValue;
        // As the last statement the else must be a single return of a readable value, supplying
        // the final Return step; a missing else declines the body.
        if (if_.Else.HasValue && ReturnedValueOfArm(if_.Else.Value.Statements) is { } unguarded)
        {
            steps.Add(new TSqlScalarUdfFoldStep
                { Kind = TSqlScalarUdfFoldStepKind.Return, Value = unguarded });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads a declaration as one write per declared name, of its initialiser or of nothing. A
    /// declaration without a data type, or one initialiser shared by several names, declines the body.
    /// </summary>
    private static bool ReadDeclare(SqlDeclareStatement declare, List<TSqlScalarUdfFoldStep> steps)
    {
        // A declaration with no item list is declined rather than read as writing nothing.
        if (!declare.Value.HasValue)
            return false;
        foreach (var item in declare.Value.Value.GetDeclarationItems())
        {
            // An item wrapped with its semicolon is unwrapped so it reads like a bare item.
            var statement = item is SqlDeclarationItemWithSemiColon { Item: var inner } ? inner : item;
            if (statement is not SqlLocalVariableDeclare { DataType.HasValue: true } declared)
                return false;

            var names = declared.VariablesNames.Names.ToList();
            SqlExpr? value = null;
            if (declared.AssignExpression.HasValue)
            {
                // DECLARE @a, @b INT = 1 is declined: one initialiser shared by several names is
                // not read as separate writes.
                if (names.Count != 1 || declared.AssignExpression.Value.Value is not SqlExpr single)
                    return false;
                value = single;
            }
            // A declaration without initialiser still yields a write with a null value, one per
            // name, so each variable is introduced in source order.
            foreach (var name in names)
                steps.Add(new TSqlScalarUdfFoldStep
                {
                    Kind = TSqlScalarUdfFoldStepKind.Write,
                    Variable = name.GetName(),
                    Value = value,
                });
        }
        return true;
    }

    /// <summary>
    /// The value an arm returns, or null when the arm is not a single return. Blocks are
    /// flattened, so a wrapped arm still reads as its statements.
    /// </summary>
    private static SqlExpr? ReturnedValueOfArm(IEnumerable<ISqlStatement> statements) =>
        statements.FlattenBlocks().ToList() is [SqlReturnStatement return_]
            ? ReturnedValue(return_)
            : null;

    /// <summary>
    /// The expression a return gives, or null: a return with no value leaves the body undecided,
    /// and so does <c>RETURN (subquery)</c>.
    /// </summary>
    private static SqlExpr? ReturnedValue(SqlReturnStatement return_)
    {
        // A subquery return is declined even though it is an expression.
        if (return_.ReturnValue.HasValue
            && return_.ReturnValue.Value is SqlExpr value and not SqlSubQuery)
            return value;

        return null;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
