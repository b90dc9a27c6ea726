using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using SqlDataType = Miberia.AnsiSql.AST.SqlDataType;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Rewrites a TSQL scalar function that accumulates a string in a local variable over a query -
/// <c>DECLARE @acc VARCHAR(n) [= seed];</c>, an optional <c>SET @acc = seed;</c>, a <c>SELECT</c> that
/// appends to <c>@acc</c> once per row, and a <c>RETURN</c> - into a Snowflake body that builds the same
/// value with <c>LISTAGG</c>:
/// <code>
///   left(seed || IFF(COUNT_IF(element IS NULL) &gt; 0, NULL, LISTAGG(element, '') WITHIN GROUP (ORDER BY key)), length)
/// </code>
/// </summary>
public static class TSqlStringAccumulatorUdf
{
    /// <summary>
    /// The precision text of a character type with no fixed length.
    /// </summary>
    private const string MaxLength = "MAX";

    /// <summary>
    /// The SQL string literal of the empty value, used as the <c>LISTAGG</c> separator.
    /// </summary>
    private const string EmptyStringLiteralText = "''";

    /// <summary>
    /// Appended to an accumulator's own name for the column its elements are read into, so the
    /// generated column name names what it holds.
    /// </summary>
    private const string ElementAliasSuffix = "_ELEMENT";

    /// <summary>
    /// Joins an accumulator's name and an <c>ORDER BY</c> key's position into that key's generated
    /// column name.
    /// </summary>
    private const string OrderKeyAliasInfix = "_ORDER_";

    /// <summary>
    /// The declared length of a character type written with no size at all.
    /// </summary>
    private const int UnsizedDeclarationLength = 1;

    /// <summary>
    /// The largest fixed length a TSQL character type declares.
    /// </summary>
    private const int MaximumDeclaredLength = 8000;

    /// <summary>
    /// Names are compared by TSQL identifier rules throughout this class.
    /// </summary>
    private static readonly IdentifierNameComparer TransactNames = new(TSqlSymbolKeyFactory.Instance);

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    #region matching

    /// <summary>
    /// Recognizes a function whose body is a <c>DECLARE</c>, an optional plain <c>SET</c> of the
    /// accumulator, the accumulating <c>SELECT</c> and a <c>RETURN</c>. Returns <see langword="null"/>
    /// when the body has any other shape, an appended operand is not known to be character data, or the
    /// statements read variables other than the function's parameters and the accumulator.
    /// </summary>
    public static TSqlStringAccumulatorShape? RecognizeSource(
        SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        // A body has three statements, or four when a SET seeds the accumulator; the fill query is
        // always second to last and the RETURN always last.
        if (!node.ReturnsClause.HasValue
            || node.ReturnsClause.Value.ReturnsType is not SqlReturnsDataType
            || node.Body.Value is not TSqlRoutineBody body
            || TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { Count: 3 or 4 } statements
            || SqlStatementUtils.GetStatement(statements[0]) is not SqlDeclareStatement declareStatement
            || ReadAccumulatorDeclaration(declareStatement) is not { } declaration
            || SqlStatementUtils.GetStatement(statements[statements.Count - 2]) is not Compound accumulatingStatement
            || AccumulatingSelect(accumulatingStatement) is not { } select
            || SqlStatementUtils.GetStatement(statements[statements.Count - 1]) is not SqlReturnStatement returnStatement
            || !returnStatement.ReturnValue.HasValue
            || returnStatement.ReturnValue.Value is not SqlExpr returnValue)
        {
            return null;
        }

        int? tallyRowCount = null;
        if (accumulatingStatement is SqlWithCte with)
        {
            if (TSqlAccumulatorTally.RowCount(with, select, node) is not { } rowCount)
            {
                return null;
            }
            tallyRowCount = rowCount;
        }

        HashSet<string> parameters = new(ParameterNames(node), TransactNames);
        string accumulator = declaration.Name;
        // Parameters share a namespace with the generated columns, so an accumulator or a
        // generated alias named like a parameter would shadow it in the rewritten query. Such a
        // function is declined.
        if (parameters.Contains(accumulator) || EmittedAliases(accumulator, select).Any(parameters.Contains))
        {
            return null;
        }

        SqlExpr? initializer = declaration.Initializer;
        if (statements.Count == 4)
        {
            // The statement between the declaration and the fill query must seed the accumulator.
            if (SqlStatementUtils.GetStatement(statements[1]) is not TSqlSetLocalVariableStatement seed
                || !IsPlainAssignment(seed)
                || !TransactNames.Equals(seed.VariableName.GetName(NameFormat.Complete), accumulator))
            {
                return null;
            }
            initializer = seed.Expr.Value;
        }

        // Every operand must be known to be character data. With a numeric operand, TSQL + adds
        // rather than concatenates, and LISTAGG could not reproduce that.
        if (ReadAccumulation(select, accumulator, tallyRowCount.HasValue) is not { } accumulation
            || accumulation.Operands.Any(operand => Classify(operand, select, ctx) != OperandKind.Character)
            || !ReadsOnlyParametersBesides(accumulatingStatement, parameters, accumulation.Target, accumulation.Leading)
            || (initializer is not null && !ReadsOnlyParametersBesides(initializer, parameters))
            || !ReadsOnlyParametersBesides(returnValue, [.. parameters, accumulator]))
        {
            return null;
        }

        return new TSqlStringAccumulatorShape
        {
            Length = declaration.Length,
            IsInitialized = initializer is not null,
            AppendsWithCompoundAssignment = accumulation.Leading is null,
            AppendedOperandCount = accumulation.Operands.Count,
            ReadsInformationSchemaColumns = ReadsInformationSchemaColumns(select),
            TallyRowCount = tallyRowCount,
        };
    }

    /// <summary>
    /// The accumulating query: the statement itself, or the query a <c>WITH</c> wraps.
    /// </summary>
    private static SqlSelect? AccumulatingSelect(Compound statement) =>
        statement as SqlSelect
        ?? (statement as SqlWithCte)?.Statement as SqlSelect;

    /// <summary>
    /// The column names the rewritten fill query emits: the element column, then one column per
    /// <c>ORDER BY</c> key.
    /// </summary>
    private static IEnumerable<string> EmittedAliases(string accumulator, SqlSelect select)
    {
        yield return accumulator + ElementAliasSuffix;
        SqlOrderBy? orderBy = TSqlSelectAccumulationShape.GetOrderBy(select);
        // Key positions start at 1, the same numbering TryProjectOrder uses. Example: the second
        // key gets the accumulator name followed by "_ORDER_2".
        for (int keys = orderBy?.Columns.Count ?? 0, position = 1; position <= keys; position++)
        {
            yield return OrderKeyAlias(accumulator, position);
        }
    }

    /// <summary>
    /// The invariant culture keeps the digits of the position unlocalized.
    /// </summary>
    private static string OrderKeyAlias(string accumulator, int position) =>
        string.Create(CultureInfo.InvariantCulture, $"{accumulator}{OrderKeyAliasInfix}{position}");

    /// <summary>
    /// True when the fill <c>SELECT</c> reads <c>INFORMATION_SCHEMA.COLUMNS</c> as its single source.
    /// </summary>
    private static bool ReadsInformationSchemaColumns(SqlSelect select) =>
        select.SelectBody.FromClause?.SingleTableSource is SqlTableOrQueryFactor { TableOrQuery: { } query }
        && TransactNames.Equals(query.GetName(NameFormat.Complete), "INFORMATION_SCHEMA.COLUMNS");

    /// <summary>
    /// The normalized names of the accumulator and of every column the rewritten fill query emits,
    /// or none when the function is not an accumulator.
    /// </summary>
    public static IEnumerable<string> EmittedColumnNames(SqlCreateFunction node)
    {
        // Only the declaration and the fill statement are checked here, looser than
        // RecognizeSource, so names may be returned for a body it would decline.
        if (node.Body.Value is TSqlRoutineBody body
            && TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is { Count: >= 2 } statements
            && SqlStatementUtils.GetStatement(statements[0]) is SqlDeclareStatement declareStatement
            && ReadAccumulatorDeclaration(declareStatement) is { } accumulatorDeclaration
            && SqlStatementUtils.GetStatement(statements[statements.Count - 2]) is Compound accumulatingStatement
            && AccumulatingSelect(accumulatingStatement) is { } select)
        {
            List<string> projectionNames =
                new List<string> { TSqlParameterNameUtils.Normalize(accumulatorDeclaration.Name) };
            projectionNames.AddRange(EmittedAliases(accumulatorDeclaration.Name, select)
                .Select(TSqlParameterNameUtils.Normalize));
            return [.. projectionNames];
        }
        return [];
    }

    #endregion

    #region rewriting

    /// <summary>
    /// Builds the Snowflake body from the converted statements of a function
    /// <see cref="RecognizeSource"/> accepted. Returns <see langword="null"/> when the converted
    /// statements no longer have the recognized shape.
    /// </summary>
    public static SqlRoutineBody? BuildBody(
        TSqlStringAccumulatorShape shape,
        Sequence<ISqlStatement> statements,
        List<SqlDeclarationItemWithSemiColon>? declarations)
    {
        if (declarations is not { Count: 1 }
            || declarations[0] is not
            {
                Item: SqlLocalVariableDeclare { VariablesNames.Names: { Count: 1 } } declaration
            })
        {
            return null;
        }
        string accumulator = declaration.VariablesNames.Names[0].GetName(NameFormat.Complete);
        SqlExpr? initializer = declaration.AssignExpression is { HasValue: true, Value.Value: SqlExpr e } ? e : null;

        SqlSelect? fillQuery = null;
        SqlWithCte? tallyWith = null;
        SqlExpr? returnValue = null;
        foreach (ISqlStatement statement in statements)
        {
            ISqlStatement direct = SqlStatementUtils.GetStatement(statement);
            // Empty queries left behind by conversion are ignored when checking the shape.
            if (direct is SfEmptyQuery)
            {
                continue;
            }
            // A seeding assignment counts only before the fill query; after it, the same statement
            // falls through and fails.
            if (direct is SfAssignStat { Name: ISqlName name, Expr: SqlExpr operand }
                && fillQuery is null && SameName(name.GetName(NameFormat.Complete), accumulator))
            {
                // A seeding assignment before the fill query replaces the declared initializer.
                initializer = operand;
            }
            else if (direct is SqlSelect accumulatingSelect && fillQuery is null)
            {
                fillQuery = accumulatingSelect;
            }
            else if (direct is SqlWithCte fillWith
                     && fillWith.Statement is SqlSelect fillInsideCte
                     && fillQuery is null)
            {
                (fillQuery, tallyWith) = (fillInsideCte, fillWith);
            }
            else if (direct is SqlReturnStatement { ReturnValue: { HasValue: true, Value: SqlExpr folded } }
                     && fillQuery is not null
                     && returnValue is null)
            {
                returnValue = folded;
            }
            else
            {
                // A second accumulating step or a statement of any other kind: fail closed.
                return null;
            }
        }
        // The converted fill query must still project a single column, and the seed and tally must
        // agree with what recognition found. Otherwise the body is declined.
        if (fillQuery?.SelectBody is not { Columns.Count: 1 } selectBody
            || returnValue is null
            || (initializer is not null) != shape.IsInitialized
            || (tallyWith is not null) != shape.TallyRowCount.HasValue
            || ReadElement(selectBody.Columns[0], accumulator, shape) is not { } element)
        {
            return null;
        }
        string elementName = accumulator + ElementAliasSuffix;
        SqlExpr elementRef = Sql.SingleNameExpr((SqlIdent)elementName);
        List<SqlExpr> outputColumns = [
            Named(element, elementName)];

        // The fill SELECT's ORDER BY is projected into the fill query and becomes the LISTAGG order.
        List<SqlOrderByValue> within = [];
        if (TSqlSelectAccumulationShape.GetOrderBy(fillQuery) is { } orderBy)
        {
            // An ORDER BY is accepted only together with a tally, which matches the condition
            // ReadAccumulation applies during recognition.
            if (tallyWith is null || !TryProjectOrder(orderBy, accumulator, outputColumns, within))
            {
                return null;
            }
        }

        IEnumerable<SqlSelectBodyClause> fillClauses = selectBody.SelectBodyClauses;
        if (tallyWith is not null)
        {
            if (InlineTally(tallyWith, shape) is not { } inlined)
            {
                return null;
            }
            fillClauses = inlined;
        }
        SqlSelect accumulation = Sql.Select(Sql.SelectBody(null,
            Sequence.Create<SqlExpr, SqlComma>(outputColumns, null, false),
            fillClauses.Where(static clause => clause is not SqlInto and not SqlOrderBy).ToList()));

        // A NULL element makes the TSQL concatenation NULL, which LISTAGG alone would skip.
        SqlExpr hasNullElement = Sql.Gt(Function("COUNT_IF", Sql.NullPredicate(elementRef,
            Sql.NullPredicateIsNotNull(null))), Sql.SignedNumericLiteral((SqlLiteral)0));

        SqlExpr aggregate = Function("IFF", hasNullElement,
            Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), ListAgg(elementRef, within));

        // An accumulator with no initializer starts as NULL in TSQL, so every append yields NULL.
        // Concatenating the NULL literal here keeps that result.
        SqlExpr concatenated = Sql.Concatenation(initializer ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
            aggregate);
        if (shape.Length is { } length)
        {
            // Appending only extends the prefix, so truncating once at the end gives the same
            // value as TSQL truncating on each assignment. Example: with VARCHAR(10), seed 'ab'
            // and twelve appended characters, the first 10 characters are kept.
            concatenated = Function("LEFT", concatenated, Sql.SignedNumericLiteral((SqlLiteral)length));
        }

        // The inner derived query aggregates to a single row whose column is named like the
        // accumulator, so the converted RETURN expression can read it by that name.
        SqlSelect body = Sql.Select(Sql.SelectBody(null,
            Sequence.Create<SqlExpr, SqlComma>(Named(concatenated, accumulator)),
            new List<SqlSelectBodyClause> { From(accumulation) }));
        SqlSelect result = Sql.Select(Sql.SelectBody(null,
            Sequence.Create<SqlExpr, SqlComma>(returnValue),
            new List<SqlSelectBodyClause> { From(body) }));
        return SfEmit.Instance.RoutineBody(
            SfEmit.Instance.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(result)));
    }

    private static List<SqlSelectBodyClause>? InlineTally(SqlWithCte with, TSqlStringAccumulatorShape shape)
    {
        if (shape.TallyRowCount is not { } count)
        {
            return null;
        }
        return TSqlAccumulatorTally.Inline(with, count);
    }

    /// <summary>
    /// Projects every written ordering into its own column of the accumulating query and pairs it
    /// with its direction and nulls ordering, in written order. Declines an ordering that cannot be
    /// stated or is not a plain expression.
    /// </summary>
    private static bool TryProjectOrder(
        SqlOrderBy orderBy, string accumulator, List<SqlExpr> rowColumns, List<SqlOrderByValue> order)
    {
        if (!TSqlForXmlElementOrder.CanBeStated(orderBy))
        {
            return false;
        }
        int keyPosition = 0;
        foreach (SqlOrderByValue value in TSqlForXmlElementOrder.AsSourceOrders(orderBy).Columns)
        {
            if (value is not SqlOrderDirection { Expr: { } written } direction)
            {
                return false;
            }
            // The pre-increment makes the first key position 1, matching EmittedAliases.
            string keyAlias = OrderKeyAlias(accumulator, ++keyPosition);
            rowColumns.Add(Named(written, keyAlias));
            order.Add(Sql.OrderDirection(Sql.SingleNameExpr((SqlIdent)keyAlias),
                direction.Direc.HasValue ? direction.Direc.Value : null,
                direction.NullsDirec.HasValue ? direction.NullsDirec.Value : null));
        }
        return true;
    }

    /// <summary>
    /// <c>LISTAGG(element, '')</c>, with <c>WITHIN GROUP (ORDER BY key, ...)</c> when an order is given.
    /// </summary>
    private static SqlExpr ListAgg(
        SqlExpr element, List<SqlOrderByValue> order)
    {
        List<SqlArgumentBase> arguments = [
            Sql.Argument(element),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(EmptyStringLiteralText, LiteralKind.String)))];
        // With no ordering the plain LISTAGG form is emitted, and the element order is
        // unspecified.
        if (order.Count == 0)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"LISTAGG"), Sql.ArgumentList(arguments));
        }
        List<ISqlPostFunction> within =
            [ Sql.WithinGroup(true, true, Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(order, null, false))) ];
        return Sql.CompositeFunction(Sql.SingleNameExpr((SqlIdent)"LISTAGG"),
            Sql.ArgumentList(arguments), within);
    }

    /// <summary>
    /// The element one row appends to the accumulator. For a compound assignment the column is
    /// <c>@acc || element</c> or the element itself; otherwise it is <c>@acc || a || b ...</c> with
    /// exactly the recognized number of operands, which are joined back together in written order.
    /// </summary>
    private static SqlExpr? ReadElement(SqlExpr column, string accumulator, TSqlStringAccumulatorShape shape)
    {
        // Conversion may wrap the assignment in LEFT(value, n) to keep the declared length. That
        // wrapper is removed here because the final LEFT applies the same length.
        column = UnwrapAssignmentTruncation(column, shape);
        if (shape.AppendsWithCompoundAssignment)
        {
            // For a compound assignment the converted column is either accumulator || element or
            // the bare element.
            return column is SqlConcatenation
                {
                    Left: ISqlName { } name,
                    Right: { } appended
                } && SameName(name.GetName(NameFormat.Complete), accumulator)
                    ? appended
                    : column;
        }
        List<SqlExpr> operands = [];
        SqlExpr rest = column;
        // Concatenation nests to the left, so the right operands are peeled off last first.
        // Example: ((@acc || a) || b) yields [b, a], which becomes [a, b] after reversing.
        while (rest is SqlConcatenation { Left: var head, Right: var last })
        {
            operands.Add(last);
            rest = head;
        }
        // The operand count must equal the count found in the source. A mismatch means conversion
        // regrouped the chain.
        if (operands.Count != shape.AppendedOperandCount
            || rest is not ISqlName { } anchor || !SameName(anchor.GetName(NameFormat.Complete), accumulator))
        {
            return null;
        }
        operands.Reverse();
        // At least one operand exists here, because recognition rejects a chain with no operands
        // and the count was just checked.
        SqlExpr element = operands[0];
        foreach (SqlExpr operand in operands.Skip(1))
        {
            element = Sql.Concatenation(element, operand);
        }
        return element;
    }

    /// <summary>
    /// Removes a <c>LEFT(value, n)</c> wrapper whose width is exactly the accumulator's declared length.
    /// </summary>
    private static SqlExpr UnwrapAssignmentTruncation(SqlExpr column, TSqlStringAccumulatorShape shape)
    {
        if (shape.Length is { } length
            && column is SqlFunctionExpr { ArgumentList.Arguments.Count: 2 } function
            && TSqlFunctionIdentity.HasDirectConvertedName(function, "LEFT")
            && FunctionArgumentUtils.ToRegularArgument(function.ArgumentList.Arguments[0])?.Expr
                is { } convertedExpr
            && FunctionArgumentUtils.ToRegularArgument(function.ArgumentList.Arguments[1])?.Expr
                is SqlLiteralExpr { Literal: { } widthLiteral }
            && int.TryParse(widthLiteral.Text, NumberStyles.None, CultureInfo.InvariantCulture, out int width)
            && width == length)
        {
            return convertedExpr;
        }
        return column;
    }

    /// <summary>
    /// A <c>FROM</c> clause over <paramref name="query"/> as a derived table.
    /// </summary>
    private static SqlFromClause From(SqlSelect query) => Sql.FromClause(true,
        new List<SqlFromElement> { Sql.DerivedTableFactor(Sql.SubQuery(query, true, true), null) });

    private static SqlExpr Named(SqlExpr expr, string name) =>
        Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName((SqlIdent)name), true));

    private static SqlExpr Function(string name, params SqlExpr[] arguments) =>
        Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)name),
            Sql.ArgumentList(arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList()));

    private static bool SameName(string left, string right) => TransactNames.Equals(left, right);

    #endregion

    #region declaration

    /// <summary>
    /// The accumulator's name, its declared length (none for <c>MAX</c>) and its initializer.
    /// </summary>
    private sealed record AccumulatorDeclaration(string Name, int? Length, SqlExpr? Initializer);

    /// <summary>
    /// Reads a single-variable <c>DECLARE @name type [= expression]</c> whose type is not one of the
    /// excluded binary and row-version types and has a readable length.
    /// </summary>
    private static AccumulatorDeclaration? ReadAccumulatorDeclaration(SqlDeclareStatement declaration)
    {
        // Binary and row-version accumulators are excluded, since their + is not string
        // concatenation.
        if (declaration.Value is not { HasValue: true, Value: SqlDeclarationItemCommaList { List: { Count: 1 } list } }
            || list[0] is not TSqlLocalVariableDeclare variable
            || variable.VariablesNames is not { Names.Count: 1 }
            || variable.DataType is not { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } dataType } }
            || dataType.Value is SqlType.Binary or SqlType.Varbinary or SqlType.RowVersion or SqlType.Timestamp
            || !TryReadLength(dataType, out int? length))
        {
            return null;
        }

        SqlExpr? initializer = null;
        if (variable.AssignExpression is { HasValue: true, Value.Value: SqlExpr assigned })
        {
            initializer = assigned;
        }
        return new AccumulatorDeclaration(
            variable.VariablesNames.Names[0].GetName(NameFormat.Complete), length, initializer);
    }

    /// <summary>
    /// Reads the declared length: a fixed length up to <see cref="MaximumDeclaredLength"/>, one for a
    /// type with no size, and no length for <c>MAX</c>. Any other size is not accepted.
    /// </summary>
    private static bool TryReadLength(SqlDataType dataType, out int? length)
    {
        length = null;
        ITypeSize? size = dataType.GetSize();
        // A character type declared with no size has length 1 in TSQL.
        if (size is null)
        {
            length = UnsizedDeclarationLength;
            return true;
        }
        // Fixed lengths are accepted only from 1 to 8000. Any other value makes the declaration
        // unreadable.
        if (size.HasPrecision && size.Precision is > 0 and <= MaximumDeclaredLength)
        {
            length = (int)size.Precision;
            return true;
        }
        // MAX returns true with no length, so no final LEFT is applied.
        return size is SqlDataTypeSize typeSize
               && string.Equals(
                   typeSize.TypePrecision?.GetPrecisionValue(),
                   MaxLength, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region recognition

    /// <summary>The record of one append step: the accumulator it writes, the leading accumulator read, and the step's operands in written order.</summary>
    private sealed record Accumulation(
        SqlExpr Target, TSqlAtNameExpr? Leading, List<SqlExpr> Operands);

    /// <summary>
    /// Reads the accumulating <c>SELECT @acc += expression FROM ...</c> or
    /// <c>SELECT @acc = @acc + a + b ... FROM ...</c>. Only a single <c>FROM</c>, <c>WHERE</c> and
    /// <c>ORDER BY</c> are allowed, and an <c>ORDER BY</c> only over a tally and by plain columns.
    /// </summary>
    private static Accumulation? ReadAccumulation(SqlSelect select, string accumulator, bool ordered)
    {
        SqlOrderBy? orderBy = TSqlSelectAccumulationShape.GetOrderBy(select);
        if (select is null
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue
            || (orderBy is not null && !(ordered && OrdersByColumns(orderBy)))
            || select.SelectBody is not { StartOptions.Count: 0, Columns.Count: 1 } body
            || body.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause or SqlOrderBy))
            || body.SelectBodyClauses.OfType<SqlFromClause>().Count() != 1
            || body.Columns[0] is not TSqlLocalVariableAssignExpression assignment
            || assignment.Variable is not ISqlName variable
            || !TransactNames.Equals(variable.GetName(NameFormat.Complete), accumulator))
        {
            return null;
        }

        CompoundAssignmentOperator kind = (CompoundAssignmentOperator)assignment.Operator.Kind;
        if (kind == CompoundAssignmentOperator.AddAssignment)
        {
            // A += step has a single operand, the whole right-hand expression.
            return new Accumulation(assignment.Variable, null, [assignment.Expression]);
        }
        if (kind != CompoundAssignmentOperator.Assignment)
        {
            return null;
        }
        List<SqlExpr> operands = [];
        SqlExpr rest = assignment.Expression;
        // TSQL + nests to the left, so this peels operands until the leading read of the
        // accumulator remains.
        while (rest is SqlPlus plus)
        {
            operands.Add(plus.Right);
            rest = plus.Left;
        }
        if (operands.Count == 0
            || rest is not TSqlAtNameExpr leading
            || !TransactNames.Equals(leading.GetName(NameFormat.Complete), accumulator))
        {
            return null;
        }
        operands.Reverse();
        return new Accumulation(assignment.Variable, leading, operands);
    }

    /// <summary>
    /// True when the ordering has no offset or fetch, can be stated, and orders only by column names.
    /// </summary>
    private static bool OrdersByColumns(SqlOrderBy orderBy)
    {
        if (orderBy is TSqlOrderBy tsqlOrderBy
            && (tsqlOrderBy.ResultOffset.HasValue || tsqlOrderBy.Fetch.HasValue))
        {
            return false;
        }
        if (!TSqlForXmlElementOrder.CanBeStated(orderBy))
        {
            return false;
        }
        // Order keys must be plain column names. Variables are excluded, since only columns can be
        // projected as key columns.
        return orderBy.Columns.All(item =>
            item is SqlOrderDirection { Expr: { } expr }
            && Extensions.UnwrapParentheses(expr) is not TSqlAtNameExpr
            && Extensions.UnwrapParentheses(expr) is TSqlSingleNameExpr or SqlSingleNameExpr or TSqlQualifiedNameExpr);
    }

    private enum OperandKind
    {
        Character,
        NonCharacter,
        Unresolved,
    }

    /// <summary>
    /// Whether an appended operand is character data: a <c>+</c> is character when either side is, a
    /// <c>CASE</c> when every non-null branch is, and anything else by its resolved type.
    /// </summary>
    private static OperandKind Classify(SqlExpr operand, SqlSelect select, TSqlPreProcessContext ctx)
    {
        SqlExpr expr = Extensions.UnwrapParentheses(operand);
        if (expr is SqlPlus plus)
        {
            // For +, one character side is enough, because TSQL then treats the whole + as
            // character data.
            return Combine([Classify(plus.Left, select, ctx), Classify(plus.Right, select, ctx)], false);
        }
        if (expr is SqlCaseExpr caseExpr)
        {
            List<OperandKind> kinds = [];
            foreach (SqlCaseOption option in caseExpr.CaseOption)
            {
                SqlExpr? result = option switch
                {
                    SqlCaseWhen whenClause => whenClause.Expr,
                    SqlCaseElse elseClause => elseClause.Expr,
                    _ => null,
                };
                // A CASE option with no result expression leaves the type unknown, so the operand
                // is declined.
                if (result is null)
                {
                    return OperandKind.Unresolved;
                }
                // NULL branches carry no type and are skipped, so a CASE of only NULLs stays
                // unresolved.
                if (!ExpressionUtils.IsNullExpression(result))
                {
                    kinds.Add(Classify(result, select, ctx));
                }
            }
            return Combine(kinds, true);
        }
        // The column lookup in the single source table is used only when the type solver returns
        // nothing.
        SqlSymbolType? type = TSqlTypeSolver.Instance.GetType(
                expr, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, false)
            ?? ResolveColumnType(expr, select, ctx);
        if (type is null || type.Value == SqlType.UnknownType)
        {
            return OperandKind.Unresolved;
        }
        return TSqlPlusSemantics.IsCharacterType(type.Value) ? OperandKind.Character : OperandKind.NonCharacter;
    }

    /// <summary>
    /// The type of a column of the fill query's single source table, read by its bare name or by the
    /// table's own qualifier.
    /// </summary>
    private static SqlSymbolType? ResolveColumnType(SqlExpr leaf, SqlSelect select, TSqlPreProcessContext ctx)
    {
        if (select.SelectBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor { TableOrQuery: { } table } source)
        {
            return null;
        }
        string tableName = table.GetName(NameFormat.Complete);
        string? columnName = null;
        if (leaf is (TSqlSingleNameExpr or SqlSingleNameExpr) and ISqlName singleName)
        {
            columnName = singleName.GetName(NameFormat.UserDefined);
        }
        else if (leaf is TSqlQualifiedNameExpr { Left: { } qualifier } qualified
                 && qualifier is not TSqlAtNameExpr
                 && TransactNames.Equals(qualifier.GetName(NameFormat.UserDefined), Qualifier(source, table)))
        {
            columnName = qualified.GetRightPart().GetName(NameFormat.UserDefined);
        }
        if (columnName is null)
        {
            return null;
        }
        return TSqlXmlImplicitConversion.ResolveColumnType(tableName, columnName, ctx);
    }

    /// <summary>
    /// The name a column of <paramref name="source"/> is qualified with: its correlation name, or the
    /// table's own name.
    /// </summary>
    private static string Qualifier(SqlTableOrQueryFactor source, ISqlName table)
    {
        foreach (ISqlTableFactorOption option in source.Options)
        {
            if (option is SqlAsCorrelationName { CorrelationName.HasValue: true } correlation)
            {
                return correlation.CorrelationName.Value.GetName(NameFormat.UserDefined);
            }
        }
        return table.GetName(NameFormat.UserDefined);
    }

    private static OperandKind Combine(List<OperandKind> kinds, bool requireAll)
    {
        // Any non-character part makes the whole operand non-character, whichever rule applies.
        if (kinds.Contains(OperandKind.NonCharacter))
        {
            return OperandKind.NonCharacter;
        }
        if (requireAll && kinds.Count > 0 && kinds.All(kind => kind == OperandKind.Character))
        {
            return OperandKind.Character;
        }
        if (!requireAll && kinds.Contains(OperandKind.Character))
        {
            return OperandKind.Character;
        }
        return OperandKind.Unresolved;
    }

    /// <summary>
    /// True when every variable read under <paramref name="node"/> is one of the
    /// <paramref name="allowed"/> names or one of the <paramref name="consumed"/> occurrences.
    /// </summary>
    private static bool ReadsOnlyParametersBesides(Compound node, IEnumerable<string> allowed, params IAst?[] consumed)
    {
        HashSet<string> names = new(allowed, TransactNames);
        // The node itself is included, so a statement that is itself a variable read is also
        // checked.
        return node.DescendentCompounds(false).Prepend(node).OfType<TSqlAtNameExpr>()
            .All(read => consumed.Any(occurrence => ReferenceEquals(occurrence, read))
                         || names.Contains(read.GetName(NameFormat.Complete)));
    }

    private static IEnumerable<string> ParameterNames(SqlCreateFunction node)
    {
        if (!node.ParameterList.HasValue)
        {
            return [];
        }
        return node.ParameterList.Value.ParametersDeclarionList
            .OfType<TSqlProcedureParameter>()
            .Select(parameter => parameter.GetParameterName());
    }

    /// <summary>
    /// True for a <c>SET @name = value</c> without a compound operator.
    /// </summary>
    private static bool IsPlainAssignment(TSqlSetLocalVariableStatement statement) =>
        statement.Expr.HasValue
        && (!statement.Operator.HasValue || statement.Operator.Value.Kind == Operator.Assignment);

    #endregion
}
