using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes and rebuilds scalar UDFs that fill a table variable with
/// constant rows under a guard, aggregate with STRING_AGG over a source
/// LEFT JOIN'ed to that table variable as an anti-join, and return the
/// result. The UDF reads only its input parameters.
/// </summary>
public static class TSqlConstantRowsAntiJoinUdf
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>The table variable, its single column, and the column's declared length.</summary>
    private sealed record ExcludedTable(string Name, string Column, long Length);

    /// <summary>
    /// The remaining tables and conditions, the anti-join's exclusion
    /// equality, and its preserved side.
    /// </summary>
    private sealed record ConvertedSources(
        List<SqlTableReference> Tables,
        List<SqlExpr> Conditions,
        SqlEql ExcludedJoin,
        SqlExpr ExcludedExpression);

    private const int TrailingStatementCount = 3;
    private const int CoalesceArgumentCount = 2;
    private const int StringAggArgumentCount = 2;

    /// <summary>
    /// Whether the UDF declares the table variable and the VARCHAR(MAX)
    /// accumulator, fills the table under a guard, aggregates into the
    /// accumulator through the anti-join and returns it, reading nothing but
    /// its parameters.
    /// </summary>
    public static bool IsSupportedSource(SqlCreateFunction node)
    {
        HashSet<string>? parameters;
        // A parameter with a default or OUTPUT makes ReadParameters return null, which rejects the
        // UDF.
        if (!ReturnsMaxString(node)
            || (parameters = ReadParameters(node)) == null
            || node.Body is not { HasValue: true, Value: TSqlRoutineBody body }
            || body.GetStatements() is not { Count: > TrailingStatementCount } statements)
            return false;

        ExcludedTable? table = null;
        string? accumulator = null;
        // The last three statements must be the guard, the SELECT and the RETURN, in that order;
        // everything before them must be declarations. Example: 5 statements give 2 declarations
        // at indexes 0 and 1, the guard at 2.
        var declarationCount = statements.Count - TrailingStatementCount;
        for (var i = 0; i < declarationCount; i++)
            if (statements[i].GetStatement() is not SqlDeclareStatement declaration
                || !ReadDeclaration(declaration, parameters, ref table, ref accumulator))
                return false;

        // Both the table variable and the accumulator must be declared; a missing one rejects the
        // UDF.
        if (table == null ||
            accumulator == null)
            return false;
        if (statements[declarationCount].GetStatement() is not SqlBaseIf guard ||
            !IsGuardedConstantInsert(guard, table, parameters))
            return false;
        if (statements[declarationCount + 1].GetStatement() is not SqlSelect select ||
            !IsAntiJoinAggregate(select, table, accumulator, parameters))
            return false;

        return
            statements[declarationCount + 2].GetStatement() is SqlReturnStatement
            {
                ReturnValue: { HasValue: true, Value: SqlExpr returned }
            } &&
            ReturnsAccumulator(returned, accumulator, parameters);
    }

    /// <summary>
    /// A Snowflake $$ body with a single SELECT of the aggregate over the
    /// remaining sources, leaving out the rows whose preserved value is among
    /// the constants while the guard holds. The aggregate is NULL when
    /// nothing is counted.
    /// </summary>
    public static SqlRoutineBody? BuildBody
        (Sequence<ISqlStatement> statements, AstSourceBuilder decorations)
    {
        SqlBaseIf? guard = null;
        SqlSelect? select = null;
        SqlExpr? returned = null;
        // The first IF and the first SELECT with a FROM are taken; a later RETURN overwrites an
        // earlier one. Declarations and anything else are skipped.
        foreach (var statement in statements)
            switch (statement.GetStatement())
            {
                case SqlBaseIf candidate when guard == null:
                    guard = candidate;
                    break;
                case SqlSelect { SelectBody.FromClause: not null } candidate when select == null:
                    select = candidate;
                    break;
                case SqlReturnStatement { ReturnValue: { HasValue: true, Value: SqlExpr value } }:
                    returned = value;
                    break;
            }

        // Returns null when any expected piece is missing or the constant rows do not have one
        // value each.
        if (guard == null ||
            ConvertedConstants(guard) is not { } constants ||
            select == null)
            return null;

        // COUNT counts only non-null inputs, so the aggregate is NULL when
        // there is nothing to concatenate.
        if (AggregateExpression(select.SelectBody) is not SqlFunctionExpr aggregate
            || aggregate.ArgumentList.Arguments.FirstOrDefault()?.ToRegularArgument()?.Expr is not { } argument ||
            returned == null)
            return null;

        // Null when the FROM is not a single join chain with exactly one aliased LEFT JOIN, or
        // when the WHERE has no single null test through that alias.
        var sources = ReadConvertedSources(select.SelectBody);
        if (sources == null)
            return null;

        // COUNT skips NULL inputs, so when every concatenated value is NULL or no row survives,
        // the IFF yields NULL instead of an empty string; STRING_AGG in T-SQL returns NULL in that
        // case too.
        var aggregated = Function("IFF",
            Sql.Eql(Function("COUNT", argument), Sql.SignedNumericLiteral(0)),
            Sql.LiteralExpr(SqlLiteral.Null),
            aggregate);
        // Null when the return wraps the accumulator in something other than a two-argument call.
        if (ReplaceAccumulator(returned, aggregated) is not { } result)
            return null;

        // The preserved side of the exclusion equality is tested against the inserted constants,
        // standing in for the LEFT JOIN plus IS NULL test on the table variable.
        var IN = Sql.InPredicate(sources.ExcludedExpression,
            Sql.ParenthesizedExpr(constants.ToArray()));
        // Comments attached to the removed join equality move onto the IN predicate so they
        // survive the rewrite.
        decorations.CopyDecorations(IN, sources.ExcludedJoin, true);
        // Each side is wrapped in COALESCE(..., FALSE) so a NULL guard or a NULL comparison counts
        // as "not excluded"; without it, NOT of a NULL predicate would drop the row instead of
        // keeping it.
        var predicate = Sql.And(
            Function("COALESCE", guard.ConditionalExpression, Sql.LiteralExpr(SqlLiteral.False)),
            Function("COALESCE", IN, Sql.LiteralExpr(SqlLiteral.False)));
        // The exclusion goes last, after the inner join conditions and the remaining WHERE
        // conjuncts, and all of them are joined with AND.
        var conditions = new List<SqlExpr>(sources.Conditions)
        {
            Sql.Not(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(predicate)))
        };
        var defaultStatement = Sql.Select(Sql.SelectBody(null,
            Sequence.Create<SqlExpr, SqlComma>(result),
            Sequence.Create<SqlSelectBodyClause>(
                Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(sources.Tables.ToArray<SqlFromElement>())),
                Sql.WhereClause(conditions.Aggregate((left, right) => Sql.And(left, right))))));
        return Sf.RoutineBody(Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(defaultStatement)));
    }

    /// <summary>
    /// Returns an empty set when there are no parameters, and null when any parameter has a
    /// default, is OUTPUT, or is not a T-SQL parameter. Names compare case-insensitively after
    /// normalization.
    /// </summary>
    private static HashSet<string>? ReadParameters(SqlCreateFunction node)
    {
        var parameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (!node.ParameterList.HasValue)
            return parameters;
        foreach (var declaration in node.ParameterList.Value.ParametersDeclarionList)
        {
            if (declaration is not TSqlProcedureParameter transact
                || transact.Default.HasValue
                || transact.OutOrOutput.HasValue)
                return null;
            parameters.Add(TSqlParameterNameUtils.NormalizeDeclaration(
                transact.GetParameterName()));
        }

        return parameters;
    }

    /// <summary>Whether the UDF returns exactly <c>RETURNS VARCHAR(MAX)</c>.</summary>
    private static bool ReturnsMaxString(SqlCreateFunction node) =>
        node.ReturnsClause is
        {
            HasValue: true,
            Value.ReturnsType: SqlReturnsDataType { DataType: { } returned }
        }
         && IsMaxString(returned);

    /// <summary>Whether the declared type is VARCHAR(MAX).</summary>
    private static bool IsMaxString(SqlDataType dataType) =>
        dataType.Value is SqlType.Varchar or SqlType.NVarchar
        && TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, 0, out var length)
        && length == long.MaxValue;

    /// <summary>
    /// Accepts at most one table variable and one VARCHAR(MAX) accumulator,
    /// none of them initialized or named like a parameter.
    /// </summary>
    private static bool ReadDeclaration(
        SqlDeclareStatement declaration,
        HashSet<string> parameters,
        ref ExcludedTable? table,
        ref string? accumulator)
    {
        if (declaration.Value is not { HasValue: true, Value: SqlDeclarationItemCommaList declarations })
            return false;
        // Every item of the DECLARE must pass; one rejected item rejects the whole statement.
        foreach (var declarationItem in declarations.GetDeclarationItems())
        {
            ISqlTopLevelStatement item = declarationItem is SqlDeclarationItemWithSemiColon withSemiColon
                           ? withSemiColon.Item
                           : declarationItem;
            if (item is not TSqlLocalVariableDeclare
                {
                    DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } type } },
                    AssignExpression.HasValue: false,
                    VariablesNames.Names.Count: 1
                } variable)
                return false;
            var name = TSqlParameterNameUtils.NormalizeDeclaration(variable.VariablesNames.Names[0]);
            // A local named like a parameter would make ReadsOnly count its reads as parameter
            // reads, so such names are refused.
            if (parameters.Contains(name))
                return false;
            if (type is SqlTableType tableType)
            {
                // A second table variable is refused, since only one set of constants can be
                // excluded.
                if (table != null
                    || ReadTable(name, tableType) is not { } excluded)
                    return false;
                table = excluded;
            }
            else if (accumulator != null || !IsMaxString(type))
                return false;
            else
                accumulator = name;
        }

        return true;
    }

    /// <summary>Reads a single VARCHAR column whose only options are NULL constraints.</summary>
    private static ExcludedTable? ReadTable(string name, SqlTableType tableType)
    {
        if (tableType.Elements is not SqlTableTypeColumnDefinition
            {
                ColumnDefintionList.TableElements.Count: 1
            } columns
            || columns.ColumnDefintionList.TableElements[0]
                   is not SqlColumnDefinition { ColumnType: { HasValue: true, Value: { } type } } column
            || column.ColumnOptions.Any(option => option is not SqlNullColumnConstraint)
            || type.Value is not (SqlType.Varchar or SqlType.NVarchar)
            || !TSqlDataTypeSizeUtils.TryGetDeclaredLength(type, 1, out var length))
            return null;
        return new ExcludedTable(
            name,
            column.ColumnName.GetName(NameFormat.NotEscapedName),
            length);
    }

    /// <summary>
    /// Requires the only constant rows to be inserted into the table variable
    /// under a guard. The guard has no ELSE arm or subquery; its conditions
    /// may read only UDF parameters.
    /// </summary>
    private static bool IsGuardedConstantInsert(
        SqlBaseIf guard,
        ExcludedTable table,
        HashSet<string> parameters) =>
        guard is { Else.HasValue: false, ElseIf.Count: 0 }
        && !HasQuery(guard.ConditionalExpression)
        && ReadsOnly(guard.ConditionalExpression, parameters)
        && guard.Statements.FlattenBlocks().ToList() is { Count: 1 } statements
        && statements[0]
               is SqlInsertStatement
               {
                   Body: TSqlInsertBodyStatement
                   {
                       Top.HasValue: false,
                       OutputClause.HasValue: false,
                       IntoBody: TSqlInsertIntoBodyStatement
                       {
                           OutputClause.HasValue: false,
                           DefaultValues.HasValue: false,
                           WithTableHint.HasValue: false,
                           InsertionTarget: TSqlInsertionTargetVariable
                           {
                               AtNameExpr: TSqlAtNameExpr { } target
                           },
                           InsertBody: { HasValue: true, Value: TSqlInsertIntoValues { RowList.Count: > 0 } rows }
                       } intoBody
                   }
               }
            && NamesMatch(
                TSqlParameterNameUtils.NormalizeDeclaration(target.Name.Text),
                table.Name)
            && (!intoBody.ColumnList.HasValue || NamesOnlyColumn(intoBody.ColumnList.Value, table))
            && rows.RowList.All(row =>
                row is SqlParenthesizedExpr
                {
                    // Each row must hold exactly one string literal that fits the column; a longer
                    // literal would be truncated by SQL Server on insert, and the rewrite would
                    // compare the untruncated value.
                    Expr: [var constant]
                }
                && Utilities.TSqlStringLiteral.TryGetValue(constant, out var value)
                && value.Length <= table.Length);

    /// <summary>Whether the column list names only the stored column.</summary>
    private static bool NamesOnlyColumn(
        SqlParenthesizedExpr columns,
        ExcludedTable table) =>
        columns.Expr is [ISqlName name]
        && NamesMatch(name.GetName(NameFormat.NotEscapedName), table.Column);

    /// <summary>
    /// Whether the SELECT assigns a STRING_AGG with a literal separator to the
    /// accumulator, over a FROM that anti-joins the table variable, with a
    /// single WHERE null test on the table variable's column.
    /// </summary>
    private static bool IsAntiJoinAggregate(
        SqlSelect select,
        ExcludedTable table,
        string accumulator,
        HashSet<string> parameters)
    {
        string? alias;
        if (select.SelectBody is not
            {
                StartOptions.Count: 0,
                Columns: [TSqlLocalVariableAssignExpression
                         {
                             Variable: ISqlName target,
                             Expression: SqlFunctionExpr aggregate,
                             Operator.Kind: Operator.Assignment
                         }],
                FromClause: { Tables: [SqlTableReference reference] } from,
                WhereClause.Condition: { } condition,
                SelectBodyClauses.Count: 2
            }
            || !NamesMatch(TSqlParameterNameUtils.NormalizeDeclaration(target), accumulator)
            || !TSqlFunctionIdentity.HasDirectAsciiName(aggregate, "STRING_AGG")
            || !HasLiteralSeparator(aggregate)
            || (alias = ReadAntiJoinAlias(reference, table)) == null)
            return false;

        // Exactly one WHERE conjunct may test the excluded column for NULL; zero would make this
        // an ordinary outer join, and more would be unexpected.
        var excluded = Conjuncts(condition).Count(conjunct =>
            IsExcludedColumnNull(conjunct, alias, table));
        if (excluded != 1)
            return false;
        // The alias is read only by the exclusion equality and the null
        // test, and the stored column is never read bare.
        Compound[] reads = [aggregate, from, condition];
        return !HasQuery(aggregate) &&
               !HasQuery(condition) &&
               reads.All(read => ReadsOnly(read, parameters)) &&
               reads.Sum(read => AliasReadCount(read, alias)) == 2 &&
               !reads.Any(read => ReadsBareColumn(read, table.Column));
    }

    /// <summary>Whether STRING_AGG's second argument is a string literal.</summary>
    private static bool HasLiteralSeparator(SqlFunctionExpr aggregate) =>
        aggregate.ArgumentList.Arguments is { Count: StringAggArgumentCount } arguments
        && arguments[1].ToRegularArgument()?.Expr is { } separator
        && Utilities.TSqlStringLiteral.TryGetValue(separator, out _);

    /// <summary>
    /// The alias of the single LEFT JOIN to the table variable; every other
    /// join must read a plain source.
    /// </summary>
    private static string? ReadAntiJoinAlias(
        SqlTableReference reference,
        ExcludedTable table)
    {
        var (root, elements) = FlattenJoinChain(reference);
        // The first table may not be the table variable or any other table variable.
        if (!IsPlainSource(root, table))
            return null;

        string? alias = null;
        foreach (var element in elements)
            if (element is SqlNaturalQualifiedJoin
                            {
                                Specification: { HasValue: true, Value: SqlOnCondition on },
                                TableReference2: { HasValue: true, Value: { } right }
                            } join)
            {
                if (IsPlainJoin(join)
                    && IsLeftJoin(join)
                    && ExcludedTableAlias(right, table) is { } name)
                {
                    // A second LEFT JOIN to the table variable, or an ON that is not the plain
                    // column equality, rejects the source.
                    if (alias != null || !IsExclusionCondition(on.Condition, name, table))
                        return null;
                    alias = name;
                }
                else if (!IsPlainJoin(join)
                         || join.Type is { HasValue: true, Value: not SqlInner }
                         || !IsPlainSource(right, table))
                    return null;
            }
            else if (element is SqlCrossJoin { TableReference2: { HasValue: true, Value: { } crossed } }
                                && IsPlainSource(crossed, table)
                     || element is TSqlCrossOuterApplyClause
                                   {
                                       TableReference2: { HasValue: true, Value: { } appliedTable }
                                   } apply
                                && string.Equals(
                                    CrossOrOuter.Cross.ToString(),
                                    apply.CrossOuter.Text,
                                    StringComparison.OrdinalIgnoreCase)
                                && IsSingleRowDerivedTable(appliedTable, table))
                continue;
            else
                return null;

        return alias;
    }

    /// <summary>
    /// Left-deep join spine: the first table and the joins applied after it,
    /// in written order.
    /// </summary>
    private static (SqlTableReference Root, List<SqlJoinElement> Elements) FlattenJoinChain(
        SqlTableReference reference)
    {
        var elements = new List<SqlJoinElement>();
        var current = reference;
        while (current is SqlJoinedTable joined)
        {
            elements.Add(joined.Join);
            current = joined.TableReference;
        }

        // The chain is walked from the last join back to the root, so it is reversed into written
        // order.
        elements.Reverse();
        return (current, elements);
    }

    /// <summary>Whether the join has no NATURAL or PARTITION BY modifier.</summary>
    private static bool IsPlainJoin(SqlNaturalQualifiedJoin join) =>
        !join.Natural.HasValue && !join.PartitionBy.HasValue && !join.PartitionBy2.HasValue;

    private static bool IsLeftJoin(SqlNaturalQualifiedJoin join) =>
        join.Type is { HasValue: true, Value: SqlJoinTypeOuter outer }
        && outer.Type.Kind == (Miberia.AnsiSql.AST.Keyword)OuterJoinType.Left;

    /// <summary>
    /// A single source that neither joins further nor reads a table variable.
    /// </summary>
    private static bool IsPlainSource(SqlTableReference reference, ExcludedTable table) =>
        reference is not (SqlJoinedTable or SqlParenthesizedJoinedTable)
        && !reference.DescendentCompounds(false)
            .OfType<TSqlVariableFactor>()
            .Any()
        && reference.DescendentCompounds(false)
            .OfType<TSqlAtName>()
            .All(name => !NamesMatch(TSqlParameterNameUtils.NormalizeDeclaration(name), table.Name));

    /// <summary>The correlation name of a reference to the table variable.</summary>
    private static string? ExcludedTableAlias(
        SqlTableReference reference,
        ExcludedTable table) =>
        reference is TSqlVariableFactor
                     {
                         ArgumentList.HasValue: false,
                         Variable: TSqlAtName name
                     } factor
         && NamesMatch(TSqlParameterNameUtils.NormalizeDeclaration(name), table.Name)
         && factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is { } correlation
            ? correlation.GetName(NameFormat.NotEscapedName)
            : null;

    /// <summary>
    /// A derived table over a plain SELECT with no clauses, offset, fetch or
    /// nested query.
    /// </summary>
    private static bool IsSingleRowDerivedTable(SqlTableReference reference, ExcludedTable table) =>
        reference is SqlDerivedTableFactor
                     {
                         DerivedTable: SqlSubQuery
                                       {
                                           QueryExpression: SqlSelect
                                                            {
                                                                SelectBody:
                                                                {
                                                                    StartOptions.Count: 0,
                                                                    SelectBodyClauses.Count: 0
                                                                },
                                                                ResultOffset.HasValue: false,
                                                                FetchFirstClause.HasValue: false
                                                            } select
                                       }
                     }
            && !HasQuery(select.SelectBody)
            && IsPlainSource(reference, table);

    /// <summary>The equality between the derived and excluded columns, either direction.</summary>
    private static bool IsExclusionCondition(SqlExpr condition, string alias, ExcludedTable table) =>
        condition is SqlEql { Left: { } left, Right: { } right }
        && (IsExcludedColumn(left, alias, table) && AliasReadCount(right, alias) == 0
            || IsExcludedColumn(right, alias, table) && AliasReadCount(left, alias) == 0);

    /// <summary>Whether a conjunct tests the excluded column for NULL.</summary>
    private static bool IsExcludedColumnNull(SqlExpr conjunct, string alias, ExcludedTable table) =>
        NullTestOperand(conjunct) is { } operand && IsExcludedColumn(operand, alias, table);

    /// <summary>
    /// The operand of an IS NULL test, or of T-SQL's IS against a NULL
    /// literal.
    /// </summary>
    private static SqlExpr? NullTestOperand(SqlExpr conjunct) =>
        conjunct is SqlNullPredicate
                    {
                        // Only the plain IS NULL form is accepted; NOT or IS NOT NULL is not a
                        // null test here.
                        NullPredicateOption: SqlNullPredicateIsNotNull { Not.HasValue: false }
                    } predicate
            ? predicate.RowValuePredicand
            : conjunct is TSqlIs
                          {
                              Not.HasValue: false,
                              Right: SqlLiteralExpr { Literal.Kind: LiteralKind.Null }
                          } test
                ? test.Left
                : null;

    /// <summary>A null test on a column qualified by the anti-join alias.</summary>
    private static bool IsQualifiedNullTest(SqlExpr conjunct, string alias) =>
        NullTestOperand(conjunct) is SqlQualifiedNameExprBase predicand
         && NamesMatch(predicand.GetLeftPart().GetName(NameFormat.NotEscapedName), alias);

    /// <summary>The stored column qualified by the anti-join alias.</summary>
    private static bool IsExcludedColumn(SqlExpr expression, string alias, ExcludedTable table) =>
        expression is SqlQualifiedNameExprBase qualified
        && NamesMatch(qualified.GetLeftPart().GetName(NameFormat.NotEscapedName), alias)
        && NamesMatch(qualified.GetRightPart().GetName(NameFormat.NotEscapedName), table.Column);

    /// <summary>
    /// Whether the UDF returns the accumulator, bare or defaulted to a string
    /// literal by COALESCE or ISNULL.
    /// </summary>
    private static bool ReturnsAccumulator(
        SqlExpr returned,
        string accumulator,
        HashSet<string> parameters)
    {
        if (IsAccumulatorRead(returned, accumulator))
            return true;
        return returned is SqlFunctionExpr
                    {
                        ArgumentList.Arguments: [{ } seed, { } defaultArgument]
                    } function
            && (TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE")
                || TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL"))
            && seed.ToRegularArgument()?.Expr is { } subject
            && IsAccumulatorRead(subject, accumulator)
            && defaultArgument.ToRegularArgument()?.Expr is { } separator
            && Utilities.TSqlStringLiteral.TryGetValue(separator, out _)
            && ReadsOnly(separator, parameters);
    }

    /// <summary>A read of the accumulator variable.</summary>
    private static bool IsAccumulatorRead(SqlExpr expression, string accumulator) =>
        expression is TSqlAtNameExpr { Name.Text: var name }
        && NamesMatch(TSqlParameterNameUtils.NormalizeDeclaration(name), accumulator);

    private static bool HasQuery(ICompound node) =>
        node.DescendentCompounds(false)
            .Any(descendant => descendant is SqlSelect or SqlSubQuery);

    private static bool ReadsOnly(ICompound node, HashSet<string> parameters) =>
        node.DescendentCompounds(false)
            .OfType<TSqlAtNameExpr>()
            .All(read => parameters.Contains(
                TSqlParameterNameUtils.NormalizeDeclaration(read.Name.Text)));

    /// <summary>Counts only qualified references through the anti-join alias.</summary>
    private static int AliasReadCount(ICompound node, string alias) =>
        node.DescendentCompounds(false)
            .OfType<SqlQualifiedNameExprBase>()
            .Count(qualified => NamesMatch(
                qualified.GetLeftPart().GetName(NameFormat.NotEscapedName), alias));

    /// <summary>Column reference not qualified by a table or alias.</summary>
    private static bool ReadsBareColumn(Compound node, string column)
    {
        var pending = new Stack<Compound>();
        pending.Push(node);
        while (pending.Count > 0)
        {
            var current = pending.Pop();
            // Qualified names are skipped as a whole, so a qualified column never counts as a bare
            // one.
            if (current is SqlQualifiedNameExprBase)
                continue;
            if (current is ISqlSingleNameExpr name
                && NamesMatch(((ISqlName)name).GetName(NameFormat.NotEscapedName), column))
                return true;
            foreach (var child in current.Children(false))
                if (current is not SqlFunctionExpr function || !ReferenceEquals(child, function.Name))
                    pending.Push(child);
        }

        return false;
    }

    private static List<SqlExpr> Conjuncts(SqlExpr condition)
    {
        var result = new List<SqlExpr>();
        var stack = new Stack<SqlExpr>();
        stack.Push(condition);
        while (stack.Count > 0)
        {
            var expression = stack.Pop();
            // Left is pushed last so it is popped first, keeping the conjuncts in written order: a
            // AND b AND c yields a, b, c.
            if (expression is SqlAnd { Right: var right, Left: var left })
            {
                stack.Push(right);
                stack.Push(left);
            }
            else
                result.Add(expression);
        }

        return result;
    }

    /// <summary>The guarded INSERT's constant rows, one value each.</summary>
    private static List<SqlExpr>? ConvertedConstants(SqlBaseIf guard)
    {
        // Repeats the shape check of IsGuardedConstantInsert, since this path receives only the
        // statements.
        if (guard is not { ElseIf.Count: 0, Else.HasValue: false }
            || guard.Statements.FlattenBlocks().ToList() is not { Count: 1 } statements
            || statements[0].DescendentCompounds(false)
                   .OfType<TSqlInsertIntoValues>()
                   .FirstOrDefault() is not { } values)
            return null;

        var constants = new List<SqlExpr>();
        foreach (var row in values.RowList)
        {
            if (row is not SqlParenthesizedExpr { Expr: [var constant] })
                return null;
            constants.Add(constant);
        }

        return constants;
    }

    /// <summary>The single select column, unwrapped from a variable assignment.</summary>
    private static SqlExpr? AggregateExpression(SqlSelectBody body) =>
        body.Columns is [TSqlLocalVariableAssignExpression { Expression: var expression }]
            ? expression
            : body.Columns.Count == 1 ? body.Columns[0] : null;

    /// <summary>
    /// Puts <paramref name="aggregate"/> in place of the accumulator, keeping
    /// the default of a two-argument COALESCE or ISNULL around it.
    /// </summary>
    private static SqlExpr? ReplaceAccumulator(SqlExpr returned, SqlExpr aggregate)
    {
        if (returned is not SqlFunctionExpr function)
            return aggregate;
        // Both COALESCE and ISNULL are emitted as COALESCE; with two arguments they choose the
        // same value, and the seed is always the aggregate.
        return function.ArgumentList.Arguments is { Count: CoalesceArgumentCount } arguments
               && arguments[1].ToRegularArgument()?.Expr is { } defaultValue
            ? Function("COALESCE", aggregate, defaultValue)
            : null;
    }

    /// <summary>
    /// The aggregate's sources without the anti-joined table variable: the
    /// remaining tables, their inner join conditions and the WHERE conjuncts
    /// other than the null test, plus the exclusion equality and its
    /// preserved side.
    /// </summary>
    private static ConvertedSources? ReadConvertedSources(SqlSelectBody body)
    {
        if (body.FromClause is not { Tables: [SqlTableReference from] }
            || body.WhereClause?.Condition is not { } condition)
            return null;

        var (root, elements) = FlattenJoinChain(from);
        var tables = new List<SqlTableReference> { root };
        var conditions = new List<SqlExpr>();
        string? alias = null;
        SqlEql? equality = null;
        SqlExpr? preserved = null;
        foreach (var element in elements)
        {
            if (element is SqlNaturalQualifiedJoin join)
            {
                if (!join.TableReference2.HasValue)
                    return null;
                var right = join.TableReference2.Value;
                // A LATERAL source is kept as a table with no join condition.
                if (right is SqlLateralTableFactor)
                {
                    tables.Add(right);
                    continue;
                }

                if (join.Specification is not { HasValue: true, Value: SqlOnCondition on })
                    return null;
                // The first aliased LEFT JOIN with an equality is taken as the anti-join; its ON
                // is dropped because the IN predicate replaces it.
                if (right is SqlTableFactor factor
                    && on.Condition is SqlEql exclusion
                    && IsLeftJoin(join)
                    && alias == null
                    && factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is { } name)
                {
                    alias = name.GetName(NameFormat.NotEscapedName);
                    equality = exclusion;
                    preserved = OtherSide(exclusion, alias);
                    continue;
                }

                if (join.Type is { HasValue: true, Value: not SqlInner })
                    return null;
                tables.Add(right);
                // Inner join conditions move into the WHERE clause, which keeps an inner join's
                // meaning when its sources are listed with commas.
                conditions.AddRange(Conjuncts(on.Condition).Select(Grouped));
            }
            else if (element is SqlCrossJoin { TableReference2: { HasValue: true, Value: var crossed } })
                tables.Add(crossed);
            else
                return null;
        }

        if (alias == null || equality == null || preserved == null)
            return null;
        var remaining = Conjuncts(condition)
            .Where(conjunct => !IsQualifiedNullTest(conjunct, alias))
            .ToList();
        // Exactly one conjunct must be the null test, and none of the others may still read the
        // removed alias, or the query would name a table no longer in the FROM.
        if (remaining.Count != Conjuncts(condition).Count - 1
            || remaining.Sum(conjunct => AliasReadCount(conjunct, alias)) != 0)
            return null;
        conditions.AddRange(remaining.Select(Grouped));
        return new ConvertedSources(tables, conditions, equality, preserved);
    }

    /// <summary>The equality's side not qualified by the anti-join alias.</summary>
    private static SqlExpr? OtherSide(SqlEql equality, string alias) =>
        equality.Left is SqlQualifiedNameExprBase leftColumn
        && NamesMatch(leftColumn.GetLeftPart().GetName(NameFormat.NotEscapedName), alias)
            ? equality.Right
            : equality.Right is SqlQualifiedNameExprBase rightColumn
              && NamesMatch(rightColumn.GetLeftPart().GetName(NameFormat.NotEscapedName), alias)
                ? equality.Left
                : null;

    /// <summary>Parenthesizes an OR so that it keeps its grouping under AND.</summary>
    private static SqlExpr Grouped(SqlExpr conjunct) =>
        conjunct is SqlOr ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(conjunct)) : conjunct;

    /// <summary>A call of the named function on the given arguments.</summary>
    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                arguments.Select(argument => Sql.Argument(argument)).ToArray<SqlArgumentBase>())));

    /// <summary>Compares identifiers following SQL Server rules.</summary>
    private static bool NamesMatch(string left, string right) =>
        TSqlSystemTablesUtilities.IdentifierComparer.Equals(left, right);
}
