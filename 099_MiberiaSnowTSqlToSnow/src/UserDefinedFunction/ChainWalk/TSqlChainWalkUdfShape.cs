/*
 * Recognizes a scalar T-SQL function that follows a linked chain of rows by id and joins a text
 * value from each row into one string, and captures the parts as a TSqlChainWalkUdf. Any mismatch
 * makes it return null. Read checks the single integer parameter, the leading DECLAREs and a
 * four-statement skeleton, then passes the WHILE body to ReadLoopBody. ReadLoopBody splits that
 * body into the row SELECT (ReadRowQuery), the guarded append (ReadAppend) and the step to the
 * next id. A PartialWalk record gathers the pieces, and Complete checks them against the declared
 * types and lengths. Variable names are compared ignoring case, and Flatten inlines compound
 * blocks before any statements are counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using System.Text.RegularExpressions;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

public static class TSqlChainWalkUdfShape
{
    /// <summary>
    /// Matches a letter or underscore followed by letters, digits or underscores, so only plain
    /// alias and column names pass.
    /// </summary>
    private static readonly Regex RegularIdentifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

    public static TSqlChainWalkUdf? Read(SqlCreateFunction function)
    {
        if (SingleParameter(function) is not { DataType: var dataType } parameter
            || IdType(dataType) is not { } idType
            || !function.Body.HasValue || function.Body.Value is not TSqlRoutineBody body
            || body.GetStatements() is not { } body_statements)
            return null;
        // The parameter name is matched against the SET that seeds the current id and against the
        // @cur <> @p guard inside the loop.
        var start = parameter.GetParameterName();
        var statements = Flatten(body_statements).ToList();
        var declared = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        var index = 0;
        // Only leading DECLAREs are consumed here. A DECLARE placed later counts toward the four
        // remaining statements and breaks the shape.
        while (index < statements.Count && statements[index] is SqlDeclareStatement declare)
        {
            if (!ReadDeclare(declare, declared)) return null;
            index++;
        }
        // The count check comes first and short-circuits, so index + 3 is always in range when the
        // later tests run.
        if (statements.Count - index != 4
            || ReadInitialization(statements[index], statements[index + 1], start) is not (var chain, var current, var initial)
            || statements[index + 2] is not SqlWhile loop || !IsNotNullTest(loop.Condition, current)
            || !ReturnsVariable(statements[index + 3], chain)
            || ReadLoopBody(loop, start, chain, current) is not { Separator: { } separator } walk)
            return null;
        return Complete(walk, initial, separator, idType, declared);
    }

    /// <summary>
    /// The four locals must be distinct. They must also be exactly the declared set: declared.Count
    /// must equal four, so any extra DECLARE rejects the function.
    /// </summary>
    private static TSqlChainWalkUdf? Complete(PartialWalk walk, SqlLiteralExpr initial, SqlLiteralExpr separator, SqlType idType, IReadOnlyDictionary<string, SqlDataType> declared)
    {
        var names = new[] { walk.Chain, walk.Current, walk.Next, walk.Item };
        if (declared.Count != names.Length || names.Distinct(StringComparer.OrdinalIgnoreCase).Count() != names.Length || !names.All(declared.ContainsKey)) return null;
        var chainLength = DeclaredLength(declared[walk.Chain]);
        // The text of the seed literal is measured against the chain variable's declared length,
        // for example a VARCHAR(200) chain.
        if (chainLength == null || initial.Literal.Text.Length > chainLength) return null;
        var itemLength = DeclaredLength(declared[walk.Item]);
        // Uses exact enum equality with the parameter's type, so an INT parameter with BIGINT
        // current or next locals is rejected.
        if (itemLength == null || IdType(declared[walk.Current]) != idType || IdType(declared[walk.Next]) != idType) return null;
        return new()
        {
            StartParameter = walk.Start, IdType = idType, Locals = names, ChainLength = chainLength.Value,
            ItemLength = itemLength.Value, InitialChain = initial, Separator = separator,
            Table = walk.Table, Alias = walk.Alias, KeyColumn = walk.KeyColumn, NextColumn = walk.NextColumn,
            Item = walk.ItemValue, ItemColumns = walk.ItemColumns,
        };
    }

    public static bool IsRegularIdentifier(string name) => RegularIdentifier.IsMatch(name);

    /// <summary>
    /// VARCHAR(100) or NVARCHAR(100) yields 100. Any other type, or a precision that is not
    /// positive, yields null.
    /// </summary>
    public static long? DeclaredLength(SqlDataType dataType) =>
        dataType.Value is SqlType.Varchar or SqlType.NVarchar && dataType.GetSize() is { Precision: > 0 } size ? size.Precision : null;

    /// <summary>
    /// Returns the matched type itself rather than a flag, so callers can compare the integer kinds
    /// exactly.
    /// </summary>
    public static SqlType? IdType(SqlDataType dataType) => dataType.Value is SqlType.Bigint or SqlType.Int or SqlType.Integer or SqlType.Smallint or SqlType.Tinyint ? dataType.Value : null;

    /// <summary>
    /// Accepts exactly one parameter, and only when it has no default value and is not OUTPUT.
    /// </summary>
    private static TSqlProcedureParameter? SingleParameter(SqlCreateFunction function) =>
        function.ParameterList.HasValue && function.ParameterList.Value.ParametersDeclarionList is [TSqlProcedureParameter parameter]
            && !parameter.Default.HasValue && !parameter.OutOrOutput.HasValue ? parameter : null;

    /// <summary>
    /// Fails on an initializer, a missing data type attribute, a declaration that is not a local
    /// variable, or a repeated name. TryAdd rejects repeats using the dictionary's case-insensitive
    /// comparer.
    /// </summary>
    private static bool ReadDeclare(SqlDeclareStatement declare, Dictionary<string, SqlDataType> declared)
    {
        if (!declare.Value.HasValue) return false;
        foreach (var declaration in declare.Value.Value.GetDeclarationItems())
        {
            if ((declaration is SqlDeclarationItemWithSemiColon item ? item.Item : declaration) is not SqlLocalVariableDeclare variables
                || variables.AssignExpression.HasValue || !variables.DataType.HasValue
                || variables.DataType.Value is not SqlDataTypeAttribute { DataType: { } dataType }) return false;
            foreach (var name in variables.VariablesNames.Names)
                if (!declared.TryAdd(name.GetName(NameFormat.FullyQualifiedName), dataType)) return false;
        }
        return true;
    }

    private static (string Chain, string Current, SqlLiteralExpr InitialChain)? ReadInitialization(ISqlStatement first, ISqlStatement second, string start)
    {
        if (PlainSet(first) is not (var chain, var chain_value)
            || PlainSet(second) is not (var current, var current_value)) return null;
        if (chain_value is SqlLiteralExpr literal && IsStringLiteral(literal) && IsVariable(current_value, start)) return (chain, current, literal);
        if (current_value is SqlLiteralExpr current_literal && IsStringLiteral(current_literal) && IsVariable(chain_value, start)) return (current, chain, current_literal);
        return null;
    }

    private static PartialWalk? ReadLoopBody(SqlWhile loop, string start, string chain, string current)
    {
        var statements = Flatten(loop.Body.Statements).ToList();
        if (statements.Count != 3 || ReadRowQuery(statements[0], current) is not { } row
            || ReadAppend(statements[1], start, current, chain, row.Item) is not { } separator
            || PlainSet(statements[2]) is not (var next_step, var next_value)
            || !SameVariable(next_step, current) || !IsVariable(next_value, row.Next)) return null;
        // The row result has only its required fields set. The with expression copies it and adds
        // Start, Chain, Current and Separator.
        return row with { Start = start, Chain = chain, Current = current, Separator = separator };
    }

    private static PartialWalk? ReadRowQuery(ISqlStatement statement, string current)
    {
        // Requires a SELECT with no start options, two body clauses and two columns, reading one
        // aliased table, with a WHERE that compares alias.key to @current.
        if (statement is not SqlSelect { SelectBody: { StartOptions.Count: 0, SelectBodyClauses.Count: 2, Columns.Count: 2 } body }
            || body.FromClause is not { Tables: [ { } table_element ] } || table_element is not SqlTableOrQueryFactor table
            || AliasOf(table) is not { } alias || body.WhereClause is not { } where
            || ReadKeyMatch(where.Condition, alias, current) is not { } key) return null;
        var items = new List<(string Name, SqlExpr Value)>();
        foreach (var column in body.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr item, Operator.Kind: Operator.Assignment } assignment)
                return null;
            items.Add((item.GetName(NameFormat.FullyQualifiedName), assignment.Expression));
        }
        // Tries each column as the next pointer in turn, and the first order that fits wins. Each
        // attempt starts a fresh column list, so columns from a failed attempt are discarded.
        foreach (var (next_entry, item_entry) in new[] { (items[0], items[1]), (items[1], items[0]) })
        {
            var columns = new List<string>();
            if (ColumnOf(next_entry.Value, alias) is { } next && ReadItem(item_entry.Value, alias, columns))
                return new() { Next = next_entry.Name, Item = item_entry.Name, ItemValue = item_entry.Value, ItemColumns = columns, Table = table, Alias = alias, KeyColumn = key, NextColumn = next };
        }
        return null;
    }

    private static SqlLiteralExpr? ReadAppend(ISqlStatement statement, string start, string current, string chain, string item)
    {
        if (statement is not SqlBaseIf { ElseIf.Count: 0 } outer || outer.Else.HasValue
            || outer.ConditionalExpression is not SqlDifferent different
            || !IsVariablePair(different.Left, different.Right, current, start)
            || Flatten(outer.Statements).ToList() is not [ SqlBaseIf { ElseIf.Count: 0 } inner, var append_statement ] || inner.Else.HasValue
            || !IsLengthPositive(inner.ConditionalExpression, chain)
            || Flatten(inner.Statements).ToList() is not [ var separator_statement ]
            || AppendedTo(separator_statement, chain) is not SqlLiteralExpr separator || !IsStringLiteral(separator)
            || AppendedTo(append_statement, chain) is not { } append || !IsVariable(append, item)) return null;
        return separator;
    }

    private static SqlExpr? AppendedTo(ISqlStatement statement, string variable) =>
        PlainSet(statement) is (var name, SqlPlus plus) && SameVariable(name, variable) && IsVariable(plus.Left, variable) ? plus.Right : null;

    private static bool IsLengthPositive(SqlExpr condition, string chain)
    {
        // The right side must be a literal whose text is exactly "0", and the function name must
        // be LEN in any case.
        if (condition is not SqlGt { Left: SqlFunctionExpr { Name: var name, ArgumentList.Arguments: [ SqlArgument argument ] }, Right: SqlLiteralExpr { Literal.Text: "0" } }
            || !string.Equals(IdentifierOf(name), "LEN", StringComparison.OrdinalIgnoreCase)) return false;
        return IsVariable(argument.Expr, chain);
    }

    /// <summary>
    /// The variable may sit on either side of the equality. When it is on the right, the left
    /// column is tried first.
    /// </summary>
    private static string? ReadKeyMatch(SqlExpr condition, string alias, string current)
    {
        if (condition is not SqlEql equality) return null;
        return (IsVariable(equality.Right, current) ? ColumnOf(equality.Left, alias) : null)
            ?? (IsVariable(equality.Left, current) ? ColumnOf(equality.Right, alias) : null);
    }

    /// <summary>
    /// Accepts a tree of + over string literals and alias columns and collects the columns left to
    /// right. For example, t.first + ' ' + t.last gives [first, last]. Any other node returns false
    /// and leaves the list partly filled.
    /// </summary>
    private static bool ReadItem(SqlExpr value, string alias, List<string> columns)
    {
        switch (value)
        {
            case SqlPlus plus:
                return ReadItem(plus.Left, alias, columns) && ReadItem(plus.Right, alias, columns);
            case SqlLiteralExpr literal:
                return IsStringLiteral(literal);
        }
        if (ColumnOf(value, alias) is not { } column) return false;
        columns.Add(column);
        return true;
    }

    /// <summary>
    /// Accepts both qualified-name forms, matches the alias ignoring case, and returns the column
    /// only when its text is a regular identifier.
    /// </summary>
    public static string? ColumnOf(SqlExpr expression, string alias)
    {
        var (reference_alias, column) = expression switch
        {
            SqlQualifiedNameExpr name => (IdentifierOf(name.Left), IdentifierOf(name.Right)),
            TSqlQualifiedNameExpr { Dot.Text: "." } name => (IdentifierOf(name.Left), name.Right.Name.Text),
            _ => (null, null),
        };
        return reference_alias is null || column is null || !string.Equals(reference_alias, alias, StringComparison.OrdinalIgnoreCase) || !IsRegularIdentifier(column) ? null : column;
    }

    private static string? IdentifierOf(SqlExpr expression) => expression is SqlSingleNameExpr { } single ? single.Name.Text
        : expression is TSqlSingleNameExpr transact ? transact.Name.Text : null;

    /// <summary>
    /// The table must carry exactly one option, an AS correlation name whose text is a regular
    /// identifier.
    /// </summary>
    private static string? AliasOf(SqlTableOrQueryFactor table) =>
        table.Options.Count == 1 && table.Options[0] is SqlAsCorrelationName { CorrelationName.HasValue: true } correlation
            && correlation.CorrelationName.Value is SqlSimpleName { Name: { } name } && IsRegularIdentifier(name.Text) ? name.Text : null;

    private static bool IsNotNullTest(SqlExpr condition, string variable) => condition is ISqlNullCheck { } check && check.IsNegated() && IsVariable(check.GetNullCheckOperand(), variable);

    private static bool ReturnsVariable(ISqlStatement statement, string variable) =>
        statement is SqlReturnStatement { ReturnValue.HasValue: true } return_statement && return_statement.ReturnValue.Value is SqlExpr value && IsVariable(value, variable);

    /// <summary>
    /// An absent operator or a plain assignment passes. Any other operator kind, such as +=, is
    /// rejected.
    /// </summary>
    private static (string Name, SqlExpr Value)? PlainSet(ISqlStatement statement) =>
        statement is TSqlSetLocalVariableStatement value_set && value_set.Expr.HasValue && (!value_set.Operator.HasValue || value_set.Operator.Value.Kind == Operator.Assignment)
            ? (value_set.VariableName.GetName(NameFormat.FullyQualifiedName), value_set.Expr.Value)
            : null;

    private static bool IsVariablePair(SqlExpr left, SqlExpr right, string first, string second) =>
        IsVariable(left, first) && IsVariable(right, second) || IsVariable(left, second) && IsVariable(right, first);

    private static bool IsVariable(SqlExpr expression, string variable) => expression is TSqlAtNameExpr name && SameVariable(name.GetName(NameFormat.FullyQualifiedName), variable);

    private static bool SameVariable(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    private static bool IsStringLiteral(SqlExpr expression) => expression is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NLiteral };

    /// <summary>
    /// Lazily unwraps TSqlStat wrappers and recursively inlines compound statements, so the nesting
    /// of blocks does not change the statement counts.
    /// </summary>
    private static IEnumerable<ISqlStatement> Flatten(IEnumerable<ISqlStatement> statements)
    {
        foreach (var item in statements)
        {
            var statement = item is TSqlStat script ? script.Stat : item;
            if (statement is SqlCompoundStat compound) foreach (var child in Flatten(compound.Statements)) yield return child;
            else yield return statement;
        }
    }

    /// <summary>
    /// ReadRowQuery fills the required members, and ReadLoopBody later fills Start, Chain, Current
    /// and Separator, which is why those default to empty or null.
    /// </summary>
    private sealed record PartialWalk
    {
        public string Start { get; init; } = "";
        public string Chain { get; init; } = "";
        public string Current { get; init; } = "";
        public required string Next { get; init; }
        public required string Item { get; init; }
        public required SqlExpr ItemValue { get; init; }
        public required IReadOnlyList<string> ItemColumns { get; init; }
        public required SqlTableOrQueryFactor Table { get; init; }
        public required string Alias { get; init; }
        public required string KeyColumn { get; init; }
        public required string NextColumn { get; init; }
        /// <summary>
        /// Read rejects a walk whose separator is still null.
        /// </summary>
        public SqlLiteralExpr? Separator { get; init; }
    }
}
