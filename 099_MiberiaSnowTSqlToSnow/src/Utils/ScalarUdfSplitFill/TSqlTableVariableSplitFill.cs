using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill
{
    /// <summary>
    /// A <c>TABLE</c> variable of one <c>INT</c> column in a scalar function, declared alone and filled
    /// once by <c>INSERT INTO @t SELECT value FROM STRING_SPLIT(@list, ',') AS s</c>. Every later
    /// statement reads it only as <c>EXISTS (SELECT 1 FROM @t AS c WHERE id = n)</c> or as
    /// <c>(SELECT STRING_AGG(id, '') WITHIN GROUP (ORDER BY id) FROM @t AS c)</c>.
    /// </summary>
    public sealed partial class TSqlTableVariableSplitFill
    {
        /// <summary>
        /// The ceiling for an aggregate read, and for any list parameter whose length is used as a
        /// bound. A read whose joined text could pass 4000 characters is declined.
        /// </summary>
        private const long LongestAggregatedText = 4000L;

        private const int StringAggArgumentCount = 2;

        private const int ReplaceArgumentCount = 3;

        private const int IsNullArgumentCount = 2;

        private const char Backslash = '\\';

        private TSqlTableVariableSplitFill(
            string variableName,
            string columnName,
            SqlLocalVariableDeclare declaration,
            SqlInsertStatement insert,
            SqlExpr list,
            SqlExpr separator)
        {
            VariableName = variableName;
            ColumnName = columnName;
            Declaration = declaration;
            Insert = insert;
            List = list;
            Separator = separator;
        }

        /// <summary>
        /// The table variable's normalized name.
        /// </summary>
        public string VariableName { get; }

        /// <summary>
        /// The normalized name of the table's one <c>INT</c> column.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// The table variable's declaration.
        /// </summary>
        public SqlLocalVariableDeclare Declaration { get; }

        /// <summary>
        /// The <c>INSERT</c> that fills the variable from the split list.
        /// </summary>
        public SqlInsertStatement Insert { get; }

        /// <summary>
        /// The list the split divides.
        /// </summary>
        public SqlExpr List { get; }

        /// <summary>
        /// The one character the split divides on.
        /// </summary>
        public SqlExpr Separator { get; }

        /// <summary>
        /// Recognizes the complete pattern and returns one fill per table variable, or nothing when any
        /// piece is missing or any read is outside it.
        /// </summary>
        public static IReadOnlyList<TSqlTableVariableSplitFill> Recognize(SqlCreateFunction function)
        {
            if (function.Body.HasValue
                && function.Body.Value is TSqlRoutineBody body
                && body.GetStatements() != null)
            {
                // Only parameters listed here can bound a list. A fill whose list length cannot be
                // proven is not recognized, so it later counts as an unrecognized read.
                var unparameterized = ParameterLengths(function);
                // Statements are unwrapped first, so a lone statement in a block is seen as
                // itself. The positions in this list are the order that the "after its fill" rule
                // compares.
                var statements = body.GetStatements().Select(TSqlStatementBlockExtensions.UnwrapStatement).ToList();
                var declarations = new Dictionary<string, SqlLocalVariableDeclare>(StringComparer.Ordinal);
                // The fill, and the upper bound of its list's length, per variable.
                var fillIndexes = new Dictionary<string, int>(StringComparer.Ordinal);
                var bounds = new Dictionary<string, long>(StringComparer.Ordinal);
                var fills = new List<TSqlTableVariableSplitFill>();
                // Positions of the declarations and fills this pass has matched. The second loop
                // skips them; every other statement must pass the read walk.
                var consumed = new HashSet<int>();

                for (var index = 0; index < statements.Count; index++)
                {
                    // A declaration must come before its fill. An INSERT met before the DECLARE
                    // finds no entry, is not consumed, and so makes the second loop decline.
                    if (statements[index] is SqlDeclareStatement declare
                        && SingleTableVariable(declare) is { } tableVariable)
                    {
                        // If the same name is declared again, the entry is overwritten. The count
                        // check below still needs exactly one fill per name.
                        declarations[DeclaredName(tableVariable)] = tableVariable;
                        consumed.Add(index);
                        continue;
                    }

                    if (statements[index] is not SqlInsertStatement insert)
                    {
                        continue;
                    }

                    var variable = TSqlTableVariableConstantFill.TargetVariable(insert);
                    // Only the first matching INSERT into a variable becomes its fill. A second
                    // INSERT into the same variable is not consumed, so the walk below must judge
                    // it like any other statement.
                    if (variable == null
                        || !declarations.TryGetValue(variable, out var declaration)
                        || fillIndexes.ContainsKey(variable))
                    {
                        continue;
                    }

                    var fill = Read(declaration, insert);
                    // Both the shape and a provable list length are required. Without the length,
                    // the aggregate's size cannot be bounded below.
                    if (fill != null && ListLength(fill.List, unparameterized) is { } length)
                    {
                        fills.Add(fill);
                        fillIndexes[variable] = index;
                        bounds[variable] = length;
                        consumed.Add(index);
                    }
                }

                // Every declared table variable must have its fill.
                if (fills.Count == 0 || fills.Count != declarations.Count)
                {
                    return Array.Empty<TSqlTableVariableSplitFill>();
                }

                // Every other statement may read a fill only through the recognized reads, and only
                // after the fill.
                for (var index = 0; index < statements.Count; index++)
                {
                    if (consumed.Contains(index))
                    {
                        continue;
                    }

                    // A statement that is not a Compound cannot be walked. It is treated as a read
                    // outside the pattern and declines.
                    if (statements[index] is not Compound statement
                        || !ReadsOnlyThroughSplitReads(
                            statement,
                            index,
                            fills,
                            fillIndexes,
                            bounds))
                    {
                        return Array.Empty<TSqlTableVariableSplitFill>();
                    }
                }

                return fills;
            }

            return Array.Empty<TSqlTableVariableSplitFill>();
        }

        /// <summary>
        /// Reads one <c>INSERT INTO @t SELECT value FROM STRING_SPLIT(@list, ',') AS s</c>, or nothing
        /// when it is not that shape: one <c>INT</c> column, a column list that names only that column
        /// if there is one, a separator of one character other than <c>'\'</c>, and no <c>TOP</c>,
        /// <c>OUTPUT</c>, table hint or <c>DEFAULT VALUES</c>.
        /// </summary>
        /// <param name="declaration">The table variable's declaration.</param>
        /// <param name="insert">The statement that fills it.</param>
        public static TSqlTableVariableSplitFill Read(
            SqlLocalVariableDeclare declaration,
            SqlInsertStatement insert)
        {
            var column = IntegerColumn(declaration);
            if (column != null
                && insert != null
                && insert.InsertStart is SqlInsertStartKeyword
                && insert.Body is TSqlInsertBodyStatement into
                && !into.Top.HasValue
                && !into.OutputClause.HasValue
                && into.IntoBody is TSqlInsertIntoBodyStatement body
                && !body.WithTableHint.HasValue
                && !body.OutputClause.HasValue
                && !body.DefaultValues.HasValue
                && body.InsertBody is { HasValue: true, Value: SqlInsertValuesSubQuery subQuery }
                && !subQuery.ColumnList.HasValue
                && subQuery.QueryExpression is SqlSelect select
                && TSqlTableVariableConstantFill.TargetVariable(insert) is { } variable
                && variable == TSqlParameterNameUtils.NormalizeDeclaration(declaration.VariablesNames.Names.First)
                && NamesOnlyColumn(body, column)
                && SplitCall(select) is { } split)
            {
                var arguments = split.ArgumentList.Arguments;
                // Argument 0 is the list and argument 1 is the separator. The separator must be a
                // string literal of exactly one character; a longer, empty or non-literal
                // separator is not matched, and neither is a backslash.
                if (FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is { } list
                    && FunctionArgumentUtils.ToRegularArgument(arguments[1])?.Expr is { } separator
                    && TSqlStringLiteral.TryGetValue(separator, out var text)
                    && text.Length == 1
                    && text[0] != Backslash)
                {
                    return new TSqlTableVariableSplitFill(
                        variable,
                        TSqlParameterNameUtils.Normalize(column.ColumnName),
                        declaration,
                        insert,
                        list,
                        separator);
                }
            }

            return null;
        }

        /// <summary>
        /// Whether every sub-query anywhere in <paramref name="expressions"/> is one of the recognized
        /// aggregate reads, and every <c>EXISTS</c> that is a recognized membership test is skipped
        /// whole. Returns <c>true</c> when nothing else is found.
        /// </summary>
        public static bool ReadsQueriesOnlyThroughFills(
            IEnumerable<SqlExpr> expressions,
            IReadOnlyList<TSqlTableVariableSplitFill> fills)
        {
            // The walk is iterative, so deep expression trees do not recurse. Children are pushed
            // in reverse, so the visit order is not source order; only the yes/no result matters
            // here.
            var pending = new Stack<Compound>(expressions);
            while (pending.Count > 0)
            {
                var expression = pending.Pop();
                switch (expression)
                {
                    // A recognized EXISTS or aggregate is skipped whole. Its inner reference to
                    // the table variable is therefore never looked at again.
                    case SqlExistsPredicate exists
                        when FindMembersRead(exists, fills) != null:
                    case SqlSubQuery subQuery
                        when FindAggregateRead(subQuery, fills) != null:
                        continue;
                    // This case must stay after the aggregate case: any other sub-query, even one
                    // that never touches a fill, makes the answer false.
                    case SqlSubQuery:
                        // A sub-query that is not an aggregate read.
                        return false;
                }

                foreach (var child in expression.Children())
                {
                    if (child is { } compound)
                    {
                        pending.Push(compound);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Matches an <c>EXISTS</c> that is a membership test of one of the split tables:
        /// <c>EXISTS (SELECT 1 FROM @t AS c WHERE id = n)</c>.
        /// </summary>
        public static (
            TSqlTableVariableSplitFill Fill,
            IReadOnlyList<SqlExpr> Members)?
            FindMembersRead(SqlExistsPredicate exists, IReadOnlyList<TSqlTableVariableSplitFill> fills)
        {
            foreach (var fill in fills)
            {
                if (fill.ReadMembers(exists) is { } members)
                {
                    return (fill, members);
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the scalar sub-query that is the aggregate of one of the split tables:
        /// <c>(SELECT STRING_AGG(id, '') WITHIN GROUP (ORDER BY id) FROM @t AS c)</c>.
        /// </summary>
        public static (TSqlTableVariableSplitFill Fill, TSqlSplitFillAggregate Aggregate)?
            FindAggregateRead(
                SqlSubQuery subQuery,
                IReadOnlyList<TSqlTableVariableSplitFill> fills)
        {
            foreach (var fill in fills)
            {
                if (fill.ReadAggregate(subQuery) is { } aggregate)
                {
                    return (fill, aggregate);
                }
            }

            return null;
        }

        /// <summary>
        /// Whether the split list reads the variable named <paramref name="variable"/>.
        /// </summary>
        public bool ReadsVariable(string variable)
        {
            var name = TSqlParameterNameUtils.NormalizeDeclaration(variable);
            // The list itself is included along with its descendants, so a bare variable as the
            // list is also found.
            return List.DescendentCompounds()
                .Prepend<Compound>(List)
                .OfType<TSqlAtNameExpr>()
                .Any(read => TSqlParameterNameUtils.NormalizeDeclaration(read.Name.Text) == name);
        }

        /// <summary>
        /// Whether <paramref name="cast"/>'s declared length holds every character the aggregate can produce.
        /// </summary>
        private static bool KeepsEveryCharacter(
            SqlCastSpecification cast,
            long joinedLength) =>
            joinedLength <= LongestAggregatedText
            && StringCastType(cast) is { } castType
            && TSqlDataTypeSizeUtils.TryGetDeclaredLength(castType, 0L, out var size)
            && size >= joinedLength;

        /// <summary>
        /// Whether the select reads the variable alone: one column, no start options, no <c>ORDER
        /// BY</c>, offset or fetch, the variable as the only table with no arguments and no option but
        /// a correlation name, exactly <paramref name="clauseCount"/> clauses and a <c>WHERE</c> when
        /// more than one. Returns the normalized correlation name, empty when there is none, or
        /// <c>null</c>.
        /// </summary>
        private string ReadsTheVariableAlone(SqlSelect select, int clauseCount)
        {
            if (select != null
                && !select.OrderBy.HasValue
                && !select.ResultOffset.HasValue
                && !select.FetchFirstClause.HasValue
                && select.SelectBody is SqlSelectBody body
                && body.StartOptions is { Count: 0 }
                && body.Columns is { Count: 1 }
                && body.SelectBodyClauses.Count == clauseCount
                && body.FromClause is { Tables: { Count: 1 } tables }
                && tables.First is TSqlVariableFactor factor
                && !factor.ArgumentList.HasValue
                && TSqlParameterNameUtils.NormalizeDeclaration(factor.Variable.GetName(NameFormat.Original)) == VariableName
                && factor.Options.All(option => option is SqlAsCorrelationName)
                && (clauseCount <= 1 || body.WhereClause != null))
            {
                // An empty string means there is no alias. NamesColumn then accepts only the bare
                // column name, never a qualified one.
                return factor.GetOption<SqlAsCorrelationName>() is { } alias
                    && alias.CorrelationName is { HasValue: true, Value: var name }
                    ? TSqlParameterNameUtils.Normalize(name.GetName(NameFormat.Original))
                    : string.Empty;
            }

            return null;
        }

        /// <summary>
        /// Whether <paramref name="expr"/> is the table's column, bare or qualified by <paramref name="correlation"/>.
        /// </summary>
        private bool NamesColumn(SqlExpr expr, string correlation)
            => expr switch
            {
                TSqlSingleNameExpr single =>
                    TSqlParameterNameUtils.Normalize(single.Name.Text) == ColumnName,
                TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr qualifier, Right: { } name } =>
                    correlation.Length > 0
                        && TSqlParameterNameUtils.Normalize(qualifier.Name.Text) == correlation
                        && TSqlParameterNameUtils.Normalize(name.GetName(NameFormat.Original)) == ColumnName,
                _ => false
            };

        /// <summary>
        /// The membership test of <c>@t</c>:
        /// <c>EXISTS (SELECT 1 FROM @t AS c WHERE id = n)</c>, or
        /// <c>EXISTS (SELECT 1 FROM @t AS c WHERE id IN (n, ...))</c> with integer literals. Returns the
        /// member expressions in written order, or <c>null</c> when the predicate is not that test.
        /// </summary>
        public IReadOnlyList<SqlExpr> ReadMembers(SqlExistsPredicate exists)
        {
            if (exists.TableSubQuery.QueryExpression is SqlSelect select
                && ReadsTheVariableAlone(select, clauseCount: 2) is { } correlation
                && select.SelectBody.Columns.First is SqlLiteralExpr or SqlExprName
                && select.SelectBody.WhereClause?.Condition is { } condition)
            {
                // Members must be integer literals, so the rewrite can test them against the split
                // values. "NOT IN" and an empty IN list are not matched.
                return TSqlIfConversionReader.Unparenthesized(condition) switch
                {
                    SqlEql equal
                        when NamesColumn(TSqlIfConversionReader.Unparenthesized(equal.Left), correlation)
                        && IsIntegerLiteral(TSqlIfConversionReader.Unparenthesized(equal.Right)) =>
                        new[] { TSqlIfConversionReader.Unparenthesized(equal.Right) },
                    SqlInPredicate { Not.HasValue: false, RowValuePredicand: var column, InPredicateValue: SqlParenthesizedExpr members }
                        when NamesColumn(TSqlIfConversionReader.Unparenthesized(column), correlation)
                        && members.Expr.Count > 0
                        && members.Expr.All(IsIntegerLiteral) =>
                        members.Expr.ToArray(),
                    _ => null
                };
            }

            return null;
        }

        /// <summary>
        /// The aggregate that is the table variable's scalar sub-query:
        /// <c>SELECT STRING_AGG(id, '') WITHIN GROUP (ORDER BY id) FROM @t AS c</c>, with a literal
        /// separator free of <c>'\'</c> and an order key without a <c>NULLS</c> clause.
        /// </summary>
        public TSqlSplitFillAggregate ReadAggregate(SqlSubQuery subQuery)
        {
            if (subQuery.QueryExpression is SqlSelect select
                && ReadsTheVariableAlone(select, clauseCount: 1) is { } correlation
                && select.SelectBody.Columns.First is SqlCompositeFunction
                {
                    // STRING_AGG takes exactly two arguments and exactly one post clause, which
                    // must be WITHIN GROUP.
                    ArgumentList.Arguments: { Count: StringAggArgumentCount } arguments,
                    PostFunctions: { Count: 1 } post
                } aggregate
                && TSqlFunctionIdentity.HasDirectAsciiName(aggregate, "STRING_AGG")
                && FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is { } concatenated
                && NamesColumn(concatenated, correlation)
                && FunctionArgumentUtils.ToRegularArgument(arguments[1])?.Expr is { } separator
                && TSqlStringLiteral.TryGetValue(separator, out var text)
                && !text.Contains(Backslash)
                && post.First is SqlWithinGroup { OrderBy: { Columns: { Count: 1 } keys } }
                && keys.First is SqlOrderDirection { Direc: var direction, NullsDirec.HasValue: false } key
                && NamesColumn(key.Expr, correlation))
            {
                // The separator's length feeds JoinedLength. The flag is true only for an explicit
                // DESC; no direction and ASC both give ascending.
                return new TSqlSplitFillAggregate(
                    separator,
                    text.Length,
                    direction is { HasValue: true, Value: SqlAscDescDirection { Direction.Kind: Miberia.AnsiSql.AST.Keyword.Desc } }
                );
            }

            return null;
        }

        /// <summary>
        /// The declared length of every non-output <c>CHAR(n)</c>/<c>VARCHAR(n)</c> parameter whose
        /// length is positive and at most 4000.
        /// </summary>
        private static Dictionary<string, long> ParameterLengths(SqlCreateFunction function)
        {
            var result = new Dictionary<string, long>(StringComparer.Ordinal);
            if (function.ParameterList.HasValue)
            {
                foreach (var parameter in function.ParameterList.Value.ParametersDeclarionList)
                {
                    // Output parameters are excluded, as are lengths outside 1 to 4000. A MAX or
                    // unreadable length gives no bound.
                    if (parameter is TSqlProcedureParameter plain
                        && !plain.OutOrOutput.HasValue
                        && plain.DataType is { Value: SqlType.Char or SqlType.Varchar } type
                        && TSqlDataTypeSizeUtils.TryGetDeclaredLength(type, 0, out var size)
                        && size > 0
                        && size <= LongestAggregatedText)
                    {
                        result[TSqlParameterNameUtils.NormalizeDeclaration(plain.GetParameterName())] = size;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The character length of a list expression the pass can prove: a parameter of declared
        /// length, or <c>REPLACE</c> removing a non-empty, letter-free literal from one of those.
        /// <c>null</c> when unproven.
        /// </summary>
        private static long? ListLength(SqlExpr list, Dictionary<string, long> parameterLengths)
        {
            switch (TSqlIfConversionReader.Unparenthesized(list))
            {
                // A parameter's declared length is an upper bound for its value's length.
                case TSqlAtNameExpr variable
                    when parameterLengths.TryGetValue(
                        TSqlParameterNameUtils.NormalizeDeclaration(variable.Name.Text),
                        out var declared):
                    return declared;
                // REPLACE with an empty replacement can only remove characters, so the inner
                // text's bound still holds. The removed literal must be non-empty and contain no
                // letters, or the call is not accepted.
                case SqlFunctionExpr
                {
                    ArgumentList.Arguments: { Count: ReplaceArgumentCount } arguments
                } function
                when TSqlFunctionIdentity.HasDirectAsciiName(function, "REPLACE") &&
                FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is { } text &&
                FunctionArgumentUtils.ToRegularArgument(arguments[1])?.Expr is { } removed &&
                TSqlStringLiteral.TryGetValue(removed, out var removedText) &&
                removedText.Length > 0 &&
                !removedText.Any(char.IsLetter) &&
                FunctionArgumentUtils.ToRegularArgument(arguments[2])?.Expr is { } inserted &&
                TSqlStringLiteral.TryGetValue(inserted, out var insertedText) &&
                insertedText.Length == 0:
                    return ListLength(text, parameterLengths);
            }

            return null;
        }

        /// <summary>
        /// The longest text an aggregate of the elements of a list of <paramref name="listLength"/>
        /// characters can reach when its separator has <paramref name="separatorLength"/> characters.
        /// </summary>
        private static long JoinedLength(long listLength, int separatorLength) =>
            listLength + 1 + separatorLength * listLength;

        /// <summary>
        /// The normalized name of the lone table variable the declaration declares, or <c>null</c>.
        /// </summary>
        public static string SingleTableVariableName(SqlDeclareStatement declare)
            => SingleTableVariable(declare) is { } declaration ? DeclaredName(declaration) : null;

        /// <summary>
        /// The declared variable's normalized name.
        /// </summary>
        private static string DeclaredName(SqlLocalVariableDeclare declaration) =>
            TSqlParameterNameUtils.NormalizeDeclaration(declaration.VariablesNames.Names.First);

        /// <summary>
        /// The declaration is exactly <c>DECLARE @t TABLE (...)</c>: one name, one table type, and no
        /// assignment.
        /// </summary>
        private static SqlLocalVariableDeclare SingleTableVariable(SqlDeclareStatement declare) =>
            declare.Value is { HasValue: true, Value: var value } &&
            value.GetDeclarationItems().ToList() is { Count: 1 } items &&
            (items[0] is SqlDeclarationItemWithSemiColon withSemiColon
                ? withSemiColon.Item
                : items[0]) is SqlLocalVariableDeclare
            {
                AssignExpression.HasValue: false,
                DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: SqlTableType } },
                VariablesNames.Names.Count: 1
            } declaration
                ? declaration
                : null;

        /// <summary>
        /// The table variable's one <c>INT</c> column, with no table constraint and no column option
        /// other than <c>NULL</c>/<c>NOT NULL</c>, or <c>null</c>.
        /// </summary>
        private static SqlColumnDefinition IntegerColumn(SqlLocalVariableDeclare declaration) =>
            declaration.VariablesNames.Names.Count == 1 &&
            declaration.AssignExpression.HasValue == false &&
            declaration.DataType is
            {
                HasValue: true,
                Value: SqlDataTypeAttribute
                {
                    DataType: SqlTableType
                    {
                        Elements: SqlTableTypeColumnDefinition
                        {
                            // Table constraints are not allowed, and neither is any column option
                            // except NULL or NOT NULL, so keys, defaults and checks all reject the
                            // column.
                            ColumnDefintionList: TSqlTableElementList { TableConstraints.Count: 0 } list
                        }
                    }
                }
            }
            && list.TableElements is { Count: 1 } elements
            && elements.First is SqlColumnDefinition
            {
                ColumnType: { HasValue: true, Value.Value: SqlType.Int or SqlType.Integer }
            } column
            && column.ColumnOptions.All(static option => option is SqlNullColumnConstraint)
                ? column
                : null;

        /// <summary>
        /// Whether the fill's column list, if it has one, names only the table's column.
        /// </summary>
        private static bool NamesOnlyColumn(TSqlInsertIntoBodyStatement into, SqlColumnDefinition column) =>
            into.ColumnList is not { HasValue: true, Value.Expr.Count: var count }
            || (count == 1 &&
                into.ColumnList.Value.Expr.First is TSqlSingleNameExpr single &&
                TSqlParameterNameUtils.Normalize(single.Name.Text) == TSqlParameterNameUtils.Normalize(column.ColumnName));

        /// <summary>
        /// The fill's body is exactly <c>SELECT value FROM STRING_SPLIT(@list, ',') AS s</c>,
        /// returning the splitting call.
        /// </summary>
        private static SqlTableValuedFunctionCall SplitCall(SqlSelect select) =>

            select is
            {
                OrderBy.HasValue: false,
                ResultOffset.HasValue: false,
                FetchFirstClause.HasValue: false,
                SelectBody:
                {
                    StartOptions.Count: 0,
                    Columns: { Count: 1 },
                    SelectBodyClauses: { Count: 1 },
                    Columns.First: TSqlSingleNameExpr { Name.Text: var first },
                    FromClause.Tables: { Count: 1 }
                } body
            } && string.Equals(first, "value", StringComparison.OrdinalIgnoreCase) &&
            body.FromClause.Tables.First is SqlTableValuedFunctionCall call
            && IsStringSplit(call)
            && call.Options.All(static option => option is SqlAsCorrelationName)
                ? call
                : null;

        /// <summary>
        /// An iterative, depth-first walk over a body statement that reports whether each read of a
        /// fill table is a recognized membership test or aggregate placed after its fill. An aggregate
        /// inside an expression counts only where it is reachable through text-keeping operands, and
        /// must fit 4000 characters or the length of the character cast around it.
        /// </summary>
        private static bool ReadsOnlyThroughSplitReads(
            Compound statement,
            int index,
            List<TSqlTableVariableSplitFill> fills,
            Dictionary<string, int> fillIndexes,
            Dictionary<string, long> bounds)
        {
            // ParentIsExpression records whether the node sits below an expression. Such a node
            // counts as a read site only if its parent marked it as text-keeping in the "text"
            // set.
            var pending = new Stack<(Compound Compound, bool ParentIsExpression)>();
            // Reference equality is used so that two structurally equal nodes in different places
            // are not confused.
            var text = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            pending.Push((statement, false));
            while (pending.Count > 0)
            {
                var (compound, parentIsExpression) = pending.Pop();
                // Statement-level nodes are always reachable. Inside an expression, an aggregate
                // under something like LEN or a comparison is not reachable and declines.
                var reachable = !parentIsExpression || text.Contains(compound);
                switch (compound)
                {
                    // A jump could reach a read out of order.
                    case SqlGoto:
                        // GOTO declines the whole function even when no fill is involved.
                        return false;
                    case SqlExistsPredicate exists
                        when FindMembersRead(exists, fills) is { } member:
                        if (index >= fillIndexes[member.Fill.VariableName])
                        {
                            continue;
                        }

                        return false;
                    // This case must stay before the bare sub-query case. It consumes the cast
                    // with "continue", so the nested sub-query is judged against the cast's length
                    // and is not checked again on its own.
                    case SqlCastSpecification cast
                        when cast.CastOperand is { Operand.HasValue1: true }
                        && cast.CastOperand.Operand.Value1 is SqlSubQuery nested
                        && FindAggregateRead(nested, fills) is { } nestedRead:
                        // An aggregate under a character cast must fit the cast's length.
                        if (reachable
                            && index >= fillIndexes[nestedRead.Fill.VariableName]
                            && KeepsEveryCharacter(cast, JoinedLength(bounds[nestedRead.Fill.VariableName], nestedRead.Aggregate.SeparatorLength)))
                        {
                            continue;
                        }

                        return false;
                    case SqlSubQuery subQuery
                        when FindAggregateRead(subQuery, fills) is { } read:
                        if (reachable
                            && index >= fillIndexes[read.Fill.VariableName]
                            && JoinedLength(bounds[read.Fill.VariableName], read.Aggregate.SeparatorLength) <= LongestAggregatedText)
                        {
                            continue;
                        }

                        return false;
                    // These cases come after the recognized reads. A recognized read stops the
                    // walk with "continue", so only references outside a membership test or
                    // aggregate reach here.
                    case TSqlVariableFactor { Variable: var called }
                        when NamesAFill(
                                    called.GetName(NameFormat.Original),
                                    fills
                                ):
                    case TSqlAtNameExpr { Name.Text: var variable } when NamesAFill(
                                    variable,
                                    fills
                                ):
                        // Any other read of a fill's variable.
                        return false;
                }

                // Text-keeping operands are marked before the children are pushed. A child pops
                // after its parent, so the mark is in place when the child is checked.
                if (compound is SqlExpr expression && reachable)
                {
                    text.UnionWith(TextKeepingOperands(expression, fills));
                }

                foreach (var child in compound.Children())
                {
                    if (child is { } childCompound)
                    {
                        // Once inside an expression, every descendant stays "under an expression",
                        // even through a non-expression node.
                        pending.Push((childCompound, parentIsExpression || compound is SqlExpr));
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The operands of <paramref name="expr"/> that keep its text: the contents of a parenthesized
        /// expression, both operands of a <c>+</c>/<c>||</c> over text, every result of a <c>CASE</c>
        /// over text, and the kept value argument of an <c>ISNULL</c>. Empty for any other node.
        /// </summary>
        private static HashSet<Compound> TextKeepingOperands(
            SqlExpr expr,
            List<TSqlTableVariableSplitFill> fills)
        {
            var operands = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            if (expr is SqlParenthesizedExpr parenthesized)
            {
                operands.UnionWith(parenthesized.Expr);
            }
            else if (expr is SqlPlus or SqlConcatenation)
            {
                // Operands are kept only when both sides are text. A "+" with a number could turn
                // the aggregate into arithmetic.
                if (expr is SqlBinaryOperation { Left: var left, Right: var right }
                    && IsText([left, right], fills))
                {
                    operands.UnionWith([left, right]);
                }
            }
            else if (expr is SqlCaseExpr caseExpr)
            {
                var results = CaseResults(caseExpr);
                if (IsText(results, fills))
                {
                    operands.UnionWith(results);
                }
            }
            else if (expr is SqlFunctionExpr isNull
                && KeptIsNullArgument(isNull, fills) is { } keptArgument)
            {
                operands.Add(keptArgument);
            }

            return operands;
        }

        /// <summary>
        /// Every result expression of a <c>CASE</c>.
        /// </summary>
        private static List<SqlExpr> CaseResults(SqlCaseExpr caseExpr)
        {
            var results = new List<SqlExpr>();
            foreach (var option in caseExpr.CaseOption)
            {
                switch (option)
                {
                    case SqlCaseWhen whenOption:
                        results.Add(whenOption.Expr);
                        break;
                    case SqlCaseElse others:
                        results.Add(others.Expr);
                        break;
                }
            }

            return results;
        }

        /// <summary>
        /// The value argument of an <c>ISNULL</c> whose substitute is a string literal no longer than
        /// the value argument's provable text length, or <c>null</c>.
        /// </summary>
        private static SqlExpr KeptIsNullArgument(
            SqlFunctionExpr isNull,
            List<TSqlTableVariableSplitFill> fills) =>
            IsNullArgument(isNull) is { } keptArgument
            && FunctionArgumentUtils.ToRegularArgument(isNull.ArgumentList.Arguments[1])?.Expr is { } substitute
            && TSqlStringLiteral.TryGetValue(substitute, out var text)
            && TextLength(TSqlIfConversionReader.Unparenthesized(keptArgument), fills) is { } largest
            && text.Length <= largest
                ? keptArgument
                : null;

        /// <summary>
        /// <paramref name="isNull"/>'s value argument, or <c>null</c> when it is not an <c>ISNULL</c>
        /// of two arguments.
        /// </summary>
        private static SqlExpr IsNullArgument(SqlFunctionExpr isNull) =>
            TSqlFunctionIdentity.HasDirectAsciiName(isNull, "ISNULL")
            && isNull.ArgumentList.Arguments.Count == IsNullArgumentCount
                ? FunctionArgumentUtils.ToRegularArgument(isNull.ArgumentList.Arguments[0])?.Expr
                : null;

        /// <summary>
        /// <paramref name="expr"/>'s provable text length: 4000 for a fill aggregate, or the positive
        /// declared length of a <c>CHAR</c>/<c>VARCHAR</c> cast; <c>null</c> otherwise.
        /// </summary>
        private static long? TextLength(
            SqlExpr expr,
            List<TSqlTableVariableSplitFill> fills)
        {
            if (expr is SqlSubQuery subQuery
                && FindAggregateRead(subQuery, fills) is not null)
            {
                // Aggregate reads are accepted only when their joined length is at most 4000, so
                // 4000 is a safe bound for any of them.
                return LongestAggregatedText;
            }

            if (StringCastType(expr) is { } castType
                && TSqlDataTypeSizeUtils.TryGetDeclaredLength(castType, 0L, out var size)
                && size > 0)
            {
                return size;
            }

            return null;
        }

        /// <summary>
        /// Whether every expression in <paramref name="expressions"/> is text: a string literal,
        /// <c>NULL</c>, a <c>CHAR</c>/<c>VARCHAR</c> cast, a fill aggregate, or a <c>+</c>/<c>||</c>,
        /// <c>CASE</c> or <c>ISNULL</c> built from those. Anything else declines.
        /// </summary>
        // Written from its callers: an integer literal, and a call of STRING_SPLIT.
        private static bool IsIntegerLiteral(SqlExpr expr)
            => expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer };

        private static bool IsStringSplit(SqlTableValuedFunctionCall call)
            => string.Equals(call.Name.GetName(), "STRING_SPLIT", StringComparison.OrdinalIgnoreCase);

        private static bool IsText(
            IEnumerable<SqlExpr> expressions,
            List<TSqlTableVariableSplitFill> fills)
        {
            var pending = new Stack<SqlExpr>(expressions);
            while (pending.Count > 0)
            {
                // Parentheses are stripped first, so wrapped text is judged by what is inside.
                var expr = TSqlIfConversionReader.Unparenthesized(pending.Pop());
                if (!TSqlStringLiteral.TryGetValue(expr, out _)
                    && !ExpressionUtils.IsNullExpression(expr)
                    && StringCastType(expr) == null
                    && !(expr is SqlSubQuery subQuery && FindAggregateRead(subQuery, fills) is not null))
                {
                    switch (expr)
                    {
                        case SqlPlus or SqlConcatenation
                            when expr is SqlBinaryOperation { Left: var left, Right: var right }:
                            pending.Push(left);
                            pending.Push(right);
                            continue;
                        case SqlCaseExpr caseExpr:
                            CaseResults(caseExpr).ForEach(pending.Push);
                            continue;
                        // Only the value argument is followed. The substitute's type is not
                        // checked here; KeptIsNullArgument limits its length instead.
                        case SqlFunctionExpr isNull when IsNullArgument(isNull) is { } keptArgument:
                            pending.Push(keptArgument);
                            continue;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The first data type inside the target of <paramref name="expr"/>'s <c>CAST</c> when it is a
        /// <c>CHAR</c>/<c>VARCHAR</c>, <c>null</c> otherwise.
        /// </summary>
        private static SqlDataType StringCastType(SqlExpr expr)
        {
            SqlDataType castType = null;
            // Only the first data type found under the target is inspected.
            return expr is SqlCastSpecification cast &&
                   (castType =
                       cast.Target.DescendentCompounds().OfType<SqlDataType>().FirstOrDefault()) is
                   { Value: SqlType.Char or SqlType.Varchar }
                ? castType
                : null;
        }

        /// <summary>
        /// Whether <paramref name="name"/>, normalized, is some fill's variable.
        /// </summary>
        private static bool NamesAFill(string name, List<TSqlTableVariableSplitFill> fills)
        {
            // Names are compared after the same normalization as VariableName, so spelling
            // variants of one variable match.
            var normalized = TSqlParameterNameUtils.NormalizeDeclaration(name);
            return fills.Any(fill => fill.VariableName == normalized);
        }
    }
}
