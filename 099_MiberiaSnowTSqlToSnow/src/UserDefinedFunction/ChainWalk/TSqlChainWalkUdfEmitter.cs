using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk
{
    /// <summary>
    /// Emits a chain-walk scalar function as a Snowflake UDTF, <c>&lt;fn&gt;_UDTF</c>, and a scalar function
    /// that reads it. The UDTF walks the key → next graph of a table with a recursive CTE. The anchor rows
    /// are every row of the table. The recursive member follows each row's next id for as long as that id
    /// has not been visited yet, and builds the chain along the way.
    /// </summary>
    public static class TSqlChainWalkUdfEmitter
    {
        /// <summary>Emitter for the ANSI SQL syntax nodes.</summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>Emitter for the Snowflake syntax nodes.</summary>
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// The columns the walk carries, in their emitted order.
        /// </summary>
        public static readonly IReadOnlyList<string> WalkColumns = new[] { StartColumn, NextColumn, ChainColumn, VisitedColumn, LevelColumn };

        /// <summary>
        /// The suffix appended to the scalar function's name to name the UDTF that yields the rows of the walk.
        /// </summary>
        public const string RowsFunctionSuffix = "_UDTF";

        /// <summary>The name of the walk's CTE.</summary>
        public const string WalkName = "walk";

        /// <summary>The alias the recursive member selects the walk by: <c>walk w</c>.</summary>
        public const string WalkAlias = "w";

        /// <summary>
        /// Each new walk row must supply these columns in this order, both in the anchor and in the
        /// recursive member, because UNION ALL matches columns by position.
        /// </summary>
        private const string StartColumn = "StartID";
        private const string NextColumn = "NextID";
        private const string ChainColumn = "Chain";
        private const string VisitedColumn = "Visited";
        private const string LevelColumn = "lvl";

        /// <summary>
        /// Emits the UDTF that runs the walk over <paramref name="table"/> as a recursive CTE. It returns the chain
        /// and the level of every row of the walk whose start is the function's first parameter.
        /// </summary>
        public static SfCreateFunction RowsFunction(TSqlChainWalkUdf walk, SqlCreateFunction function, SqlName table)
        {
            // These are the only columns the UDTF returns. StartID, NextID and Visited stay inside
            // the CTE.
            var returns = Sql.TableType(Sql.TableTypeColumnDefinition(Sql.TableElementList(Sequence.Create<ISqlTableElement, SqlComma>(
                    Sql.ColumnDefinition(Sql.SimpleName(ChainColumn), Varchar()),
                    Sql.ColumnDefinition(Sql.SimpleName(LevelColumn), Integer())))));

            // The anchor takes every row of the table as a start. Only the outer WHERE keeps the
            // walks whose start is the parameter, so walks from other starts are still built
            // inside the CTE.
            var anchor = Anchor(walk, table);
            var recursive = RecursiveMember(walk, table);
            var setOperation = Sql.SetOperation(anchor, Sequence.Create<ISqlQuery>(
                Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), recursive)));

            // UNION ALL keeps every row the recursive member yields, so no deduplication ends the
            // recursion. It stops only when no step passes the visited check or finds a matching
            // key.
            var cte = Sql.CommonTableExpression(Sql.SimpleName(WalkName), setOperation, true, null, true);

            var resultColumn = Sql.Select(Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(Name(ChainColumn), Name(LevelColumn)),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(Sql.SimpleName(WalkName)))),
                    Sql.WhereClause(Sql.Eql(Name(StartColumn), Name(ParameterName(function)))))));

            return Emit(
                function,
                RowsFunctionName(function.SchemaQualifiedRoutineName),
                Sql.ReturnsClause(Sql.ReturnsDataType(returns, null)),
                Sql.WithCte(resultColumn, null, Sequence.Create<SqlWithElement, SqlComma>(cte)),
                null);
        }

        /// <summary>
        /// Emits the scalar function again under its own name, reading the UDTF's rows for its first parameter.
        /// When there are no rows, it returns the initial chain. Otherwise it returns the chain of the row with the highest level.
        /// </summary>
        public static SfCreateFunction PickFunction(TSqlChainWalkUdf walk, SqlCreateFunction function, SfCommentClause comment)
        {
            // The UDTF is called with the scalar's own parameter, which the UDTF then uses to
            // filter its walk rows.
            var rowsFunction = Sql.FunctionExpr(
                NameExpr(RowsFunctionName(function.SchemaQualifiedRoutineName)),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.Argument(Name(ParameterName(function))))));

            // An aggregate with no GROUP BY returns one row even when the UDTF yields none, so the
            // COUNT test decides between the initial chain and a walk result. MAX_BY picks the
            // chain of a highest-level row; when several rows share that level, which one it picks
            // is not fixed here. ARRAY_CONSTRUCT wraps the chain, and GET with index 0 plus the
            // cast unwraps it back to VARCHAR.
            var transform = Iff(
                Sql.Eql(Call("COUNT", Name("*")), Sql.LiteralExpr(0)),
                CopyLiteral(walk.InitialChain),
                Sql.ExplicitCast(
                    Call("GET", Call("MAX_BY", Call("ARRAY_CONSTRUCT", Name(ChainColumn)), Name(LevelColumn)), Sql.LiteralExpr(0)),
                    Varchar()));

            var body = Sql.Select(Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(transform),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.TableFunctionFactor(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(rowsFunction))))))));

            // The scalar keeps the original function's name and return clause, so existing callers
            // see the same signature.
            return Emit(function, function.SchemaQualifiedRoutineName, function.ReturnsClause.Value, body, comment);
        }

        /// <summary>
        /// The UDTF's name: the function's own name with <see cref="RowsFunctionSuffix"/> appended, under the same qualification.
        /// </summary>
        public static SqlName RowsFunctionName(SqlName functionName) =>
            functionName is SqlDotName dot
                ? Sql.DotName(dot.Left, Sql.SimpleName(dot.Right.GetName(NameFormat.AsNameAsIs) + RowsFunctionSuffix))
                : Sql.SimpleName(functionName.GetName(NameFormat.AsNameAsIs) + RowsFunctionSuffix);

        /// <summary>
        /// Emits a Snowflake SQL function named <paramref name="name"/>. Its body is <paramref name="query"/> and its
        /// return clause is <paramref name="returns"/>. The rest of the declaration is kept from <paramref name="function"/>.
        /// </summary>
        private static SfCreateFunction Emit(
            SqlCreateFunction function,
            SqlName name,
            SqlReturnsClause returns,
            ISqlStatement query,
            SfCommentClause comment)
        {
            // The query becomes a $$-delimited Snowflake SQL body. Both emitted functions share
            // this path.
            var body = Sf.RoutineBody(Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(query)));
            return TSqlRoutineEmitter.EmitFunction(
                Sql.CreateFunction(
                    function.FunctionStart,
                    name,
                    (SqlParameterList)function.ParameterList,
                    returns,
                    function.Specs,
                    function.DispathClause.Value,
                    body),
                LanguageName.SQL,
                body,
                "// Empty body",
                comment);
        }

        /// <summary>
        /// The walk's anchor: one row per row of the table, starting from that row's key and next id. Each row has
        /// the initial chain, its key marked visited, and level 0.
        /// </summary>
        private static SqlSelect Anchor(TSqlChainWalkUdf walk, SqlName table) =>
            Sql.Select(Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(
                    Aliased(Column(walk.Alias, walk.KeyColumn), StartColumn),
                    Aliased(Column(walk.Alias, walk.NextColumn), NextColumn),
                    Aliased(
                        Sql.ExplicitCast(
                            CopyLiteral(walk.InitialChain),
                            Sql.SimpleDataType(
                                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                                Sql.DataTypeSize(Sql.LiteralPrecision(Length(walk.ChainLength))))),
                        ChainColumn),
                    Aliased(Call("ARRAY_CONSTRUCT", Column(walk.Alias, walk.KeyColumn)), VisitedColumn),
                    Aliased(Sql.LiteralExpr(0), LevelColumn)),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Table(table, walk.Alias))))));

        /// <summary>
        /// The walk's recursive member. It steps from each walk row to the table row whose key is the walk row's next id,
        /// unless that key was already visited. When the chain is not blank, it appends the separator to it. Then it
        /// appends the row's item, cut to the item length. The result is cut to the chain length.
        /// </summary>
        private static SqlSelect RecursiveMember(TSqlChainWalkUdf walk, SqlName table)
        {
            var walkChain = Column(WalkAlias, ChainColumn);

            // The separator goes in only when the chain is not blank after RTRIM, so the first
            // item never starts with a separator. For example, an initial '' becomes 'A', then
            // 'A,B'. The LEFT keeps the chain within the anchor's VARCHAR length.
            var delimitedChain = Left(
                Iff(
                    Sql.Gt(Call("LENGTH", Call("RTRIM", walkChain)), Sql.LiteralExpr(0)),
                    Sql.Concatenation(Column(WalkAlias, ChainColumn), CopyLiteral(walk.Separator)),
                    Column(WalkAlias, ChainColumn)),
                walk.ChainLength);

            // The item is cut to the item length, then the whole result is cut to the chain
            // length. For example, with chain length 5, 'ABC' plus ',' plus 'DE' gives 'ABC,D'.
            var chain = Left(Sql.Concatenation(delimitedChain, Left(Item(walk.Item, walk.Alias), walk.ItemLength)), walk.ChainLength);

            // The join condition makes this key equal to the walk row's NextID, so it is the node
            // being stepped onto.
            var nextId = Column(walk.Alias, walk.KeyColumn);

            var edge = Sql.JoinedTable(
                Table(table, walk.Alias), // the edges of the graph, joined to the walk by the current node being the edge's own key
                Sql.NaturalQualifiedJoin(null, null, Sql.Inner(), Table(Sql.SimpleName(WalkName), WalkAlias), null, Sql.OnCondition(Sql.Eql(Column(walk.Alias, walk.KeyColumn), Column(WalkAlias, NextColumn)))));

            // ARRAY_CONTAINS looks for a VARIANT value, so the key is cast first. A step onto a
            // key already in the walk's array yields no row, which ends a cycle instead of
            // looping. A NULL next id matches no key in the join, so the walk also ends there.
            var notVisited = Sql.Not(Call("ARRAY_CONTAINS", Sql.ExplicitCast(nextId, Sql.VariantType()), Column(WalkAlias, VisitedColumn)));

            // Each step keeps the start and takes the next id from the newly reached row. It adds
            // that row's key to Visited and raises the level by one, so the level always equals
            // the size of Visited minus one.
            return Sql.Select(Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(
                    Column(WalkAlias, StartColumn),
                    Column(walk.Alias, walk.NextColumn),
                    chain,
                    Call("ARRAY_APPEND", Column(WalkAlias, VisitedColumn), Column(walk.Alias, walk.KeyColumn)),
                    Sql.Plus(Column(WalkAlias, LevelColumn), Sql.LiteralExpr(1))),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(edge)),
                    Sql.WhereClause(notVisited))));
        }

        /// <summary>
        /// The item each step appends to the chain. A <c>+</c> becomes a concatenation of its parts, and a literal is copied.
        /// A reference to one of the table's columns is requalified with <paramref name="alias"/>. Any other expression is kept as is.
        /// </summary>
        private static SqlExpr Item(SqlExpr item, string alias)
        {
            switch (item)
            {
                // A T-SQL + between string parts is rewritten as a concatenation. Nested + nodes
                // are handled by recursion, part by part.
                case SqlPlus plus:
                    return Sql.Concatenation(Item(plus.Left, alias), Item(plus.Right, alias));

                case SqlLiteralExpr literal:
                    return CopyLiteral(literal);

                default:
                    // Column references are requalified with the table alias so they resolve
                    // against the joined table row rather than the walk.
                    return TSqlChainWalkUdfShape.ColumnOf(item, alias) is string column
                        ? Column(alias, column)
                        : item;
            }
        }

        /// <summary>
        /// Only the first declared parameter is used as the start. First() throws when the function
        /// declares no parameters.
        /// </summary>
        private static string ParameterName(SqlCreateFunction function) =>
            function.ParameterList.Value.ParametersDeclarionList.First().GetParameterName();

        private static SqlExpr Left(SqlExpr value, long length) =>
            Call("LEFT", value, Sql.LiteralExpr(Length(length)));

        /// <summary>
        /// The invariant culture keeps the digits free of locale-specific formatting in the emitted
        /// SQL.
        /// </summary>
        private static SqlLiteral Length(long length) =>
            Sql.Literal(length.ToString(CultureInfo.InvariantCulture), LiteralKind.Int);

        private static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse) =>
            Call("IFF", condition, whenTrue, whenFalse);

        /// <summary>A call to the function <paramref name="name"/> with the given arguments.</summary>
        private static SqlExpr Call(string name, params SqlExpr[] arguments) =>
            Sql.FunctionExpr(Name(name), Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList()));

        /// <summary>
        /// A function's routine name, mapped from a <c>SqlName</c> to the <c>SqlExprName</c> a function call needs to hold it.
        /// </summary>
        private static SqlExprName NameExpr(SqlName name) =>
            name is SqlDotName dot
                ? Sql.QualifiedNameExpr(NameExpr(dot.Left), Name(dot.Right.GetName(NameFormat.AsNameAsIs)))
                : Name(name.GetName(NameFormat.AsNameAsIs));

        private static SqlExpr Column(string owner, string column) =>
            Sql.QualifiedNameExpr(Sql.SingleNameExpr(owner), Sql.SingleNameExpr(column));

        private static SqlExprName Name(string name) => Sql.SingleNameExpr(name);

        private static SqlExpr Aliased(SqlExpr value, string alias) =>
            Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(alias), true));

        private static SqlTableOrQueryFactor Table(SqlName table, string alias) =>
            Sql.TableOrQueryFactor(table, TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(alias))));

        /// <summary>A new expression copying one of the scalar's own literals, so each use of the constant is its own node in the emission.</summary>
        private static SqlExpr CopyLiteral(SqlLiteralExpr literal) =>
            Sql.LiteralExpr(Sql.Literal(literal.Literal.Text, literal.Literal.Kind));

        private static SqlDataType Varchar() =>
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null);

        private static SqlDataType Integer() =>
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INTEGER), null);
    }
}
