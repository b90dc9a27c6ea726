using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
    // Extracts the shape of a parsed `INSERT … ON CONFLICT … DO UPDATE SET …`
    // statement: the target, optional alias, column list, VALUES rows, conflict
    // target and SET assignments. It exposes exactly the facts needed to recover
    // the ON CONFLICT shape -- a VALUES-based insert into a plain relation that
    // conflicts on a known set of columns with a DO UPDATE action -- so the
    // MERGE builder can rebuild an equivalent statement.
    public sealed class PgInsertOnConflictShape
    {
        public const string Asterisk = "*";
        const string DefaultKeyword = "DEFAULT";

        PgInsertOnConflictShape(PgInsertIntoBody body,
                                SqlName target,
                                SqlAsCorrelationName alias,
                                IReadOnlyList<SqlSingleNameExpr> columns,
                                IReadOnlyList<IReadOnlyList<SqlExpr>> rows,
                                ISqlQuery query,
                                IReadOnlyList<SqlSingleNameExpr> conflictColumns,
                                SqlName constraintName,
                                IReadOnlyList<SqlEql> assignments,
                                SqlExpr updateCondition)
        {
            Body = body;
            Target = target;
            Alias = alias;
            Columns = columns;
            Rows = rows;
            Query = query;
            ConflictColumns = conflictColumns;
            ConstraintName = constraintName;
            Assignments = assignments;
            UpdateCondition = updateCondition;
        }

        public PgInsertIntoBody Body { get; }

        // The insert-target relation as written in the statement.
        public SqlName Target { get; }

        // The optional `AS tableParameter` correlation name (null when absent).
        public SqlAsCorrelationName Alias { get; }

        // The explicit column list (null when the statement has none).
        public IReadOnlyList<SqlSingleNameExpr> Columns { get; }

        // Each VALUES row (one expression list per row).
        public IReadOnlyList<IReadOnlyList<SqlExpr>> Rows { get; }

        // The row source when the insert body is a sub-query; null when the body
        // is a VALUES constructor.
        public ISqlQuery Query { get; }

        // The conflict-target columns (null when ConstraintName is set).
        public IReadOnlyList<SqlSingleNameExpr> ConflictColumns { get; }

        // The conflict constraint name, when the target is `ON CONSTRAINT name`.
        public SqlName ConstraintName { get; }

        // The DO UPDATE set assignments expressed as equality binary operations.
        public IReadOnlyList<SqlEql> Assignments { get; }

        // The optional WHERE clause of the DO UPDATE action.
        public SqlExpr UpdateCondition { get; }

        // Arity of the VALUES-based branch: the VALUES row arity when Rows is set,
        // or the column count of a plain (star-free) sub-query body; null when the
        // insert has no analyzable row source.
        public int? RowArity
        {
            get
            {
                // Read only returns Rows when ReadRows found at least one row, so Rows[0] always
                // exists here, and every row shares its arity.
                if (Rows != null)
                    return Rows[0].Count;

                if (Query is SqlSelect select &&
                    select.SelectBody is { } selectBody)
                {
                    var columns = selectBody.Columns;
                    // A star column would need a schema lookup to count, so the arity is unknown
                    // rather than guessed.
                    return columns.Any(IsStar) ? null : columns.Count;
                }

                return null;
            }
        }

        // Reads the ON CONFLICT shape from a parsed INSERT statement, or returns
        // null when the statement is not the VALUES-into-a-relation, DO-UPDATE
        // shape this helper understands (including a shape it cannot see, such as
        // a partially parsed statement).
        public static PgInsertOnConflictShape Read(SqlInsertStatement statement)
        {
            // Only a plain INSERT start keyword is accepted, and error nodes are rejected so a
            // partial parse never yields a shape.
            if (statement.IsError || !(statement.InsertStart is SqlInsertStartKeyword))
                return null;
            // A RETURNING clause has no MERGE counterpart, so its presence rejects the statement.
            if (!(statement.Body is PgInsertIntoBody { OnConflictClause: { HasValue: true } } body) ||
                body.IsError ||
                body.Returning.HasValue)
                return null;
            if (!(body.InsertionTarget is SqlInsertionTargetName { InsertionTarget: var target }) ||
                !body.InsertBody.HasValue)
                return null;

            var conflict = body.OnConflictClause.Value;
            if (conflict.IsError ||
                !conflict.ConflictTarget.HasValue ||
                conflict.ConflictTarget.Value.IsError)
                return null;

            var on = conflict.ConflictTarget.Value;
            // A conflict target carrying its own WHERE predicate cannot be rebuilt, so it is
            // rejected.
            if (on.Where.HasValue)
                return null;

            IReadOnlyList<SqlSingleNameExpr> conflictColumns = null;
            SqlName constraintName = null;
            // Exactly one of the column list or ON CONSTRAINT must be present; both or neither
            // leaves the conflict key unknown.
            if (on.IndexExpr.HasValue && !on.OnConstraintClause.HasValue)
            {
                conflictColumns = ReadConflictColumns(on.IndexExpr.Value);
                if (conflictColumns == null)
                    return null;
            }
            else if (on.OnConstraintClause.HasValue && !on.IndexExpr.HasValue)
            {
                constraintName = on.OnConstraintClause.Value.ConstraintName?.Name;
                if (constraintName == null)
                    return null;
            }
            else
                return null;

            // The action is read before the row source, so a DO NOTHING or malformed action
            // rejects the statement early.
            if (!TryReadAction(conflict.ConflictAction, out var assignments, out var updateCondition))
                return null;

            IReadOnlyList<IReadOnlyList<SqlExpr>> rows = null;
            ISqlQuery query = null;
            IReadOnlyList<SqlSingleNameExpr> columns;
            switch (body.InsertBody.Value)
            {
                // OVERRIDING and USING clauses are rejected in both branches because the rebuilt
                // statement cannot carry them.
                case SqlInsertValuesConstructor { OverrideClause: { HasValue: false }, UsingClause: { HasValue: false } } rowBody:
                    rows = ReadRows(rowBody.TableValueConstructor);
                    if (rows == null || !TryReadColumns(rowBody.ColumnList, out columns))
                        return null;
                    break;
                case SqlInsertValuesSubQuery { OverrideClause: { HasValue: false }, UsingClause: { HasValue: false } } rowBody
                    when rowBody.QueryExpression != null:
                    query = rowBody.QueryExpression;
                    if (!TryReadColumns(rowBody.ColumnList, out columns))
                        return null;
                    break;
                default:
                    return null;
            }

            // An explicit column list must match the VALUES arity; a sub-query body is not checked
            // here, as its arity may depend on stars.
            if (columns != null && rows != null && rows[0].Count != columns.Count)
                return null;

            SqlAsCorrelationName alias = null;
            if (body.CorrelationName.HasValue)
            {
                alias = body.CorrelationName.Value;
                // An AS with no actual correlation name is rejected rather than treated as no
                // alias.
                if (!alias.CorrelationName.HasValue)
                    return null;
            }

            return new PgInsertOnConflictShape(body, target, alias, columns, rows, query,
                                               conflictColumns, constraintName, assignments,
                                               updateCondition);
        }

        /// <summary>
        /// DEFAULT parses as a bare name, so it is detected by an ordinal case-insensitive text
        /// comparison.
        /// </summary>
        static bool IsDefaultKeyword(SqlExpr expr)
            => expr is SqlSingleNameExpr name &&
               string.Equals(name.GetName(NameFormat.SimpleQualified), DefaultKeyword,
                             System.StringComparison.OrdinalIgnoreCase);

        // True when the column expression is a star reference (`*` or `tbl.*`)
        // that would need a schema lookup to expand into a concrete column list.
        static bool IsStar(SqlExpr column)
            => column is SqlQualifiedAsterisk ||
               (column is SqlSingleNameExpr { Name.Text: Asterisk });

        // Reads a plain comma-separated list of column names used as an
        // ON CONFLICT (target) column list; anything else -- a non-name
        // expression, or a COLLATE modifier on the key -- makes it unusable.
        static IReadOnlyList<SqlSingleNameExpr> ReadConflictColumns(PgIndexExpressionName indexExpression)
        {
            // A COLLATE on the key, or an empty or unparenthesized list, makes the conflict target
            // unusable.
            if (indexExpression.Collate.HasValue ||
                !(indexExpression.IndexExpr is SqlParenthesizedExpr { Expr: { Count: > 0 } columns }))
                return null;

            return ReadSimpleNames(columns);
        }

        // Reads an explicit comma-separated list of plain column names; an absent
        // column list is accepted and yields no columns.
        static bool TryReadColumns(Option<SqlInsertColumnList> columnList,
                                   out IReadOnlyList<SqlSingleNameExpr> columns)
        {
            columns = null;
            // No column list is success with columns left null, which callers read as "use the
            // table's column order".
            if (!columnList.HasValue)
                return true;

            columns = ReadSimpleNames(columnList.Value.ColumnList);
            return columns != null;
        }

        static IReadOnlyList<SqlSingleNameExpr> ReadSimpleNames(IEnumerable<SqlExpr> items)
        {
            var names = new List<SqlSingleNameExpr>();
            foreach (var item in items)
            {
                // Any qualified name, expression or error node rejects the whole list, never a
                // partial one.
                if (!(item is SqlSingleNameExpr name) || name.IsError)
                    return null;

                names.Add(name);
            }

            return names;
        }

        // Reads the VALUES rows; each row is a parenthesized expression list. An
        // explicit DEFAULT value in any row is not expressible as a MERGE value,
        // and the rows must agree in arity.
        static IReadOnlyList<IReadOnlyList<SqlExpr>> ReadRows(
            IEnumerable<SqlExpr> rowExprs)
        {
            var rows = new List<IReadOnlyList<SqlExpr>>();
            foreach (var expr in rowExprs)
            {
                // Every row is checked against the first row's arity, so all rows end up the same
                // width.
                if (!(expr is SqlParenthesizedExpr { Expr: { Count: > 0 } row }) ||
                    expr.IsError ||
                    row.Any(IsDefaultKeyword) ||
                    (rows.Count > 0 && rows[0].Count != row.Count))
                    return null;

                rows.Add(row.ToList());
            }

            // An empty VALUES list yields null, which lets RowArity index row zero safely.
            return rows.Count == 0 ? null : rows;
        }

        static bool TryReadAction(PgConflictAction action,
                                  out IReadOnlyList<SqlEql> assignments,
                                  out SqlExpr updateCondition)
        {
            assignments = null;
            updateCondition = null;
            if (action.IsError)
                return false;

            // The first alternative of the action is treated as the no-update case and rejected;
            // only the update alternative is read.
            var updateStmt = action.Action switch { { HasValue1: true } => null, { } ch => ch.Value2 };
            // An update that names its own target tables does not fit the single-target shape.
            if (updateStmt == null || updateStmt.IsError || updateStmt.TargetTable.Any())
                return false;

            var list = new List<SqlEql>();
            foreach (var set in updateStmt.SetClause.SetClauseList)
            {
                // Each SET item must be a plain `column = value`; DEFAULT as the value is rejected
                // because it cannot be expressed in the rebuilt statement.
                if (!(set is SqlUpdateSetExprElement { Expr: SqlEql { Left: SqlSingleNameExpr } assignment }) ||
                    IsDefaultKeyword(assignment.Right))
                    return false;
                list.Add(assignment);
            }

            foreach (var option in updateStmt.UpdateOptions)
            {
                // Only WHERE options are allowed, and only once; a second WHERE or any other
                // option rejects the action.
                if (!(option is SqlUpdateWhereOption { WhereClause: { } where, } && updateCondition == null))
                    return false;
                updateCondition = where.Condition;
            }

            // A DO UPDATE with no assignments yields no usable update, so it is rejected.
            if (list.Count == 0)
                return false;

            assignments = list;
            return true;
        }
    }
}
