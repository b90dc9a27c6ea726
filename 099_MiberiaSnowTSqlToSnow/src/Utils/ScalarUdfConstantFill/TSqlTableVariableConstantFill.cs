using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;

/// <summary>
/// Recognizes a SQL Server function body that declares a table variable and fills it
/// with a single insert of constant rows:
/// <code>
/// declare @t table(…);
/// insert into @t values (…), (…);
/// </code>
/// It reads the declared columns and the literal rows together.
/// </summary>
public sealed class TSqlTableVariableConstantFill
{
    /// <summary>
    /// All columns declared in the table variable.
    /// </summary>
    private readonly IReadOnlyList<SqlColumnDefinition> declaredColumns;

    /// <summary>
    /// Build a <see cref="TSqlTableVariableConstantFill"/> from its parts.
    /// </summary>
    /// <param name="variableName">The name of the fill variable.</param>
    /// <param name="declaration">The declare statement for this variable.</param>
    /// <param name="insert">The insert statement that populates the fill variable.</param>
    /// <param name="declaredColumns">All columns declared in the table variable.</param>
    /// <param name="columns">Columns written by the insert, in the order they are filled.</param>
    /// <param name="rows">Rows inserted.</param>
    private TSqlTableVariableConstantFill(string variableName,
        SqlLocalVariableDeclare declaration,
        SqlInsertStatement insert,
        IReadOnlyList<SqlColumnDefinition> declaredColumns,
        IReadOnlyList<TSqlTableVariableConstantFillColumn> columns,
        IReadOnlyList<IReadOnlyList<SqlExpr>> rows)
    {
        VariableName = variableName;
        Declaration = declaration;
        Insert = insert;
        this.declaredColumns = declaredColumns;
        // Declared names are compared without regard to case.
        DeclaredColumnNames = declaredColumns.Select(column => column.ColumnName.GetName(NameFormat.NormalizedName))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        Columns = columns;
        Rows = rows;
    }

    public string VariableName { get; }

    public SqlLocalVariableDeclare Declaration { get; }

    public SqlInsertStatement Insert { get; }

    public IReadOnlyList<TSqlTableVariableConstantFillColumn> Columns { get; }

    public IReadOnlyList<IReadOnlyList<SqlExpr>> Rows { get; }

    public IReadOnlySet<string> DeclaredColumnNames { get; }

    #region Recognition

    /// <summary>
    /// Recognizes a table variable filled by a single insert of constant rows in a
    /// function body, where every other statement only reads the filled rows.
    /// </summary>
    /// <param name="function">The create function statement to inspect.</param>
    public static TSqlTableVariableConstantFill? Recognize(SqlCreateFunction function)
    {
        if (function.Body is not { HasValue: true, Value: TSqlRoutineBody body } ||
            TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } statements)
        {
            return null;
        }

        var topLevel = statements.Select(TSqlStatementBlockExtensions.UnwrapStatement).ToList();
        // Only the first insert is taken as the fill. A later insert into the same variable names
        // it through a TSqlAtNameExpr, which ReadsOnlyTheFilledRows rejects.
        var insertIndex = topLevel.FindIndex(statement => statement is SqlInsertStatement);
        if (insertIndex < 0 || topLevel[insertIndex] is not SqlInsertStatement insert)
        {
            return null;
        }

        if (TargetVariable(insert) is not { } variableName ||
            FindDeclaration(topLevel, insertIndex, variableName) is not
            { DeclareStatement: { } declareStatement, Declaration: { } declaration } ||
            Read(declaration, insert) is not { } result)
        {
            return null;
        }

        // Columns the insert does not write would hold defaults, nulls or identity values that the
        // inlined rows do not carry. Any later reference to them has to decline the whole
        // function.
        var uninformedColumns = UnsuppliedColumnNames(result);
        for (var index = 0; index < topLevel.Count; index++)
        {
            if (index == insertIndex || topLevel[index] == declareStatement)
            {
                continue;
            }
            // Every statement other than the declare and the fill must only read the rows.
            // Statements before the insert may not name the variable at all, since it is still
            // empty there.
            if (topLevel[index] is not Compound compound ||
                !ReadsOnlyTheFilledRows(compound, variableName, uninformedColumns, index > insertIndex))
            {
                return null;
            }
        }

        return result;
    }

    /// <summary>
    /// Reads the declared columns and inserted rows from a declare and insert
    /// statement pair. Returns <see langword="null"/> when the pair contains
    /// anything that cannot be converted to Snowflake inline constants without
    /// changing SQL Server behavior.
    /// </summary>
    public static TSqlTableVariableConstantFill? Read(SqlLocalVariableDeclare declaration,
        SqlInsertStatement insert)
    {
        // The declare must name exactly one variable with no initial assignment, and its type must
        // be an inline table type.
        if (declaration.VariablesNames.Names.ToList() is [{ } variableName] &&
            declaration.AssignExpression is { HasValue: false } &&
            declaration.DataType is { HasValue: true, Value: SqlDataTypeAttribute { DataType: SqlTableType { Elements: SqlTableTypeColumnDefinition { ColumnDefintionList: var table } } } } &&
            ReadTableColumns(table) is { } tableColumns &&
            insert.Body is TSqlInsertBodyStatement
            {
                // Top, output clauses, default values and table hints would change which rows are
                // stored or add side effects, so all of them are declined.
                Top.HasValue: false,
                OutputClause.HasValue: false,
                IntoBody: TSqlInsertIntoBodyStatement
                {
                    OutputClause.HasValue: false,
                    DefaultValues.HasValue: false,
                    WithTableHint.HasValue: false,
                    InsertBody: { HasValue: true, Value: TSqlInsertIntoValues { RowList: var rowList } },
                } into,
            } &&
            ReadInsertColumns(tableColumns, into) is { Count: > 0 } supplied)
        {
            // Maps each supplied column, taken in declaration order, to its position in the
            // insert's value lists. For example, with table(a, b, c) and insert (c, a) values (3,
            // 1), supplied is [c, a], the filtered declaration order is [a, c], and the positions
            // are [1, 0].
            var suppliedPositions = tableColumns
                .FindAll(supplied.Contains)
                .Select(column => supplied.IndexOf(column)).ToList();
            var rows = new List<IReadOnlyList<SqlExpr>>();
            foreach (var item in rowList)
            {
                if (item is not SqlParenthesizedExpr
                    {
                        Expr: var rowExpr,
                    } ||
                    rowExpr.ToList() is not { } rowValues ||
                    rowValues.Count != supplied.Count)
                {
                    return null;
                }

                for (var index = 0; index < supplied.Count; index++)
                {
                    if (!StoresWithoutError(supplied[index], rowValues[index]))
                    {
                        return null;
                    }
                }

                // Rows are stored in declaration order, not insert order, so each value lines up
                // with the same index in Columns built below. In the example above the stored row
                // is [1, 3].
                rows.Add(suppliedPositions.Select(position => rowValues[position]).ToList());
            }
            // An insert with no rows is declined, so Rows always holds at least one row.
            if (rows.Count == 0)
            {
                return null;
            }

            var columns = tableColumns.FindAll(supplied.Contains)
                .Select(column => new TSqlTableVariableConstantFillColumn(column.ColumnName, column.ColumnType.Value))
                .ToList();
            return new TSqlTableVariableConstantFill(
                TSqlParameterNameUtils.NormalizeDeclaration(variableName),
                declaration, insert, tableColumns, columns, rows);
        }
        return null;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The normalized variable name the insert into a table variable writes to,
    /// or <see langword="null"/> when the insert is not into one.
    /// </summary>
    public static string? TargetVariable(SqlInsertStatement insert)
    {
        if (insert.Body is TSqlInsertBodyStatement { IntoBody: TSqlInsertIntoBodyStatement
            {
                InsertionTarget: TSqlInsertionTargetVariable { AtNameExpr: TSqlAtNameExpr atNameExpr },
            } })
        {
            return TSqlParameterNameUtils.NormalizeDeclaration(atNameExpr.Name.Text);
        }
        return null;
    }

    /// <summary>
    /// The <c>declare</c> statement that declares a variable, with the declared
    /// variable itself, searching from the start so the first declaration wins.
    /// </summary>
    private static (SqlDeclareStatement? DeclareStatement, SqlLocalVariableDeclare? Declaration)?
        FindDeclaration(List<ISqlStatement> topLevel, int insertIndex, string variableName)
    {
        // The search stops at the insert, so a declaration that appears after the fill never
        // matches.
        for (var index = 0; index < insertIndex; index++)
        {
            if (topLevel[index] is SqlDeclareStatement
                {
                    Value: { HasValue: true, Value: var declareBody },
                } declareStatement)
            {
                foreach (var item in declareBody.GetDeclarationItems())
                {
                    var declared = item is SqlDeclarationItemWithSemiColon withSemiColon
                        ? withSemiColon.Item
                        : item;
                    if (declared is SqlLocalVariableDeclare localVariableDeclare &&
                        localVariableDeclare.VariablesNames.Names.Any(name =>
                            TSqlParameterNameUtils.NormalizeDeclaration(name) == variableName))
                    {
                        return (declareStatement, localVariableDeclare);
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The columns of a <c>table(…)</c> type, in declaration order, or
    /// <see langword="null"/> when anything about the table type cannot be
    /// reproduced exactly.
    /// </summary>
    private static List<SqlColumnDefinition>? ReadTableColumns(SqlTableElementList elements)
    {
        var columns = new List<SqlColumnDefinition>();
        foreach (var element in elements.TableElements)
        {
            if (element is not SqlColumnDefinition
                {
                    ColumnType: { HasValue: true },
                } column ||
                column.ColumnOptions.All(option =>
                    option is SqlIdentityColumnOption or SqlDefaultColumnConstraint or SqlNullColumnConstraint) is not true)
            {
                return null;
            }
            columns.Add(column);
        }
        return columns;
    }

    /// <summary>
    /// The table columns an insert writes to, in the order its value lists use,
    /// or <see langword="null"/> when a listed column is unknown or repeated.
    /// </summary>
    private static List<SqlColumnDefinition>? ReadInsertColumns(List<SqlColumnDefinition> tableColumns, TSqlInsertIntoBodyStatement into)
    {
        // Without a column list, SQL Server fills every non-identity column in declaration order,
        // so identity columns are left out here.
        if (into.ColumnList is not { HasValue: true } columnList)
        {
            return tableColumns.FindAll(column => !IsIdentity(column));
        }

        var columns = new List<SqlColumnDefinition>();
        foreach (var item in columnList.Value.Expr)
        {
            if (item is not TSqlSingleNameExpr single ||
                tableColumns.Find(candidate =>
                    TSqlParameterNameUtils.Normalize(candidate.ColumnName) ==
                    TSqlParameterNameUtils.Normalize(single.Name.Text)) is not { } column ||
                IsIdentity(column) || columns.Contains(column))
            {
                return null;
            }
            columns.Add(column);
        }
        return columns;
    }

    private static bool IsIdentity(SqlColumnDefinition column) =>
        column.ColumnOptions.Any(option => option is SqlIdentityColumnOption);

    /// <summary>
    /// Whether SQL Server accepts a value for a column without raising an error,
    /// so that the same value may be written inline without changing behavior.
    /// </summary>
    private static bool StoresWithoutError(SqlColumnDefinition column, SqlExpr value)
    {
        // The check uses decimal so that literals beyond the long range still parse. For example,
        // 9223372036854775808 is read and then rejected by the BigInt range check, rather than
        // failing to parse.
        decimal number;
        // A null literal is accepted for any column type unless the column is declared not null.
        if (value is SqlLiteralExpr { Literal: { Kind: LiteralKind.NullLiteral, } })
        {
            return !column.ColumnOptions.Any(option => option is SqlNullColumnConstraint { Not: { HasValue: true } });
        }
        if (ReadInteger(value) is { } integer)
        {
            number = integer;
        }
        else
        {
            return false;
        }
        // Only integer column types are accepted, and each value must fall within the SQL Server
        // range of its type. Bit accepts any integer, because SQL Server converts any nonzero
        // value to 1 without raising an error.
        return column.ColumnType.Value.Value switch
        {
            SqlType.Bit => true,
            SqlType.Tinyint => number is >= 0 and <= byte.MaxValue,
            SqlType.Smallint => number is >= short.MinValue and <= short.MaxValue,
            SqlType.Int or SqlType.Integer => number is >= int.MinValue and <= int.MaxValue,
            SqlType.Bigint => number is >= long.MinValue and <= long.MaxValue,
            _ => false,
        };
    }

    /// <summary>
    /// The integer value of a literal, or <see langword="null"/> when the
    /// expression is not a constant integer literal. Negative literals parse
    /// as a negation of a positive literal.
    /// </summary>
    public static decimal? ReadInteger(SqlExpr value) =>
        value switch
        {
            SqlNegate { Expr: { } operand } =>
                ReadInteger(operand) is { } negated ? -negated : null,
            SqlSignedNumericLiteral { Sign.Value: SqlMinusOperator } signed =>
                ReadUnsigned(signed) is { } negated ? -negated : null,
            SqlSignedNumericLiteral signed => ReadUnsigned(signed),
            SqlLiteralExpr literal => ReadUnsigned(literal),
            _ => null,
        };

    private static decimal? ReadUnsigned(SqlLiteralExpr literal)
    {
        return literal.Literal.Kind ==
                LiteralKind.UnsignedIntegerNumericLiteral &&
                decimal.TryParse(literal.Literal.Text, NumberStyles.None,
                    CultureInfo.InvariantCulture, out var number)
            ? number
            : null;
    }

    /// <summary>
    /// The normalized names of the declared columns the insert does not write.
    /// </summary>
    private static HashSet<string> UnsuppliedColumnNames(TSqlTableVariableConstantFill fill)
    {
        var supplied = fill.Columns.Select(column =>
            TSqlParameterNameUtils.Normalize(column.Name)).ToHashSet(StringComparer.Ordinal);
        return fill.declaredColumns
            .Select(column => TSqlParameterNameUtils.Normalize(column.ColumnName))
            .Where(name => !supplied.Contains(name))
            .ToHashSet(StringComparer.Ordinal);
    }

    /// <summary>
    /// Whether a statement — and everything it contains — may read the table
    /// variable only through its filled rows. Naming the variable as a table
    /// source is accepted only after the fill. A column the insert does not write
    /// (<paramref name="unsupplied"/>) cannot carry the rows, so a statement
    /// naming one, or using a <c>select *</c> while any exists, is declined.
    /// </summary>
    /// <param name="statement">The statement to examine.</param>
    /// <param name="variableName">The normalized variable name.</param>
    /// <param name="unsupplied">The normalized columns the insert does not write.</param>
    /// <param name="isAfterFill">Whether the statement runs after the insert.</param>
    private static bool ReadsOnlyTheFilledRows(Compound statement, string variableName,
        HashSet<string> unsupplied, bool isAfterFill)
    {
        var pending = new Stack<Compound>();
        pending.Push(statement);
        while (pending.Count > 0)
        {
            var node = pending.Pop();
            switch (node)
            {
                // A goto could jump around the code that reads the rows, so any statement
                // containing one is declined.
                case SqlGoto:
                    return false;
                // Naming the variable as a table source is the one allowed way to read it.
                case TSqlVariableFactor { Variable: var variable } factor when
                    TSqlParameterNameUtils.NormalizeDeclaration(variable) == variableName:
                    // Naming the variable as a table source is only accepted after
                    // it is filled, without arguments and with no option other
                    // than a correlation name.
                    if (!isAfterFill || factor.ArgumentList is { HasValue: true } || !factor.Options.All(option => option is SqlAsCorrelationName))
                    {
                        return false;
                    }
                    continue;
                // Any other @-reference to the variable, such as the target of another insert or
                // update, is declined.
                case TSqlAtNameExpr { Name: { } name } when TSqlParameterNameUtils.NormalizeDeclaration(name.Text) == variableName:
                    return false;
                // This catches the variable written as a plain name, as well as bare references to
                // unsupplied columns.
                case ISqlName name when NamesTheVariableOrAnUnsuppliedColumn(name, variableName, unsupplied):
                    return false;
                // A select * would expose the unsupplied columns, so it is declined whenever any
                // such column exists.
                case SqlSelectBody select when unsupplied.Count > 0 && select.Columns.Any(IsStar):
                    return false;
            }
            // Every descendant is visited, so a reference nested at any depth is found. The
            // visiting order does not affect the result.
            foreach (var child in node.Children(false))
            {
                if (child is Compound compound)
                {
                    pending.Push(compound);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Whether a name refers to the fill variable or, when it is not
    /// @-prefixed, to a column the insert does not write.
    /// </summary>
    private static bool NamesTheVariableOrAnUnsuppliedColumn(ISqlName name, string variableName, HashSet<string> unsupplied)
    {
        var text = name.GetName(NameFormat.SqlScript);
        return TSqlParameterNameUtils.NormalizeDeclaration(text) == variableName ||
               !text.StartsWith('@') && unsupplied.Contains(TSqlParameterNameUtils.Normalize(text));
    }

    private static bool IsStar(SqlExpr column) =>
        column is SqlExprName exprName &&
        exprName.GetName(NameFormat.PartsAndStars).EndsWith('*');

    #endregion
}
