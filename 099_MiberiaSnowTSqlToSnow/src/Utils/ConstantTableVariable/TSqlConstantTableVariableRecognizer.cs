using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;

/// <summary>
/// Identifies the read-only table variable in the tightly defined
///
/// DECLARE @table TABLE (k CHAR(1), v CHAR(M));
/// INSERT INTO @table (k, v) VALUES ('a', 'x'), ...;
/// UPDATE something SET x = ' ' + (SELECT v FROM @table WHERE k = ' ' + key);
///
/// shape inside a scalar function body. Recognition only: construction of the
/// Snowflake lookup is a separate step. The recognizer never mutates the tree.
/// </summary>
public static class TSqlConstantTableVariableRecognizer
{
    /// <summary>
    /// The size keyword of an unbounded character column.
    /// </summary>
    private const string MaxLength = "MAX";

    /// <summary>
    /// The delimiter between SQL routines in Snowflake's JavaScript wrapper.
    /// A literal containing it could not live inside that wrapper.
    /// </summary>
    private const string RoutineDelimiter = "$$";

    /// <summary>
    /// The first printable ASCII character; control characters cannot live in
    /// a single-quoted Snowflake literal.
    /// </summary>
    private const char FirstPrintableCharacter = ' ';

    /// <summary>
    /// The last printable ASCII character.
    /// </summary>
    private const char LastPrintableCharacter = '~';

    /// <summary>
    /// Recognizes the constant table variables admitted by the tightly defined
    /// shape in a function body. Each admitted table yields one admission.
    /// </summary>
    public static List<Admission> Recognize(SqlCreateFunction function)
    {
        var admissions = new List<Admission>();
        // Only functions returning a scalar datatype are considered; table-valued functions yield
        // no admissions.
        if (function.ReturnsClause is { HasValue: true, Value.ReturnsType: SqlReturnsDataType } &&
            function.Body is { HasValue: true, Value: TSqlRoutineBody body }
           )
        {
            if (body.GetStatements() is not { } statements)
            {
                return admissions;
            }

            // A GOTO can jump around the population or reach a read before it, so statement order
            // would no longer prove the table is filled before use; any GOTO rejects the whole
            // body.
            if ((body.DescendentCompounds(includeSelf: false).OfType<SqlGoto>()).Any()) { return admissions; }

            var topLevel = statements.ToList();
            var characterVariables = CharacterVariables(function, body);
            for (var declarationIndex = 0; declarationIndex < topLevel.Count; declarationIndex++)
            {
                if (ReadDeclaration(topLevel[declarationIndex]) is { } table &&
                    Admit(table, topLevel, declarationIndex, characterVariables) is { } admission
                   )
                {
                    admissions.Add(admission);
                }
            }
        }

        return admissions;
    }

    /// <summary>
    /// Checks the shape around a table declaration and collects what each use
    /// reads. Uses may not modify the table or let it escape the statement.
    /// </summary>
    private static Admission Admit(
        TableDeclaration table,
        List<ISqlStatement> topLevel,
        int declarationIndex,
        HashSet<string> characterVariables
    )
    {
        var populationIndex = -1;
        for (var statementIndex = declarationIndex + 1;
             statementIndex < topLevel.Count;
             statementIndex++
            )
        {
            // The first statement after the declaration that mentions the table must be its
            // population; a read or write ahead of the insert makes that statement the candidate,
            // and the insert check below then rejects it.
            if (CountReferences(topLevel[statementIndex], table.Name) > 0)
            {
                populationIndex = statementIndex;
                break;
            }
        }

        if (populationIndex < 0 ||
            topLevel[populationIndex] is not TSqlStat { Stat: SqlInsertStatement insert } population ||
            CountReferences(population, table.Name) != 1 ||
            ReadRows(insert, table) is not { } rows
           )
        {
            return null;
        }

        var reads = new List<Read>();
        var expectedReads = 0;
        for (var statementIndex = populationIndex + 1; statementIndex < topLevel.Count; statementIndex++)
        {
            var statement = topLevel[statementIndex];
            expectedReads += CountReferences(statement, table.Name);
            if (statement is ICompound node &&
                !CollectReads(node, table, rows, characterVariables, reads))
            {
                return null;
            }
        }

        // Every reference after the insert must be a collected read; a reference anywhere else (an
        // update, a second insert, passing the table on) leaves the counts unequal and rejects the
        // table, as does a table that is filled but never read.
        return reads.Count == 0 || reads.Count != expectedReads
            ? null
            : new Admission(table.Statement, population, reads);
    }

    /// <summary>
    /// Walks the children of a node and collects each read of the table. False
    /// when a scalar read would take keys that collide.
    /// </summary>
    private static bool CollectReads(
        ICompound node,
        TableDeclaration table,
        List<string[]> rows,
        HashSet<string> characterVariables,
        List<Read> reads
    )
    {
        var condition = node switch
        {
            SqlBaseIf baseIf => baseIf.ConditionalExpression,
            SqlElseIf elseIf => elseIf.ConditionalExpression,
            _ => null
        };
        foreach (var child in node.Children(includeSelf: false).OfType<ICompound>())
        {
            // An EXISTS read is only taken as the whole condition of an IF or ELSE IF, parentheses
            // aside; the same predicate nested inside AND or OR is walked as an ordinary child
            // and, if it names the table, leaves a reference uncounted as a read.
            if (child == condition && Unparenthesized(condition) is SqlExistsPredicate exists &&
                ReadExists(exists, table, rows, characterVariables) is { } existence)
            {
                reads.Add(new Read(exists, existence));
                continue;
            }

            if (child is SqlSubQuery subQuery &&
                TakesOneValue(node) &&
                ReadScalar(subQuery, table, rows, characterVariables, out var duplicateKeys) is { } scalar)
            {
                // Keys are compared case-insensitively here while SQL Server usually compares them
                // case-insensitively too, so 'a' and 'A' would both match one input; a scalar
                // lookup could not tell which value to return, and the whole table is rejected
                // rather than just this read.
                if (duplicateKeys) { return false; }

                reads.Add(new Read(subQuery, scalar));
                continue;
            }

            // Any other child is walked recursively, so reads nested at any depth are still found;
            // a failed scalar read below propagates the rejection.
            if (!CollectReads(child, table, rows, characterVariables, reads)) { return false; }
        }

        return true;
    }

    /// <summary>
    /// Tells whether the parent compares, assigns or computes with a single
    /// computed value. A subquery anywhere else, such as a CASE condition, may
    /// yield more than one value, so its result is never lowered to a scalar.
    /// </summary>
    private static bool TakesOneValue(ICompound parent) =>
        parent switch
        {
            SqlComparisonOperation comparison => !comparison.Alias.HasValue,
            TSqlSetLocalVariableStatement setStatement =>
                setStatement.Operator is { HasValue: true, Value: { Kind: Operator.Assignment } },
            SqlBinaryOperation or SqlArgument or SqlReturnStatement or SqlLocalVariableAssignExpression => true,
            _ => false
        };

    private static TSqlConstantTableLookup ReadExists(
        SqlExistsPredicate exists,
        TableDeclaration table,
        List<string[]> rows,
        HashSet<string> characterVariables
    )
    {
        if (exists.TableSubQuery.QueryExpression is not SqlSelect select ||
            !ReadComparison(select, table, characterVariables, out var keyColumn, out var columnIsLeftOperand) ||
            select.SelectBody.Columns.Any(column => column is
                                               TSqlLocalVariableAssignExpression ||
                                                    column.DescendentCompounds(includeSelf: false)
                                                        .OfType<SqlSubQuery>().Any()
                                         )
           )
        {
            return null;
        }

        // Duplicates only drop out here, because testing membership of a repeated key gives the
        // same answer; the first occurrence keeps its place in the order.
        var seenKeys = new HashSet<string>(StringComparer.Ordinal);
        var lookup = new TSqlConstantTableLookup { ColumnIsLeftOperand = columnIsLeftOperand };
        foreach (var row in rows)
        {
            // Rows whose key came from an empty literal have a null key and never enter the
            // lookup.
            if (row[keyColumn] is { } key && seenKeys.Add(key))
            {
                lookup.Keys.Add(key);
            }
        }

        // A table with no non-null key cannot match anything, and is not admitted as a read, which
        // then fails the count in Admit.
        return lookup.Keys.Count == 0 ? null : lookup;
    }

    private static TSqlConstantTableLookup ReadScalar(
        SqlSubQuery subQuery,
        TableDeclaration table,
        List<string[]> rows,
        HashSet<string> characterVariables,
        out bool duplicateKeys
    )
    {
        duplicateKeys = false;
        if (subQuery.QueryExpression is not SqlSelect select ||
            select.SelectBody.Columns.Count != 1 ||
            select.SelectBody.Columns[0] is not TSqlSingleNameExpr valueName
           )
        {
            return null;
        }

        var valueColumn = table.IndexOf(valueName.Name.Text);
        if (valueColumn < 0 ||
            !ReadComparison(select, table, characterVariables, out var keyColumn, out var columnIsLeftOperand))
        {
            return null;
        }

        // Case-insensitive, unlike the existence read: only the scalar read must pick a single
        // value per key. A null key, from an empty literal, is skipped and never counts as a
        // duplicate.
        var seenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var lookup = new TSqlConstantTableLookup { ColumnIsLeftOperand = columnIsLeftOperand };
        foreach (var row in rows)
        {
            if (row[keyColumn] is { } key)
            {
                if (!seenKeys.Add(key))
                {
                    //Keys that compare equal case-insensitively would collide
                    //in the derived lookup.
                    duplicateKeys = true;
                }

                lookup.Keys.Add(key);
                lookup.Values.Add(row[valueColumn]);
            }
        }

        return lookup.Keys.Count == 0 ? null : lookup;
    }

    /// <summary>
    /// Reads the comparison of a read: a column of the table against a value
    /// independent of it.
    /// </summary>
    private static bool ReadComparison(
        SqlSelect select,
        TableDeclaration table,
        HashSet<string> characterVariables,
        out int keyColumn,
        out bool columnIsLeftOperand
    )
    {
        keyColumn = -1;
        columnIsLeftOperand = false;
        if (select is not
            {
                SelectBody:
                {
                    // Two clauses, FROM and WHERE, and no DISTINCT, TOP or similar start options:
                    // anything else could change which rows or how many rows the lookup returns.
                    StartOptions.Count: 0,
                    SelectBodyClauses.Count: 2,
                    FromClause:
                    {
                        // A single table factor with no arguments or hints; a join or a second
                        // table would mix in rows that are not constant.
                        Tables: [TSqlVariableFactor { ArgumentList.HasValue: false, Options.Count: 0 } read]
                    },
                    WhereClause: { } whereClause
                },
                FetchFirstClause.HasValue: false,
                OrderBy.HasValue: false,
                ResultOffset.HasValue: false
            } ||
            read.Variable is not TSqlAtName { RightName.HasValue: false } readName ||
            TSqlParameterNameUtils.NormalizeDeclaration(readName.Name.Text) != table.Name ||
            Unparenthesized(whereClause.Condition) is not SqlEql condition
           )
        {
            return false;
        }

        // The table column may stand on either side of the equality; the side is recorded so the
        // generated lookup can keep the operand order.
        if (condition.Left is TSqlSingleNameExpr leftName &&
            table.IndexOf(leftName.Name.Text) is var leftColumn and >= 0 &&
            IsComparedValue(condition.Right, characterVariables))
        {
            keyColumn = leftColumn;
            columnIsLeftOperand = true;
            return true;
        }

        // When both sides are table columns, neither IsComparedValue test passes and the
        // comparison is rejected.
        if (condition.Right is TSqlSingleNameExpr rightName &&
            table.IndexOf(rightName.Name.Text) is var rightColumn and >= 0 &&
            IsComparedValue(condition.Left, characterVariables))
        {
            keyColumn = rightColumn;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tells whether a value is independent of the table: a character variable
    /// typed in the function, or a character literal within the JavaScript
    /// wrapper's reach.
    /// </summary>
    private static bool IsComparedValue(SqlExpr value, HashSet<string> characterVariables) =>
        value switch
        {
            TSqlAtNameExpr variable =>
                characterVariables.Contains(TSqlParameterNameUtils.NormalizeDeclaration(variable.Name.Text)),
            SqlLiteralExpr literal => ReadText(literal, out var text) && text is not null,
            _ => false
        };

    /// <summary>
    /// Reads the values of the table: literals of the character family, in the
    /// order written for each row. A column of the insert header fixes which
    /// table column each position of the VALUES fills; without one, positions
    /// fill the table's columns in order. Null for a header or a value the
    /// shape does not admit.
    /// </summary>
    private static List<string[]> ReadRows(SqlInsertStatement insert, TableDeclaration table)
    {
        if (insert.Body is not TSqlInsertBodyStatement
            {
                Top.HasValue: false,
                OutputClause.HasValue: false,
                IntoBody: TSqlInsertIntoBodyStatement into
            } ||
            into is not
            {
                OutputClause.HasValue: false,
                DefaultValues.HasValue: false,
                WithTableHint.HasValue: false,
                InsertBody: { HasValue: true, Value: TSqlInsertIntoValues { RowList: { } rows } },
                InsertionTarget: TSqlInsertionTargetVariable
                {
                    AtNameExpr: TSqlAtNameExpr
                    {
                        Name.Text: { } targetName
                    }
                }
            } ||
            TSqlParameterNameUtils.NormalizeDeclaration(targetName) != table.Name ||
            ReadInsertColumns(into, table) is not { } columns
           )
        {
            return null;
        }

        var values = new List<string[]>();
        foreach (var tuple in rows)
        {
            // Every row must be a parenthesized tuple with one value per header column; a row of
            // another width rejects the whole insert.
            if (tuple is not SqlParenthesizedExpr { Expr.Count: var arity } parenthesized ||
                arity != columns.Count
               )
            {
                return null;
            }

            // Columns missing from the header stay null, the same as an empty literal.
            var row = new string[table.Columns.Count];
            for (var column = 0; column < columns.Count; column++)
            {
                var tableColumn = table.Columns[columns[column]];
                if (parenthesized.Expr[column] is not SqlLiteralExpr literal ||
                    !ReadText(literal, out var text) ||
                    text is not null &&
                    tableColumn.Length is { } capacity &&
                    text.Length > capacity)
                {
                    return null;
                }

                row[columns[column]] = text;
            }

            values.Add(row);
        }

        // A VALUES list with no rows is treated as an inadmissible population.
        return values.Count == 0 ? null : values;
    }

    /// <summary>
    /// The table columns the VALUES positions fill in order: the insert header
    /// when present, the table's columns otherwise.
    /// </summary>
    private static List<int> ReadInsertColumns(TSqlInsertIntoBodyStatement into, TableDeclaration table)
    {
        if (into.ColumnList is not { HasValue: true, Value.Expr: var columns })
        {
            //Without a header, the values fill every table column in
            //declaration order.
            return Enumerable.Range(0, table.Columns.Count).ToList();
        }

        List<int> ordered = [];
        foreach (var column in columns)
        {
            if (column is not TSqlSingleNameExpr singleName)
            {
                return null;
            }

            var position = table.IndexOf(singleName.Name.Text);
            // A column named twice in the header would be filled twice from one row, so it rejects
            // the insert.
            if (position < 0 || ordered.Contains(position))
            {
                return null;
            }

            ordered.Add(position);
        }

        return ordered;
    }

    /// <summary>
    /// Gets the unquoted text of a character literal made of printable ASCII
    /// characters, free of quotes, backslashes, routine delimiters and trailing
    /// spaces. An empty literal is admitted with no text.
    /// </summary>
    private static bool ReadText(SqlLiteralExpr literal, out string text)
    {
        text = null;
        switch (literal.Literal.Kind)
        {
            // The empty literal is kept apart from other text: with null text it can fill a value
            // but never serve as a key.
            case LiteralKind.String when literal.GetUnquotedLiteral().Length == 0:
                return true;
            case LiteralKind.String or LiteralKind.NLiteral:
                {
                    var word = literal.GetUnquotedLiteral();
                    if (word.Any(character =>
                            character < FirstPrintableCharacter ||
                            character > LastPrintableCharacter ||
                            //The JavaScript literal is single-quoted, so the quote
                            //and the backslash are disallowed.
                            character is '\'' or '\\') ||
                        word.Contains(RoutineDelimiter, StringComparison.Ordinal) ||
                        word.EndsWith(' '))
                    {
                        return false;
                    }

                    text = word;
                    return true;
                }
            default:
                return false;
        }
    }

    private static TableDeclaration ReadDeclaration(ISqlStatement statement)
    {
        if (statement is TSqlStat declaration &&
            declaration.Stat is SqlDeclareStatement
            {
                Value: {
                           // Only a DECLARE of exactly one variable with one name and no
                           // initializer is read as a table declaration.
                           HasValue: true,
                           Value: SqlDeclarationItemCommaList { List: [TSqlLocalVariableDeclare singleDeclaration] }
                       } valueList
           } &&
            singleDeclaration is
            {
                VariablesNames:
                {
                    Names: [
                        { } variableName
                    ]
                },
                AssignExpression.HasValue: false,
                DataType:
                {
                    HasValue: true,
                    Value: SqlDataTypeAttribute
                    {
                        DataType: SqlTableType
                        {
                            Elements:
                            SqlTableTypeColumnDefinition
                            {
                                ColumnDefintionList.TableElements: var elements
                            } elementsList
                        }
                    }
                }
            } &&
            TryReadColumns(elements) is { } columns)
        {
            return new TableDeclaration(declaration, TSqlParameterNameUtils.NormalizeDeclaration(variableName),
                columns);
        }

        return null;

        static List<TableColumn> TryReadColumns(IEnumerable<ISqlTableElement> elements)
        {
            List<TableColumn> columns = [];
            foreach (var element in elements)
            {
                if (element is not SqlColumnDefinition
                    {
                        // Column options such as defaults, identity or constraints would give
                        // values not written in the insert, so any option rejects the table.
                        ColumnType: { HasValue: true, Value: var columnSqlType },
                        ColumnOptions: { Count: 0 }
                    } definition ||
                    !IsCharacterVarying(columnSqlType) ||
                    TryReadLength(columnSqlType, out var capacity) is false
                   )
                {
                    return null;
                }

                columns.Add(
                    new TableColumn(
                        TSqlParameterNameUtils.Normalize(definition.ColumnName),
                        capacity
                    )
                );
            }

            if (columns.Count == 0 ||
                columns.Select(column => column.Name).Distinct().Count() != columns.Count)
            {
                return null;
            }

            return columns;
        }
    }

    /// <summary>
    /// Gets the character capacity of a sized character datatype: a finite
    /// length, or none for MAX. False when the size is neither.
    /// </summary>
    private static bool TryReadLength(SqlDataType dataType, out int? length)
    {
        length = null;
        if (dataType.GetSize() is { } size)
        {
            // A precision from 1 to int.MaxValue is taken as the finite capacity; 0 or anything
            // larger falls through to the MAX check and is otherwise rejected.
            if (size is { HasPrecision: true, Precision: > 0 and <= int.MaxValue })
            {
                length = (int)size.Precision;
                return true;
            }

            // Only a written MAX gives no capacity; TryReadColumns rejects a type without a size.
            if (size is SqlDataTypeSize { TypePrecision: { } precision } &&
                string.Equals(precision.GetPrecisionValue(), MaxLength, StringComparison.OrdinalIgnoreCase)
               )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tells whether the type is the character family whose values Snowflake
    /// stores as text: CHAR, VARCHAR and their national forms.
    /// </summary>
    private static bool IsCharacterVarying(SqlDataType dataType) =>
        dataType.Value switch
        {
            SqlType.Character or SqlType.CharacterVarying => true,
            SqlType.NationalCharacter or SqlType.NationalCharacterVarying => true,
            _ => false
        };

    /// <summary>
    /// Collects the variables declared of the character family: parameters and
    /// declarations anywhere in the body.
    /// </summary>
    private static HashSet<string> CharacterVariables(
        SqlCreateFunction function,
        TSqlRoutineBody body
    )
    {
        var variables = new HashSet<string>(StringComparer.Ordinal);
        if (function.ParameterList is { HasValue: true, Value: { } parameters })
        {
            foreach (var parameter in parameters.ParametersDeclarionList)
            {
                if (parameter is TSqlProcedureParameter
                    {
                        // Output parameters are left out: their values may be written by the
                        // function, and the unnamed ones cannot be referenced.
                        Name.HasValue: true, OutOrOutput.HasValue: false, DataType: { } parameterType
                    } procedureParameter)
                {
                    if (IsCharacterVarying(parameterType))
                    {
                        variables.Add(TSqlParameterNameUtils.NormalizeDeclaration(procedureParameter.Name.Value));
                    }
                }
            }
        }

        // Declarations anywhere in the body count, including those in nested blocks, regardless of
        // where they appear relative to the read.
        foreach (var declaration in body.DescendentCompounds(includeSelf: false).OfType<SqlLocalVariableDeclare>())
        {
            if (declaration.DataType is { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } declarationType } } &&
                IsCharacterVarying(declarationType))
            {
                foreach (var name in declaration.VariablesNames.Names)
                {
                    variables.Add(TSqlParameterNameUtils.NormalizeDeclaration(name));
                }
            }
        }

        return variables;
    }

    /// <summary>
    /// Counts the references to a variable anywhere under a statement.
    /// </summary>
    private static int CountReferences(ISqlStatement statement, string tableName)
    {
        if (statement is not ICompound root)
        {
            return 0;
        }

        var count = 0;
        foreach (var node in root.DescendentCompounds(includeSelf: false))
        {
            // Both the expression form and the bare name form of a variable are counted, so table
            // factors in FROM and references in expressions are seen alike.
            if (node switch
                {
                    TSqlAtNameExpr { Name.Text: var rawName } => rawName,
                    TSqlAtName { Name.Text: var rawName } => rawName,
                    _ => null
                } is { } name &&
                TSqlParameterNameUtils.NormalizeDeclaration(name) == tableName)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Removes the grouping parentheses an expression sits inside.
    /// </summary>
    public static SqlExpr Unparenthesized(SqlExpr expr)
    {
        var current = expr;
        // Only a group holding one expression is unwrapped; a row tuple such as ('a', 'x') has
        // several and is returned as it stands.
        while (current is SqlParenthesizedExpr { Expr.Count: 1 } parentheses)
        {
            current = parentheses.Expr[0];
        }

        return current;
    }

    private sealed record TableColumn(string Name, int? Length);

    private sealed record TableDeclaration(TSqlStat Statement, string Name, List<TableColumn> Columns)
    {
        /// <summary>
        /// The position of the column, per its normalized name; -1 when the
        /// table declares no such column.
        /// </summary>
        public int IndexOf(string columnName)
        {
            var normalized = TSqlParameterNameUtils.Normalize(columnName);
            return Columns.FindIndex(column => column.Name == normalized);
        }
    }

    /// <summary>
    /// One read of a recognized constant table: the expression that reads it
    /// and the lookup that read performs.
    /// </summary>
    public sealed record Read(SqlExpr Node, TSqlConstantTableLookup Lookup);

    /// <summary>
    /// One admitted constant table: its declaration, its population and the
    /// reads the tightly defined shape admits.
    /// </summary>
    public sealed record Admission(
        TSqlStat Declaration,
        TSqlStat Population,
        List<Read> Reads
    );
}
