/*
 * Turns the write assignments of a DML statement into assignment records keyed by a qualified
 * table. FromStatement rewrites parameter markers, parses the SQL and makes one walk over the
 * tree. That walk sends each INSERT body to AddInsert and each UPDATE statement to AddUpdate,
 * which goes on to FromSetClause. Every value then goes through Assignment, which labels it as a
 * literal, a parameter, a column name or printed text. All callbacks append to one list, which is
 * returned in visit order.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
///     Reads each write assignment a DML statement makes: the <c>INSERT</c> row pairing column ←
///     value, and each <c>UPDATE</c> <c>SET</c> column ← value. Values that are neither a literal,
///     a parameter nor a column name are pretty-printed rather than hand-spliced.
/// </summary>
public sealed class SsisDmlAssignmentReader
{
    /// <summary>
    /// Consulted first in Assignment, so a value that has literal text is labelled a literal before
    /// any other check.
    /// </summary>
    readonly TestbedLiteralText literalText = new();

    /// <summary>
    /// Every positional marker is recorded as this one text, so its index is not kept.
    /// </summary>
    const string ParameterMarker = "?";

    /// <summary>Every write assignment in a DML statement, with the table qualified by the given database.</summary>
    public IReadOnlyList<AssignmentRecord> FromStatement(
        string sql,
        IEtlEmbeddedSqlParser parser,
        SqlSymbolKeyFactory keyFactory,
        string database = null)
    {
        // Blank SQL and a failed parse both give an empty list, never null.
        if (string.IsNullOrWhiteSpace(sql))
            return System.Array.Empty<AssignmentRecord>();
        var script = parser.Parse(OleDbCommandSqlAnalyzer.ReplaceParameterMarkers(sql));
        if (script is null)
            return System.Array.Empty<AssignmentRecord>();

        var assignments = new List<AssignmentRecord>();
        var searcher = new Searcher();
        // Both specs are joined with |, so one walk handles inserts and updates together, and both
        // append to the same list.
        searcher.Spec = Spec.New<SqlInsertIntoBody>(insert => AddInsert(insert, keyFactory, database, assignments))
            | Spec.New<SqlUpdateStatement>(update => AddUpdate(update, keyFactory, database, assignments));
        searcher.Execute(script.Root);
        return assignments;
    }

    /// <summary>The write assignments built from a parsed SET-assignment list.</summary>
    public IReadOnlyList<AssignmentRecord> FromSetClause(
        string table,
        IReadOnlyList<(string Column, SqlExpr Value, ISqlColumnAssignment Compound)> setAssignments,
        SqlSymbolKeyFactory keyFactory,
        string database = null)
    {
        var assignments = new List<AssignmentRecord>();
        var key = TableKey(table, database, keyFactory);
        if (key is null)
            return assignments;

        // A plain value takes precedence, and the compound form is used only when the value is
        // null; an entry with both null adds nothing.
        foreach (var (column, value, compound) in setAssignments)
        {
            if (value is not null)
                assignments.Add(Assignment(key, column, value));
            else if (compound is not null)
                assignments.Add(CompoundAssignment(key, column, compound));
        }
        return assignments;
    }

    static string TableOf(ISqlName name)
        => name?.GetName(NameFormat.Text);

    static string TableKey(string table, string database, SqlSymbolKeyFactory keyFactory)
    {
        // A null key makes every caller add nothing for this statement.
        if (string.IsNullOrWhiteSpace(table))
            return null;

        var qualified = EtlTableIdentity.QualifyWithDatabase(table, database);
        return EtlEmbeddedSqlReader.IdentifierKey(qualified, keyFactory);
    }

    /// <summary>A positional marker the cleanup normalised, or a named variable; null otherwise.</summary>
    static string ParameterOf(SqlExpr value)
    {
        if (OleDbCommandSqlAnalyzer.TryGetParameterIndex(value, out _))
            return ParameterMarker;
        // A name starting with '@' is a named variable and is kept as written, such as @Qty; any
        // other name gives null and is then handled as a column by Assignment.
        return value is ISqlName n && n.GetName(NameFormat.Text) is { } text && text.StartsWith('@') ? text : null;
    }

    void AddInsert(
        SqlInsertIntoBody insert,
        SqlSymbolKeyFactory keyFactory,
        string database,
        List<AssignmentRecord> assignments)
    {
        // Only a named target can be keyed; any other insertion target adds nothing.
        if (insert.InsertionTarget is not SqlInsertionTargetName targetName)
            return;
        var key = TableKey(TableOf(targetName.GetName()), database, keyFactory);
        var columns = insert.GetInsertColumnList();
        if (key is null || columns is null)
            return;

        var columnList = columns.ToList();
        // Each parenthesized VALUES tuple is paired with the column list as its own row; rows of
        // any other shape are skipped.
        if (insert.InsertBody.HasValue && insert.InsertBody.Value is TSqlInsertIntoValues values)
        {
            foreach (var row in values.RowList)
            {
                if (row is SqlParenthesizedExpr { Expr: var rowExpr })
                    AddRow(key, columnList, rowExpr.ToList(), assignments);
            }
        }
        else if (insert.GetInsertSourceQuery() is SqlSelect { SelectBody: { } selectBody })
        {
            // A SELECT source forms a single row from its select list, with aliases unwrapped, so
            // in SELECT a AS x the value is a and not x.
            var rowValues = new List<SqlExpr>();
            foreach (var select in selectBody.Columns)
            {
                rowValues.Add(select is ISqlColumnAlias aliased ? aliased.GetExpression() : select);
            }
            AddRow(key, columnList, rowValues, assignments);
        }
    }

    void AddRow(
        string table,
        IReadOnlyList<SqlExpr> columns,
        IReadOnlyList<SqlExpr> values,
        List<AssignmentRecord> assignments)
    {
        // Lists of unequal length add nothing, for example INSERT INTO t (a, b) VALUES (1),
        // because positional pairing would misalign.
        if (columns.Count != values.Count)
            return;
        for (var i = 0; i < columns.Count; i++)
        {
            // A column that is not a name, or whose name is empty, is skipped without shifting i,
            // so later columns still pair with their own values.
            if (columns[i] is not ISqlName columnName || columnName.GetName(NameFormat.Text) is not { } name || name.Length == 0)
                continue;
            assignments.Add(Assignment(table, OleDbCommandSqlAnalyzer.CleanIdentifier(name), values[i]));
        }
    }

    void AddUpdate(
        SqlUpdateStatement update,
        SqlSymbolKeyFactory keyFactory,
        string database,
        List<AssignmentRecord> assignments)
    {
        // An UPDATE whose target table cannot be found adds nothing.
        if (OleDbCommandSqlAnalyzer.UpdatedTable(update) is not { } table)
            return;
        assignments.AddRange(FromSetClause(TableOf(table), OleDbCommandSqlAnalyzer.GetSetAssignments(update), keyFactory, database));
    }

    AssignmentRecord Assignment(string table, string column, SqlExpr value)
    {
        // The checks run in order: literal, parameter, then column name. Because @x is also a
        // name, testing parameters first keeps it a parameter. The last fallback sets no
        // ValueKind.
        if (literalText.Of(value) is { } literal)
            return new AssignmentRecord(table, column, literal) { ValueKind = "literal" };
        if (ParameterOf(value) is { } parameter)
            return new AssignmentRecord(table, column, parameter) { ValueKind = "parameter_expression" };
        // The pattern needs at least one part; the parts are joined with dots, as in s.Amount.
        if (value is ISqlName name && OleDbCommandSqlAnalyzer.NameParts(name) is [_, ..] parts)
            return new AssignmentRecord(table, column, string.Join('.', parts)) { ValueKind = "column_expression" };
        return new AssignmentRecord(table, column, NodePrinter.PrettyPrint(value)?.Trim() ?? string.Empty);
    }

    AssignmentRecord CompoundAssignment(string table, string column, ISqlColumnAssignment compound)
    {
        // The right side is labelled through Assignment, but only its text is kept, prefixed by
        // the operator and a space; with an operator += and value 1 this gives "+= 1".
        var right = Assignment(table, column, compound.GetAssignedValue()).Value;
        return new AssignmentRecord(table, column, compound.GetCompoundOperator() + " " + right)
        {
            ValueKind = "compound_assignment"
        };
    }
}
