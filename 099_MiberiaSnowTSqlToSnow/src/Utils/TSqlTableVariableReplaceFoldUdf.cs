/*
 * Recognizes one T-SQL scalar function shape and rewrites it as a Snowflake body. In that shape,
 * rows of constant text are inserted into a table variable, and an UPDATE folds them into a copy
 * of the single string parameter with REPLACE. RecognizeSource checks the five body statements in
 * a fixed order and evaluates every row's search and replacement text into a
 * TSqlTableVariableReplaceFoldShape, or returns null at the first mismatch. BuildBody takes that
 * shape and emits one REDUCE over an array of search/replacement objects, applying REGEXP_REPLACE
 * with escaped searches in row order. The only shared state is the static comparer and emitters,
 * which are never mutated.
 */
using System.Text;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes a function that folds the rows of a fixed table variable into
/// one string with REPLACE, and builds a Snowflake body that applies the same
/// pairs with REDUCE over REGEXP_REPLACE.
/// </summary>
public static class TSqlTableVariableReplaceFoldUdf
{
    /// <summary>
    /// Every name comparison here uses this comparer: parameters, locals, table variables, columns
    /// and aliases.
    /// </summary>
    private static readonly IdentifierNameComparer TransactNames = new(TSqlSymbolKeyFactory.Instance);
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// The body must hold exactly these statements in order: declare the table variable, insert
    /// into it, declare the local, update the local, return the local.
    /// </summary>
    private const int BodyStatementCount = 5;
    private const int ReplaceArgumentCount = 3;
    /// <summary>
    /// A VALUES list with more rows than this is declined.
    /// </summary>
    private const int MaxValuesRowCount = 1000;
    /// <summary>
    /// This is the largest explicit declared length accepted. It also limits when a LEFT width is
    /// emitted and when CHAR cells are padded.
    /// </summary>
    private const int MaxWrittenLength = 8000;
    /// <summary>
    /// Literal characters must lie from space through tilde; anything outside that range declines
    /// the literal.
    /// </summary>
    private const char FirstPrintableAscii = ' ';
    private const char LastPrintableAscii = '~';
    private const char NationalPrefix = 'N';
    private const char Quote = '\'';
    private const string EscapedQuote = "''";
    private const char RegexEscape = '\\';
    /// <summary>
    /// A backslash is put before each of these characters in a search. Dollar and backslash are
    /// absent here because literals holding them never get this far.
    /// </summary>
    private const string RegexMetacharacters = ".^|?*+()[]{}";
    /// <summary>
    /// Literals containing either character are declined by ReadAdmittedText, so neither reaches
    /// EscapeRegex or the emitted replacement.
    /// </summary>
    private const string UnadmittedCharacters = "\\$";
    /// <summary>
    /// These four names appear verbatim in the emitted SQL, as the lambda parameters and the object
    /// keys each pair is stored under.
    /// </summary>
    private const string AccumulatorParameter = "ACC";
    private const string RowParameter = "ROW_VALUES";
    private const string SearchMember = "SEARCH";
    private const string ReplacementMember = "REPLACEMENT";
    // The Snowflake flag that makes one search match any case.
    private const string CaseInsensitiveParameter = "i";
    /// <summary>
    /// REGEXP_REPLACE starts matching at the first character.
    /// </summary>
    private const int FirstPosition = 1;
    // Snowflake replaces every occurrence with an occurrence number of 0.
    private const int EveryOccurrence = 0;

    /// <summary>
    /// Holds CHAR or VARCHAR with a length. ReadStringType lets a length above 8000 through only
    /// when it equals long.MaxValue.
    /// </summary>
    private readonly record struct StringType(SqlType Type, long Length);

    /// <summary>
    /// A cell longer than Length is declined when rows are read.
    /// </summary>
    private sealed record TableColumn(string Name, long Length)
    {
        // A CHAR column stores its values padded with spaces to the declared width.
        public bool Padded { get; init; }
    }

    /// <summary>
    /// Search and Replacement are the second and third REPLACE arguments, still unevaluated. They
    /// are evaluated once per inserted row against the alias.
    /// </summary>
    private sealed record Fold(string Alias, SqlExpr Search, SqlExpr Replacement);

    /// <summary>
    /// Recognizes the source shape and reads everything the emitted body needs:
    /// the parameter, the width to cut the input to (only when it is not MAX),
    /// and the evaluated search and replacement text of every inserted row.
    /// Returns null when the function is not this shape.
    /// </summary>
    public static TSqlTableVariableReplaceFoldShape? RecognizeSource(SqlCreateFunction node)
    {
        // The function needs exactly one admitted string parameter and a routine body; otherwise
        // it is not this shape.
        if (!(TryGetStringParameter(node, out var parameterName, out var stringType)
            && node.Body is { HasValue: true, Value: TSqlRoutineBody routine })) return null;

        var statements = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(routine);
        if (statements == null || statements.Count != BodyStatementCount) return null;

        if (!(SqlStatementUtils.GetStatement(statements[0]) is SqlDeclareStatement declareBuffer
              && TryGetTableVariable(declareBuffer, out var tableName, out var columns)))
        {
            return null;
        }

        // The INSERT is checked against the table name and columns read from the first statement.
        if (!(SqlStatementUtils.GetStatement(statements[1]) is SqlInsertStatement insertStatement
              && TryGetInsertedRows(insertStatement, tableName, columns, out var rows)))
        {
            return null;
        }

        // The local must have the parameter's exact string type and be initialized from the
        // parameter itself.
        if (!(SqlStatementUtils.GetStatement(statements[2]) is SqlDeclareStatement declareAccumulator
              && TryGetFoldedLocal(declareAccumulator, parameterName, stringType, out var localName, out var parameter)))
        {
            return null;
        }

        if (!(SqlStatementUtils.GetStatement(statements[3]) is TSqlUpdateStatement foldUpdate
              && ReadFold(foldUpdate, tableName, localName) is { } fold))
        {
            return null;
        }

        // The return must be the folded local. The declared return type must have the same base
        // type and at least the parameter's length.
        if (!(SqlStatementUtils.GetStatement(statements[4]) is SqlReturnStatement returnStatement
              && returnStatement.ReturnValue is { HasValue: true, Value: TSqlAtNameExpr returned }
              && TransactNames.Equals(localName, returned.GetName(NameFormat.Simple))
              && ReturnsAtLeast(node, stringType)))
        {
            return null;
        }

        // Parameter carries the initializer expression found in the local's declaration.
        var shape = new TSqlTableVariableReplaceFoldShape { Parameter = parameter };
        // For example, VARCHAR(100) sets Length to 100, so BuildBody emits LEFT. A length above
        // 8000 leaves Length unset, so no width is applied.
        if (stringType.Length <= MaxWrittenLength) shape.Length = (int)stringType.Length;

        // Searches and Replacements are appended together, so both lists share indexes and follow
        // the order of the VALUES rows.
        foreach (var row in rows)
        {
            var search = Evaluate(fold.Search, fold.Alias, row);
            // An empty or unreadable search declines the whole function.
            if (search == null || search.Length == 0) return null;
            var replacement = Evaluate(fold.Replacement, fold.Alias, row);
            // An empty replacement is kept; only an unreadable one declines.
            if (replacement == null) return null;
            shape.Searches.Add(search);
            shape.Replacements.Add(replacement);
        }

        return shape;
    }

    /// <summary>
    /// Builds a single-statement Snowflake body that reduces the search and
    /// replacement pairs over the given parameter, one REGEXP_REPLACE per pair.
    /// </summary>
    public static SqlRoutineBody BuildBody(TSqlTableVariableReplaceFoldShape shape, string parameterName)
    {
        // Zip pairs each search with the replacement at the same index. Only the search is
        // regex-escaped. For example, search a.b becomes the pattern a\.b, which StringLiteral
        // then writes as 'a\\.b'.
        var pairs = shape.Searches.Zip(shape.Replacements,
            (search, replacement) => Function("OBJECT_CONSTRUCT",
                StringLiteral(SearchMember), StringLiteral(EscapeRegex(search)),
                StringLiteral(ReplacementMember), StringLiteral(replacement))).ToArray();

        // The starting value of the fold is the parameter, cut to the declared width when one was
        // recorded.
        SqlExpr input = Sql.SingleNameExpr(parameterName);
        if (shape.Length is { } width)
        {
            input = Function("LEFT", input, Sql.SignedNumericLiteral(width));
        }

        // ACC carries the text so far and ROW_VALUES is one pair object. The lambda returns the
        // text after that pair's replacement, cut to the declared width when there is one.
        SqlExpr step = Function("REGEXP_REPLACE",
                Sql.SingleNameExpr(AccumulatorParameter),
                RowMember(SearchMember),
                RowMember(ReplacementMember),
                Sql.SignedNumericLiteral(FirstPosition),
                Sql.SignedNumericLiteral(EveryOccurrence),
                StringLiteral(CaseInsensitiveParameter));
        // Each step is cut again, so a growing replacement never exceeds the width partway through
        // the fold. With width 4, 'abc' with b replaced by xyz gives axyzc, and LEFT cuts it to
        // axyz.
        if (shape.Length is { } stepWidth)
        {
            step = Function("LEFT", step, Sql.SignedNumericLiteral(stepWidth));
        }

        // The lambda takes the accumulator first and the current array element second, the order
        // REDUCE passes them in.
        var body = Sf.LambdaArrowExpression(
            Sequence.Create<SqlExpr, SqlComma>(
                Sql.SingleNameExpr(AccumulatorParameter),
                Sql.SingleNameExpr(RowParameter)),
            step);

        // The whole body is one REDUCE expression inside a $$-delimited body: the array of pairs,
        // the starting text, and the step lambda.
        return Sf.RoutineBody(Sf.DoubleDollarSignBody(
            Sequence.Create<ISqlStatement>(Function("REDUCE",
                Function("ARRAY_CONSTRUCT", pairs),
                input,
                body))));
    }

    private static bool TryGetStringParameter(
        SqlCreateFunction node, out string parameterName, out StringType stringType)
    {
        // Both outs are set first, so every failure path returns with defined values.
        parameterName = string.Empty;
        stringType = default;

        // Exactly one parameter is allowed, with no default and no OUTPUT, and its type must pass
        // ReadStringType.
        if (!(node.ParameterList is { HasValue: true, Value.ParametersDeclarionList: { Count: 1 } list }
              && list[0] is TSqlProcedureParameter { Default: { HasValue: false }, OutOrOutput: { HasValue: false }, DataType: { } dataType }
              && ReadStringType(dataType) is StringType readType))
        {
            return false;
        }

        parameterName = list[0].GetParameterName();
        stringType = readType;
        // A parameter whose name reads as empty is declined.
        return !string.IsNullOrEmpty(parameterName);
    }

    private static bool ReturnsAtLeast(SqlCreateFunction node, StringType stringType)
    {
        // For example, a CHAR(10) parameter needs a CHAR return of at least 10. A VARCHAR return
        // declines it, as does CHAR(5).
        return node.ReturnsClause is { HasValue: true, Value.ReturnsType: SqlReturnsDataType { DataType: { } returnsType } }
               && ReadStringType(returnsType) is { } returnsString
               && returnsString.Type == stringType.Type
               && returnsString.Length >= stringType.Length;
    }

    private static bool TryGetTableVariable(
        SqlDeclareStatement declaration,
        out string tableName,
        out List<TableColumn> columns)
    {
        tableName = string.Empty;
        columns = [];
        // The table variable must be declared without an initializer. Its table type must have at
        // least one element and no table constraints.
        if (!(SingleDeclaration(declaration) is { AssignExpression.HasValue: false, DataType.HasValue: true } declaredVariable
              && declaredVariable.DataType is { Value: SqlDataTypeAttribute { DataType: SqlTableType { Elements:
                  SqlTableTypeColumnDefinition { ColumnDefintionList: TSqlTableElementList { TableConstraints.Count: 0, TableElements.Count: > 0 } definitions } } } }))
        {
            return false;
        }

        // Column names are compared with the T-SQL name comparer, so a
        // duplicate column is rejected.
        var names = new HashSet<string>(TransactNames);
        foreach (var element in definitions.TableElements)
        {
            // Each element must be a plain column definition with no column options, an admitted
            // string type, and a name not seen before.
            if (element is not SqlColumnDefinition
                {
                    ColumnOptions.Count: 0,
                    ColumnType: { HasValue: true, Value: { } dataType }
                } definition
                || ReadStringType(dataType) is not { } folded
                || names.Add(definition.ColumnName.GetName(NameFormat.Simple)) is not true)
            {
                return false;
            }

            // Padded is set only for CHAR columns with an explicit length up to 8000. Their cells
            // are later padded to that length.
            columns.Add(new TableColumn(definition.ColumnName.GetName(NameFormat.Simple), folded.Length)
            {
                Padded = folded.Type == SqlType.Char && folded.Length <= MaxWrittenLength
            });
        }

        // SingleDeclaration guarantees exactly one declared name, so First is the table variable.
        tableName = declaredVariable.VariablesNames.Names.First.GetName(NameFormat.Simple);
        return !string.IsNullOrEmpty(tableName);
    }

    // Only VALUES rows inserted into the table variable are read; a TOP, an
    // OUTPUT, a table hint or DEFAULT VALUES fails here, as does a target that
    // is not the declared table variable.
    private static bool TryGetInsertedRows(
        SqlInsertStatement insert,
        string tableName,
        List<TableColumn> columns,
        out List<Dictionary<string, string>> rows)
    {
        rows = [];
        // Besides the shape checks, the row count must be from 1 to 1000, and the column list must
        // resolve to every declared column.
        if (!(insert is { InsertStart: SqlInsertStartKeyword }
              && insert.Body is TSqlInsertBodyStatement
              {
                  Top.HasValue: false,
                  OutputClause.HasValue: false,
                  IntoBody: TSqlInsertIntoBodyStatement
                  {
                      WithTableHint.HasValue: false,
                      OutputClause.HasValue: false,
                      DefaultValues.HasValue: false,
                      InsertionTarget: TSqlInsertionTargetVariable { AtNameExpr: ISqlName target },
                      InsertBody: { HasValue: true, Value: TSqlInsertIntoValues values }
                  } into
              }
              && TransactNames.Equals(tableName, target.GetName(NameFormat.Simple))
              && values.RowList.Count is > 0 and <= MaxValuesRowCount
              && InsertedColumnOrder(into, columns) is { } columnOrder))
        {
            return false;
        }

        foreach (var rowElement in values.RowList)
        {
            // Each row must be parenthesized and hold exactly one value per inserted column.
            if (rowElement is not SqlParenthesizedExpr { Expr: { } rowValues }
                || rowValues.Count != columnOrder.Count)
            {
                return false;
            }

            // Cells are keyed by column name with the T-SQL name comparer.
            var row = new Dictionary<string, string>(TransactNames);
            for (var columnIndex = 0; columnIndex < columnOrder.Count; columnIndex++)
            {
                // A cell must be an admitted literal that fits its column's declared length.
                var cell = ReadAdmittedText(rowValues[columnIndex]);
                if (cell is null || cell.Length > columnOrder[columnIndex].Length)
                {
                    return false;
                }

                // For example, 'ab' in a CHAR(3) column is stored as "ab " with one trailing
                // space. In a VARCHAR(3) column it stays "ab".
                row[columnOrder[columnIndex].Name] = columnOrder[columnIndex].Padded
                    ? cell.PadRight((int)columnOrder[columnIndex].Length)
                    : cell;
            }

            rows.Add(row);
        }

        return true;
    }

    // With no column list, the values are in declaration order; with one, in
    // ITS order, made total and unique: every declared column exactly once.
    private static List<TableColumn>? InsertedColumnOrder(TSqlInsertIntoBodyStatement into, List<TableColumn> columns)
    {
        // With no column list, the declared list itself is returned in declaration order.
        if (into.ColumnList is not { HasValue: true })
        {
            return columns;
        }

        // Column names are matched with the T-SQL name comparer.
        var remaining = columns.ToDictionary(column => column.Name, TransactNames);
        var ordered = new List<TableColumn>();

        foreach (var element in into.ColumnList.Value.Expr)
        {
            // Remove fails for an unknown name and for a name already used, so either one declines
            // the insert.
            if (element is not TSqlSingleNameExpr name
                || remaining.Remove(name.GetName(NameFormat.Simple), out var column) is false)
            {
                return null;
            }

            ordered.Add(column);
        }

        // Any column left over was omitted. For example, table (a, b) with column list (b) leaves
        // a, so the result is null.
        return remaining.Count == 0 ? ordered : null;
    }

    private static bool TryGetFoldedLocal(
        SqlDeclareStatement declaration,
        string parameterName,
        StringType stringType,
        out string localName,
        out TSqlAtNameExpr? parameter)
    {
        localName = string.Empty;
        parameter = null;
        // The local must be declared alone, with a data type and an initializer that is an
        // @-variable.
        if (!(SingleDeclaration(declaration) is { AssignExpression.HasValue: true, DataType.HasValue: true } localVariable
              && localVariable.DataType is { Value: SqlDataTypeAttribute { DataType: { } dataType } }
              && localVariable.AssignExpression is { HasValue: true, Value: SqlLocalVariableAssignExpression { Value: TSqlAtNameExpr initializer } }
              && ReadStringType(dataType) == stringType
              && TransactNames.Equals(parameterName, initializer.GetName(NameFormat.Simple))))
        {
            return false;
        }

        localName = localVariable.VariablesNames.Names.First.GetName(NameFormat.Simple);
        parameter = initializer;
        // A local with the same name as the parameter is declined.
        return !string.IsNullOrEmpty(localName) && !TransactNames.Equals(localName, parameterName);
    }

    // Reads UPDATE alias SET @local = REPLACE(@local, search, replacement)
    // FROM @table AS alias.
    private static Fold? ReadFold(TSqlUpdateStatement update, string tableName, string localName)
    {
        // There must be no TOP, one SET item, and one target. The target is an unhinted alias name
        // that must equal the alias of the single table variable in FROM.
        if (!(update is { TopClause.HasValue: false, UpdateStart: SqlUpdateKeywordStart, TargetTable.Count: 1 }
              && update.SetClause is { SetClauseList.Count: 1 } setClause
              && update.UpdateOptions is { Count: 1 } updateOptions
              && update.TargetTable[0] is TSqlUpdateTargetName
              {
                  HintClause.HasValue: false,
                  AsCorrelationName.HasValue: false,
                  NameTarget: SqlSimpleName targetAlias
              }
              && updateOptions[0] is SqlUpdateFromOption
              {
                  FromClause.Tables:
                  [
                      TSqlVariableFactor
                      {
                          ArgumentList.HasValue: false,
                          Options:
                          [
                              SqlAsCorrelationName { CorrelationName: { HasValue: true, Value: SqlSimpleName factorAlias } }
                          ]
                      } factor
                  ]
              }
              && TransactNames.Equals(tableName, factor.Variable.GetName(NameFormat.Simple))
              && TransactNames.Equals(factorAlias.GetName(NameFormat.Simple), targetAlias.GetName(NameFormat.Simple))
              && setClause.SetClauseList[0] is TSqlUpdateSetExprElement
              {
                  Name: { } assignedName,
                  Expr: SqlFunctionExpr
                  {
                      // The SET value must be a function call with exactly three arguments; it is
                      // checked to be REPLACE below.
                      ArgumentList.Arguments: [var target, var search, var replacement]
                  } replaceCall
              } assignment
              && assignment.AssignmentOperator.Kind == Transact.Sql.Ast.Operator.Assignment
              && TransactNames.Equals(localName, assignedName.GetName(NameFormat.Simple))
              && TSqlFunctionIdentity.HasDirectAsciiName(replaceCall, "REPLACE")
              && FunctionArgumentUtils.ToRegularArgument(target)?.Expr is TSqlAtNameExpr returned
              && TransactNames.Equals(localName, returned.GetName(NameFormat.Simple))
              && FunctionArgumentUtils.ToRegularArgument(search)?.Expr is { } searchValue
              && FunctionArgumentUtils.ToRegularArgument(replacement)?.Expr is { } replacementValue))
        {
            return null;
        }

        return new Fold(factorAlias.GetName(NameFormat.Simple), searchValue, replacementValue);
    }

    /// <summary>
    /// The fold term as text: admitted string literals, columns read through
    /// the row alias, and their concatenations with +; anything else is not
    /// this shape.
    /// </summary>
    private static string? Evaluate(SqlExpr expression, string alias, Dictionary<string, string> row)
    {
        // Concatenations are walked with an explicit stack instead of recursion. Right is pushed
        // before Left, so Left pops first and the text keeps its left-to-right order.
        var text = new StringBuilder();
        var pending = new Stack<SqlExpr>();
        pending.Push(expression);

        while (pending.Count > 0)
        {
            // For example, 'a' + t.x + 'b' with x holding Q appends a, Q and b in turn, giving
            // aQb.
            var current = pending.Pop();
            switch (current)
            {
                case SqlPlus plus:
                    pending.Push(plus.Right);
                    pending.Push(plus.Left);
                    continue;
                case SqlLiteralExpr or SqlNLiteralExpr:
                    if (ReadAdmittedText(current) is not { } admitted)
                    {
                        return null;
                    }
                    text.Append(admitted);
                    continue;
                // Only alias.column is accepted, with the column present in the row. Padded CHAR
                // cells carry their trailing spaces into the text.
                case TSqlQualifiedNameExpr
                {
                    Left: TSqlSingleNameExpr qualifier,
                    Right: { } property
                }
                when TransactNames.Equals(alias, qualifier.GetName(NameFormat.Simple))
                     && row.TryGetValue(property.GetName(NameFormat.Simple), out var cell):
                    text.Append(cell);
                    continue;
                default:
                    return null;
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// A single-quoted string literal with one optional national prefix and
    /// doubled interior quotes. Any character outside printable ASCII, a dollar
    /// sign or a backslash declines it.
    /// </summary>
    private static string? ReadAdmittedText(SqlExpr expression)
    {
        // The raw text still includes the quotes and any national prefix.
        var text = expression switch
        {
            SqlLiteralExpr { Literal.Kind: LiteralKind.String, Literal.Text: { } literalText } => literalText,
            SqlNLiteralExpr { LiteralValue.Text: { } national } => national,
            _ => null
        };
        if (text == null) return null;

        var body = text;
        // The prefix is matched case-insensitively, so n'x' is read like N'x'.
        if (body.Length > 0 && char.ToUpperInvariant(body[0]) == NationalPrefix)
        {
            body = body[1..];
        }
        // Text shorter than two characters, or not wrapped in single quotes, declines.
        if (body.Length < 2 || body[0] != Quote || body[^1] != Quote)
        {
            return null;
        }

        // Doubled quotes collapse to one, so 'it''s' reads as it's.
        var admitted = body[1..^1].Replace(EscapedQuote, Quote.ToString(), StringComparison.Ordinal);

        // Control characters, characters beyond tilde, dollar and backslash all decline the
        // literal.
        return admitted.Any(character => character is < FirstPrintableAscii or > LastPrintableAscii
                                         || UnadmittedCharacters.Contains(character))
            ? null
            : admitted;
    }

    private static TSqlLocalVariableDeclare? SingleDeclaration(SqlDeclareStatement declaration)
    {
        // This returns a declaration only when exactly one item declaring exactly one name is
        // present; otherwise it returns null.
        return declaration is { Value: { HasValue: true, Value: SqlDeclarationItemCommaList { List: [TSqlLocalVariableDeclare { VariablesNames: { Names.Count: 1 } } single] } } } ? single : null;
    }

    // CHAR or VARCHAR with a declared length from 1 to 8000, or MAX.
    private static StringType? ReadStringType(SqlDataType dataType)
    {
        // The pattern reads as length <= 0, or above 8000 but not long.MaxValue. For example,
        // VARCHAR(50) gives (Varchar, 50), VARCHAR(9000) gives null, and a missing length defaults
        // to 0, which also gives null.
        return dataType.Value is not SqlType.Char and not SqlType.Varchar
            || TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, 0L, out var length) is false
            || length is <= 0 or > MaxWrittenLength and not long.MaxValue
            ? null
            : new StringType(dataType.Value, length);
    }

    // Every regex metacharacter is escaped, so the search matches as the exact
    // literal T-SQL folded it with.
    private static string EscapeRegex(string text)
    {
        // For example, a+b becomes a\+b, so REGEXP_REPLACE matches the plus sign itself.
        var escaped = new StringBuilder();
        foreach (var character in text)
        {
            if (RegexMetacharacters.Contains(character))
            {
                escaped.Append(RegexEscape);
            }
            escaped.Append(character);
        }
        return escaped.ToString();
    }

    // Backslashes and quotes are doubled for the Snowflake string literal.
    private static SqlExpr StringLiteral(string text)
    {
        // For example, the text a\.b it's is written as 'a\\.b it''s'.
        var escaped = text.Replace(RegexEscape.ToString(), $"{RegexEscape}{RegexEscape}", StringComparison.Ordinal)
                          .Replace(Quote.ToString(), EscapedQuote, StringComparison.Ordinal);
        return Sql.LiteralExpr(Sql.Literal($"{Quote}{escaped}{Quote}", LiteralKind.String));
    }

    /// <summary>
    /// This reads one key of the current pair object and casts it to VARCHAR for REGEXP_REPLACE.
    /// </summary>
    private static SqlExpr RowMember(string member)
        => Sql.ExplicitCast(Sf.SemiStructuredAccessExpression(Sql.SingleNameExpr(RowParameter), Sql.SimpleName(member)),
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

    /// <summary>
    /// Each expression becomes a plain argument in a comma-separated argument list under the given
    /// function name.
    /// </summary>
    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
        => Sql.FunctionExpr(Sql.SingleNameExpr(name),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                [.. arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument))])));
}
