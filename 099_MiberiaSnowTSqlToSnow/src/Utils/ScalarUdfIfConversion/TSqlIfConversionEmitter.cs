/*
 * Builds one Snowflake SELECT that computes the result of a T-SQL scalar function from a
 * TSqlIfConversionProgram. Emit folds the ordered return paths into a CASE through Returned, then
 * converts the outcome to the declared return type. EmitValue walks each value tree recursively
 * into SQL expressions: literals, converted source, CASE, IFF, boolean operators and scalar
 * subqueries over the program's queries. StoreInto copies what assigning to a typed T-SQL variable
 * does, by truncating, casting or leaving the value as it is. ConvertNode sets ctx.FoldScope for
 * the length of one conversion and always puts the previous scope back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using static Miberia.AnsiSql.AST.SqlEmit;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

    public static class TSqlIfConversionEmitter
    {
        private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

        /// <summary>
        /// The SELECT has one column and no clauses. When a lookup query may match several rows, it
        /// gets an issue decoration, because the lookup only keeps one of those rows.
        /// </summary>
        public static Miberia.AnsiSql.AST.SqlSelect Emit(TSqlIfConversionProgram program, TSqlFunctionToSqlContext ctx)
        {
            var value = ReturnAs(Returned(program, ctx), program.ReturnType, ctx);
            var select = Sql.Select(Sql.SelectBody(null,
                Sequence.Create<SqlExpr, SqlComma>(value), null), null, null, null);
            // Only the first such lookup is attached, so a select gets at most one of these
            // decorations however many lookups qualify.
            var first = program.Queries.FirstOrDefault(query => query.Kind == TSqlIfConversionQueryKind.Lookup
                && !TSqlIfConversionReader.FindsAtMostOneRow(query.Node));
            if (first != null)
                ctx.EwiProcessor.AddEwiDecoration(select, first.Node, ctx, IssueName.TSqlTruncatedIfSubqueryMayReturnMoreThanOneRow);
            return select;
        }

        public static SqlExpr EmitValue(TSqlIfConversionValue value, TSqlFunctionToSqlContext ctx)
        {
            // A kind whose required parts are null does not match its guarded case and falls to
            // default, which yields NULL.
            switch (value.Kind)
            {
                case TSqlIfConversionValueKind.Integer:
                    return Sql.LiteralExpr(Sql.Literal(value.Number.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.IntegerLiteral));
                case TSqlIfConversionValueKind.Source when value?.Expression is { } source && value.State is { } state:
                    // The integer-literal flag lets StoreInto leave a literal such as 5 uncast
                    // when the target is an integer type.
                    var stored = StoreInto(Convert(source, new TSqlIfConversionScope(state, null, ctx), ctx),
                        value.StoreType, IsIntegerLiteral(source), ctx);
                    if (value.StoresTextIntoInteger)
                        ctx.EwiProcessor.AddEwiDecoration(stored, source, ctx, IssueName.TSqlIfConversionTextStoredIntoInteger);
                    return stored;
                case TSqlIfConversionValueKind.Case when value?.Condition is { } condition && value.First is { } first && value.Second is { } otherwise:
                    var whenClauses = new List<SqlCaseOption> { Sql.CaseWhen(EmitValue(condition, ctx), EmitValue(first, ctx)) };
                    // A Null otherwise gets no ELSE branch, since CASE already yields NULL when no
                    // WHEN matches.
                    if (otherwise.Kind != TSqlIfConversionValueKind.Null)
                        whenClauses.Add(Sql.CaseElse(EmitValue(otherwise, ctx)));
                    return Sql.CaseExpr(null, Sequence.Create(whenClauses));
                case TSqlIfConversionValueKind.Lookup when value?.Query is { } query && value.First is { } missing:
                    // IsFound means the row is known to exist, so the COUNT test is skipped.
                    // Otherwise the result has the shape IFF((SELECT COUNT(*) ...) > 0, found
                    // value, missing value).
                    if (value.IsFound)
                        return FoundValue(value, query, ctx);
                    var found = Sql.Gt(QueryCount(query, ctx), Sql.LiteralExpr(Sql.Literal("0", LiteralKind.IntegerLiteral)));
                    return Call("IFF", found, FoundValue(value, query, ctx), EmitValue(missing, ctx));
                case TSqlIfConversionValueKind.QueryCount when value.Query is { } query:
                    return QueryCount(query, ctx);
                case TSqlIfConversionValueKind.QueryValue when value.Query is { } query:
                    return StoreInto(QueryValue(query, 0, ctx), value.StoreType, false, ctx);
                case TSqlIfConversionValueKind.Not when value.First is { } argument:
                    return Sql.Not(Grouped(EmitValue(argument, ctx)));
                case TSqlIfConversionValueKind.NotTrue when value.First is { } argument:
                    // NULL is counted as not true here. For example, when the argument is NULL,
                    // COALESCE gives FALSE and NOT turns that into TRUE, whereas plain NOT NULL
                    // would stay NULL.
                    return Sql.Not(Call("COALESCE", EmitValue(argument, ctx), Sql.LiteralExpr(SqlLiteral.False)));
                case TSqlIfConversionValueKind.And when value?.First is { } first && value.Second is { } second:
                    return Sql.And(Grouped(EmitValue(first, ctx)), Grouped(EmitValue(second, ctx)));
                case TSqlIfConversionValueKind.Or when value?.First is { } first && value.Second is { } second:
                    // The OR is emitted already inside parentheses, so it stays one unit wherever
                    // the caller places it.
                    return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(Sql.Or(Grouped(EmitValue(first, ctx)), Grouped(EmitValue(second, ctx)))));
                default:
                    return NullLiteral();
            }
        }

        /// <summary>
        /// The read is converted with no fold scope. A parameter whose recorded type has a string
        /// length is wrapped by StoreInto, which truncates it to that length.
        /// </summary>
        public static SqlExpr ParameterRead(TSqlAtNameExpr read, TSqlFunctionToSqlContext ctx)
        {
            var read2 = Convert(read, null, ctx);
            var truncated = TruncatedParameterType(read.GetName(NameFormat.ShortName), ctx);
            if (truncated is null)
                return read2;
            return StoreInto(read2, truncated, false, ctx);
        }

        public static bool TruncatesParameter(string name, TSqlFunctionToSqlContext ctx)
            => TruncatedParameterType(name, ctx) is not null;

        /// <summary>
        /// Yields the value only when the path condition holds and NULL otherwise.
        /// </summary>
        public static SqlExpr Guard(TSqlIfConversionValue path, SqlExpr value, TSqlFunctionToSqlContext ctx)
            => Call("IFF", EmitValue( path, ctx), value, NullLiteral());

        /// <summary>
        /// A conversion that produces something other than an expression, such as a statement,
        /// becomes NULL.
        /// </summary>
        public static SqlExpr Convert(ICompound node, ITSqlFoldScope? scope, TSqlFunctionToSqlContext ctx)
            => ConvertNode(node, scope, ctx) is SqlExpr expression ? expression : NullLiteral();

        public static SqlExpr CastTo(SqlExpr value, SqlDataType sourceType, TSqlFunctionToSqlContext ctx)
        {
            IAst type = sourceType;
            // The target type goes through the same T-SQL-to-Snowflake transform as everything
            // else. If the transform no longer yields a data type, the value is returned without a
            // cast.
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref type, ctx);
            return type is not SqlDataType target
                ? value
                : Sql.CastSpecification(Sql.CastOperand(value), Sql.CastTargetType(target));
        }

        /// <summary>
        /// Wraps binary, unary and predicate expressions in parentheses so they can safely serve as
        /// an operand.
        /// </summary>
        public static SqlExpr Atomic(SqlExpr expr)
            => expr is SqlBinaryOperation or SqlUnaryExpr or SqlPredicate ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expr)) : expr;

        /// <summary>
        /// Only AND and OR get parentheses, which is enough to keep precedence right when they are
        /// nested under NOT or AND.
        /// </summary>
        public static SqlExpr Grouped(SqlExpr expr)
            => expr is SqlAnd or SqlOr ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expr)) : expr;

        public static SqlExpr Call(string functionName, params SqlExpr[] arguments)
        {
            var argumentList = arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToList();
            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argumentList)));
        }

        public static IAst? ConvertNode(ICompound node, ITSqlFoldScope? scope, TSqlFunctionToSqlContext ctx)
        {
            // The previous scope is saved first and restored in finally, so nested conversions
            // each see their own scope and an exception cannot leave a stale one behind.
            var previous = ctx.FoldScope;
            ctx.FoldScope = scope;
            var replay = ctx.IfConversionScopeReplay;
            var trace = replay?.Enter(node);
            try
            {
                IAst result = node;
                TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref result, ctx);
                return result;
            }
            finally
            {
                if (replay is not null && trace.HasValue)
                    replay.Exit(trace.Value);
                ctx.FoldScope = previous;
            }
        }

        private static SqlExpr Returned(TSqlIfConversionProgram program, TSqlFunctionToSqlContext ctx)
        {
            // The last entry supplies the default result. With a single entry there is nothing to
            // test, and its result is emitted directly.
            var count = program.Returns.Count - 1;
            if (count == 0) return EmitValue(program.Returns[0].Result, ctx);
            var whenClauses = new List<SqlCaseOption>();
            // The set uses reference equality, so only the exact test objects already emitted
            // count as held.
            var tests = new HashSet<TSqlIfConversionValue>(ReferenceEqualityComparer.Instance);
            var otherwise = program.Returns[count].Result;
            for (var i = 0; i < count; i++)
            {
                var (test, result) = program.Returns[i];
                // A null test ends the WHEN branches, and the last entry still becomes the ELSE.
                if (test is null) break;
                // A later WHEN is only reached when every earlier test was not true, so NotTrue
                // conjuncts over those tests are dropped. For example, [(A, r1), (NotTrue(A) AND
                // B, r2), (null, r3)] emits WHEN A THEN r1 WHEN B THEN r2 ELSE r3.
                var condition = WithoutHeldTests(test, tests);
                if (condition is null)
                {
                    otherwise = result;
                    break;
                }
                whenClauses.Add(Sql.CaseWhen(EmitValue(condition, ctx), EmitValue(result, ctx)));
                tests.Add(test);
                tests.Add(condition);
            }
            whenClauses.Add(Sql.CaseElse(EmitValue(otherwise, ctx)));
            return Sql.CaseExpr(null, Sequence.Create(whenClauses));
        }

        /// <summary>
        /// Returns null when the whole path is already implied by the held tests. It descends only
        /// through And nodes, and when one side vanishes it returns the other side.
        /// </summary>
        private static TSqlIfConversionValue? WithoutHeldTests(TSqlIfConversionValue path, HashSet<TSqlIfConversionValue> notTrue)
        {
            if (path is { Kind: TSqlIfConversionValueKind.NotTrue, First: { } notTest } && notTrue.Contains(notTest))
                return null;
            if (path is not { Kind: TSqlIfConversionValueKind.And, First: { } first, Second: { } second })
                return path;
            var adjusted = WithoutHeldTests(first, notTrue);
            var remaining = WithoutHeldTests(second, notTrue);
            if (adjusted is null || remaining is null)
                return adjusted ?? remaining;
            // The original object is kept when nothing changed, so reference lookups in the held
            // set still match it.
            if (ReferenceEquals(adjusted, first) && ReferenceEquals(remaining, second))
                return path;
            return TSqlIfConversionValue.And(adjusted, remaining);
        }

        /// <summary>
        /// A precomputed RowValue takes precedence. Otherwise the requested column is read with
        /// ANY_VALUE and stored into the value's type.
        /// </summary>
        private static SqlExpr FoundValue(TSqlIfConversionValue value, TSqlIfConversionQuery query, TSqlFunctionToSqlContext ctx)
            => value.RowValue is { } row
                ? EmitValue(row, ctx)
                : StoreInto(QueryValue(query, value.Column, ctx), value.StoreType, false, ctx);

        private static SqlExpr QueryCount(TSqlIfConversionQuery query, TSqlFunctionToSqlContext ctx)
        {
            // If the converted query is not a SELECT, the count is NULL.
            if (ConvertNode(query.Node, new TSqlIfConversionScope(query.State, query, ctx), ctx) is not SqlSelect rows)
                return NullLiteral();
            return AggregateOver(rows, Call("COUNT", CommonUtils.EmitSqlExprName("*")));
        }

        private static SqlExpr QueryValue(TSqlIfConversionQuery query, int column, TSqlFunctionToSqlContext ctx)
        {
            var scope = new TSqlIfConversionScope(query.State, query, ctx);
            switch (query.Kind)
            {
                // Lookup yields ANY_VALUE of the chosen column over the query's rows. Aggregate
                // uses the converted SELECT itself as the scalar subquery. Any other kind is
                // converted as a plain expression.
                case TSqlIfConversionQueryKind.Lookup when ConvertNode(query.Node, scope, ctx) is SqlSelect rows
                    && Projected(rows, column) is { } output:
                    return AggregateOver(rows, Call("ANY_VALUE", output));
                case TSqlIfConversionQueryKind.Lookup:
                    return NullLiteral();
                case TSqlIfConversionQueryKind.Aggregate when ConvertNode(query.Node, scope, ctx) is SqlSelect rows:
                    return Sql.SubQuery(rows, true, true);
                case TSqlIfConversionQueryKind.Aggregate:
                    return NullLiteral();
                default:
                    return Convert(query.Node, scope, ctx);
            }
        }

        private static SqlExpr AggregateOver(SqlSelect rows, SqlExpr aggregate)
        {
            // The clauses of the converted SELECT are kept and only its column list is replaced by
            // the aggregate, which gives, for example, (SELECT COUNT(*) FROM t WHERE ...).
            var filter = rows.SelectBody;
            var read = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(aggregate),
                filter.SelectBodyClauses), null, null, null);
            return Sql.SubQuery(read, true, true);
        }

        /// <summary>
        /// Returns the column at the position with any alias removed, or null when the position is
        /// out of range.
        /// </summary>
        private static SqlExpr? Projected(SqlSelect rows, int position)
            => rows.SelectBody.Columns.ElementAtOrDefault(position) is not { } selected
                ? null
                : selected is SqlExprAlias { Expr: { } expression } ? expression : selected;

        /// <summary>
        /// A bit return is only cast to its own type and does not get the extra INTEGER cast that
        /// StoreInto adds.
        /// </summary>
        private static SqlExpr ReturnAs(SqlExpr value, SqlDataType type, TSqlFunctionToSqlContext ctx)
            => TSqlIfConversionReader.IsBitType(type)
                ? CastTo(value, type, ctx)
                : StoreInto(value, type, false, ctx);

        private static SqlExpr StoreInto(SqlExpr value, SqlDataType type, bool isIntegerLiteral, TSqlFunctionToSqlContext ctx)
        {
            // The order of the checks matters. A missing type or a NULL literal passes through
            // first, then the bit rules run, then string truncation, then integer literals, and
            // any other case is cast.
            if (type is null || value is SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
                return value;
            // A literal 0 or 1 is already a valid bit value and needs no cast.
            if (TSqlIfConversionReader.IsBitType(type) && value is SqlLiteralExpr { Literal.Kind: LiteralKind.IntegerLiteral or LiteralKind.StringLiteral } literal
                && literal.Literal.Text is "0" or "1")
                return value;
            if (TSqlIfConversionReader.IsBitType(type))
            {
                var cast = CastTo(value, type, ctx);
                return Sql.CastSpecification(Sql.CastOperand(cast),
                    Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer))));
            }
            // When StringLength reports a length n, the value becomes LEFT(value, n), which copies
            // how assignment truncates text.
            if (TSqlIfConversionReader.StringLength(type) is { } length)
                return Call("LEFT", value, Sql.LiteralExpr(Sql.Literal(length.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.IntegerLiteral)));
            if (isIntegerLiteral && TSqlIfConversionReader.IsIntegerType(type))
                return value;
            return CastTo(value, type, ctx);
        }

        /// <summary>
        /// Only parameters recorded with a string-length type count as truncated.
        /// </summary>
        private static SqlDataType? TruncatedParameterType(string name, TSqlFunctionToSqlContext ctx)
            => ctx.FunctionPattern.IfConversionParameterTypes.TryGetValue(name, out var type)
                && TSqlIfConversionReader.StringLength(type) is not null
                    ? type
                    : null;

        /// <summary>
        /// Also accepts string literals and a unary operator over a literal, such as -5.
        /// </summary>
        private static bool IsIntegerLiteral(SqlExpr expr)
            => (expr as SqlLiteralExpr ?? (expr as SqlUnaryExpr)?.Expr as SqlLiteralExpr) is
                { Literal.Kind: LiteralKind.IntegerLiteral or LiteralKind.StringLiteral };

        private static SqlExpr NullLiteral()
            => Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

    }
