/*
 * Builds Db2 syntax-tree nodes through factory methods on the shared Db2Emit emitter. Each public
 * method takes the parts a caller chooses, builds the fixed keyword, operator and punctuator
 * tokens itself, and swaps null or absent arguments for empty options, empty sequences or default
 * child nodes. It then calls an internal Create method, which passes its arguments unchanged to
 * the node constructor in the same order. Db2-specific keywords come from this emitter's Instance
 * and ANSI keywords from SqlEmit.Instance. The optional comments argument is handed to every token
 * a single call creates.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.DB2.Sql.Ast.Db2Emit;
namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Emits Db2 AST nodes
    /// </summary>
    public partial class Db2Emit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Positional counterpart of the GtEqC factory: it does no defaulting, so the caller must
        /// already supply the operator token and wrap the alias in an Option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2GtEqC CreateGtEqC(SqlExpr left, Db2Operator gTEQC, Option<SqlQuantifierAlias> alias, SqlExpr right) { return new Db2GtEqC(left, gTEQC, alias, right); }
        /// <summary>
        /// Creates the LTEQB operator token from Db2 Instance.Operator, carrying the comments, and
        /// wraps the possibly null alias with Option.New. The operator goes between the two
        /// operands, matching the left, operator, alias, right order of the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2LtEqB LtEqB(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default) => CreateLtEqB(left, Instance.Operator(Miberia.DB2.Sql.Ast.Operator.LTEQB, comments), Option.New(alias), right);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2LtEqB CreateLtEqB(SqlExpr left, Db2Operator lTEQB, Option<SqlQuantifierAlias> alias, SqlExpr right) { return new Db2LtEqB(left, lTEQB, alias, right); }
        /// <summary>
        /// Works the same way as LtEqB but with the LTEQC operator. Only the operator token
        /// differs, so a change to one of these comparison factories usually needs the same change
        /// in the other.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2LtEqC LtEqC(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default) => CreateLtEqC(left, Instance.Operator(Miberia.DB2.Sql.Ast.Operator.LTEQC, comments), Option.New(alias), right);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2LtEqC CreateLtEqC(SqlExpr left, Db2Operator lTEQC, Option<SqlQuantifierAlias> alias, SqlExpr right) { return new Db2LtEqC(left, lTEQC, alias, right); }
        /// <summary>
        /// Creates an INPUT keyword that carries the comments. When into is null, a fresh
        /// SqlEmit.Instance.Into(null) node is built, so the clause always receives an into node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PrepareInputClause PrepareInputClause(SqlInto into = null, Comments comments = default) => CreatePrepareInputClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Input, comments), into ?? SqlEmit.Instance.Into(null));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PrepareInputClause CreatePrepareInputClause(SqlKeyword input, SqlInto into) { return new Db2PrepareInputClause(input, into); }
        /// <summary>
        /// The OUTPUT keyword is optional. When output is null,
        /// prepareOutputClauseOutputDefaultValue decides. For example, output: false yields
        /// Option&lt;SqlKeyword&gt;.Empty, and output: true yields OUTPUT wrapped in an Option that
        /// carries the comments. A null into is replaced by a default Into node, as in
        /// PrepareInputClause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PrepareOutputClause PrepareOutputClause(bool? output = null, SqlInto into = null, Comments comments = default) => CreatePrepareOutputClause((output ?? prepareOutputClauseOutputDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Output, comments) : Option<SqlKeyword>.Empty, into ?? SqlEmit.Instance.Into(null));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PrepareOutputClause CreatePrepareOutputClause(Option<SqlKeyword> output, SqlInto into) { return new Db2PrepareOutputClause(output, into); }
        /// <summary>
        /// Always emits PREPARE, then the statement name, then the output and input clauses wrapped
        /// with Option.New, then FROM, then the statement variable. FROM is present only if from,
        /// or prepareStatementFromDefaultValue when from is null, is true. PREPARE and FROM share
        /// the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PrepareStatement PrepareStatement(SqlName statementName, Db2PrepareOutputClause output = null, Db2PrepareInputClause input = null, bool? from = null, SqlStatementVariable statementVariable = null, Comments comments = default) => CreatePrepareStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Prepare, comments), statementName, Option.New(output), Option.New(input), (from ?? prepareStatementFromDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments) : Option<SqlKeyword>.Empty, Option.New(statementVariable));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PrepareStatement CreatePrepareStatement(SqlKeyword prepare, SqlName statementName, Option<Db2PrepareOutputClause> output, Option<Db2PrepareInputClause> input, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable) { return new Db2PrepareStatement(prepare, statementName, output, input, from, statementVariable); }
        /// <summary>
        /// Wraps the Db2 AUTONOMUS keyword, built with the caller's comments, as the node's only
        /// child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2Autonomus Autonomus(Comments comments = default) => CreateAutonomus(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.AUTONOMUS, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2Autonomus CreateAutonomus(Db2Keyword aUTONOMUS) { return new Db2Autonomus(aUTONOMUS); }
        /// <summary>
        /// The caller picks only the yes or no keyword. COMMIT, ON and RETURN are built in that
        /// order, and each of them receives the same comments value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2CommitOnReturn CommitOnReturn(Db2YesNoKeyword yesOrNo, Comments comments = default) => CreateCommitOnReturn(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments), yesOrNo);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CommitOnReturn CreateCommitOnReturn(SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo) { return new Db2CommitOnReturn(commit, on, @return, yesOrNo); }
        /// <summary>
        /// Orders the node as FILTER, USING, then the caller's expression. Both keywords are ANSI
        /// tokens that carry the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2DataFilter DataFilter(SqlExpr expr, Comments comments = default) => CreateDataFilter(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Filter, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), expr);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DataFilter CreateDataFilter(SqlKeyword filter, SqlKeyword @using, SqlExpr expr) { return new Db2DataFilter(filter, @using, expr); }
        /// <summary>
        /// Takes no comments argument. If dispatchClause is null, a new
        /// SqlEmit.Instance.DispatchClause() is built and wrapped, so the node never holds a null
        /// inner clause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2DispatchClause DispatchClause(SqlDispatchClause dispatchClause = null) => CreateDispatchClause(dispatchClause ?? SqlEmit.Instance.DispatchClause());
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DispatchClause CreateDispatchClause(SqlDispatchClause dispatchClause) { return new Db2DispatchClause(dispatchClause); }
        /// <summary>
        /// The node order differs from the parameter order: WHEN, KEY, parameterName, USE,
        /// searchMethodName, parameterNames. So searchMethodName, although it is the first
        /// parameter, lands fifth. Each null parenthesized argument becomes its own
        /// SqlEmit.Instance.ParenthesizedExpr(null) node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ExploitationRule ExploitationRule(SqlName searchMethodName, SqlParenthesizedExpr parameterName = null, SqlParenthesizedExpr parameterNames = null, Comments comments = default) => CreateExploitationRule(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), parameterName ?? SqlEmit.Instance.ParenthesizedExpr(null), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments), searchMethodName, parameterNames ?? SqlEmit.Instance.ParenthesizedExpr(null));
        /// <summary>
        /// Positional constructor call whose arguments follow the token order that ExploitationRule
        /// builds, not the order of that method's parameters.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ExploitationRule CreateExploitationRule(SqlKeyword @when, SqlKeyword key, SqlParenthesizedExpr parameterName, SqlKeyword use, SqlName searchMethodName, SqlParenthesizedExpr parameterNames) { return new Db2ExploitationRule(@when, key, parameterName, use, searchMethodName, parameterNames); }
        /// <summary>
        /// Emits EXPRESSION and the ANSI Aas keyword before the caller's name. Both keywords share
        /// the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ExpressionAs ExpressionAs(SqlName expressionName, Comments comments = default) => CreateExpressionAs(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Expression, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), expressionName);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ExpressionAs CreateExpressionAs(SqlKeyword expression, SqlKeyword aas, SqlName expressionName) { return new Db2ExpressionAs(expression, aas, expressionName); }
        /// <summary>
        /// The leading NO is optional and is chosen by no, or by externalActionNoDefaultValue when
        /// no is null. EXTERNAL and ACTION are always present. For example, no: true gives NO
        /// EXTERNAL ACTION, and no: false leaves the first slot empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ExternalAction ExternalAction(bool? no = null, Comments comments = default) => CreateExternalAction((no ?? externalActionNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Action, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ExternalAction CreateExternalAction(Option<SqlKeyword> no, SqlKeyword external, SqlKeyword action) { return new Db2ExternalAction(no, external, action); }
        /// <summary>
        /// Mixes two keyword sources. SEARCH, BY and INDEX come from SqlEmit, while EXACT and
        /// EXTENSION come from the Db2 Instance. EXACT is optional and falls back to
        /// indexExploitationEXACTDefaultValue when eXACT is null. A null rule sequence becomes
        /// Sequence&lt;Db2ExploitationRule&gt;.Empty rather than staying null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2IndexExploitation IndexExploitation(SqlName extensionName, bool? eXACT = null, Sequence<Db2ExploitationRule> exploitationRule = null, Comments comments = default) => CreateIndexExploitation(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Search, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), (eXACT ?? indexExploitationEXACTDefaultValue) ? (Option<Db2Keyword>)Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXACT, comments) : Option<Db2Keyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXTENSION, comments), extensionName, exploitationRule ?? Sequence<Db2ExploitationRule>.Empty);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2IndexExploitation CreateIndexExploitation(SqlKeyword search, SqlKeyword by, Option<Db2Keyword> eXACT, SqlKeyword index, Db2Keyword eXTENSION, SqlName extensionName, Sequence<Db2ExploitationRule> exploitationRule) { return new Db2IndexExploitation(search, by, eXACT, index, eXTENSION, extensionName, exploitationRule); }
        /// <summary>
        /// The caller supplies only the with-or-without token. It sits between LEVEL and LOCK in
        /// the order INHERIT, ISOLATION, LEVEL, withWithout, LOCK, REQUEST. INHERIT, LOCK and
        /// REQUEST are Db2 keywords, and ISOLATION and LEVEL are ANSI keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2InheritIsolation InheritIsolation(SqlWithOrWithoutKeyword withWithout, Comments comments = default) => CreateInheritIsolation(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INHERIT, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Isolation, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments), withWithout, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCK, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.REQUEST, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2InheritIsolation CreateInheritIsolation(Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST) { return new Db2InheritIsolation(iNHERIT, isolation, level, withWithout, lOCK, rEQUEST); }
        /// <summary>
        /// Builds the three Db2 keywords INHERIT, SPECIAL and REGISTERS in order, and each carries
        /// the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2InheritSpecial InheritSpecial(Comments comments = default) => CreateInheritSpecial(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INHERIT, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SPECIAL, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.REGISTERS, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2InheritSpecial CreateInheritSpecial(Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS) { return new Db2InheritSpecial(iNHERIT, sPECIAL, rEGISTERS); }
        /// <summary>
        /// NOT is optional and is decided by not, or by nullCallNotDefaultValue when not is null.
        /// NULL and CALL always follow.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2NullCall NullCall(bool? not = null, Comments comments = default) => CreateNullCall((not ?? nullCallNotDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Call, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2NullCall CreateNullCall(Option<SqlKeyword> not, SqlKeyword @null, SqlKeyword call) { return new Db2NullCall(not, @null, call); }
        /// <summary>
        /// The caller's allow or disallow keyword comes before the PARALLEL keyword built here, so
        /// the argument order of the constructor mirrors that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ParallelClause ParallelClause(Db2AllowDisallowKeyword allowDisallow, Comments comments = default) => CreateParallelClause(allowDisallow, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parallel, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ParallelClause CreateParallelClause(Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel) { return new Db2ParallelClause(allowDisallow, parallel); }
        /// <summary>
        /// Prefixes the caller's CCSID node with a PARAMETER keyword that carries the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ParameterCcsid ParameterCcsid(Db2CcsidAsciiUnicode ccsid, Comments comments = default) => CreateParameterCcsid(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parameter, comments), ccsid);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ParameterCcsid CreateParameterCcsid(SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid) { return new Db2ParameterCcsid(parameter, ccsid); }
        /// <summary>
        /// The comparison operator arrives as a ComparisonOperator value and is turned into a
        /// Db2ComparisonOperator token through Instance.ComparisonOperator with the comments. It
        /// follows PREDICATES and WHEN. The comparison expressions stay a Choice between a literal
        /// and an ExpressionAs node. A null filter sequence becomes an empty sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PredicateSpecification PredicateSpecification(ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions = null, Comments comments = default) => CreatePredicateSpecification(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PREDICATES, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments), Instance.ComparisonOperator(comparisonOperator, comments), comparisonExpressions, dataFilterOptions ?? Sequence<Db2DataFilterOptions>.Empty);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PredicateSpecification CreatePredicateSpecification(Db2Keyword pREDICATES, SqlKeyword @when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions) { return new Db2PredicateSpecification(pREDICATES, @when, comparisonOperator, comparisonExpressions, dataFilterOptions); }
        /// <summary>
        /// NOT comes from SqlEmit and is optional, decided by not or securedClauseNotDefaultValue.
        /// SECURED is a Db2 keyword and is always present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2SecuredClause SecuredClause(bool? not = null, Comments comments = default) => CreateSecuredClause((not ?? securedClauseNotDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SECURED, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2SecuredClause CreateSecuredClause(Option<SqlKeyword> not, Db2Keyword sECURED) { return new Db2SecuredClause(not, sECURED); }
        /// <summary>
        /// Takes no comments and creates no tokens. It only wraps the optional lock request clause
        /// with Option.New, next to the required isolation level node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2IsolationClause IsolationClause(Db2WithIsolationLevel withIsolationLevel, Db2LockRequestClause requestClause = null) => CreateIsolationClause(withIsolationLevel, Option.New(requestClause));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2IsolationClause CreateIsolationClause(Db2WithIsolationLevel withIsolationLevel, Option<Db2LockRequestClause> requestClause) { return new Db2IsolationClause(withIsolationLevel, requestClause); }
        /// <summary>
        /// Orders the node as OPTIMIZE, FOR, the caller's row count expression, then a row or rows
        /// keyword. That keyword comes from mapping the RowRowsKeyword value through
        /// SqlEmit.Instance.RowRowsKeyword with the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OptimizeClause OptimizeClause(SqlExpr rowCount, RowRowsKeyword rowRows, Comments comments = default) => CreateOptimizeClause(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIMIZE, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), rowCount, SqlEmit.Instance.RowRowsKeyword(rowRows, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OptimizeClause CreateOptimizeClause(Db2Keyword oPTIMIZE, SqlKeyword @for, SqlExpr rowCount, SqlRowRowsKeyword rowRows) { return new Db2OptimizeClause(oPTIMIZE, @for, rowCount, rowRows); }
        /// <summary>
        /// Places the caller's read or fetch keyword between FOR and ONLY. Both of those are built
        /// here with the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ReadOnlyClause ReadOnlyClause(Db2ReadFetchKeyword readFecth, Comments comments = default) => CreateReadOnlyClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), readFecth, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments));
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ReadOnlyClause CreateReadOnlyClause(SqlKeyword @for, Db2ReadFetchKeyword readFecth, SqlKeyword only) { return new Db2ReadOnlyClause(@for, readFecth, only); }
        /// <summary>
        /// Each of the parentheses is optional on its own. Lpar is decided by lpar or
        /// selectLparDefaultValue, and Rpar by rpar or selectRparDefaultValue, so one can be
        /// emitted without the other. SELECT is always emitted. A null body becomes
        /// SqlEmit.Instance.SelectBody(), and the order by, offset and fetch first clauses are
        /// wrapped with Option.New before they are handed to CreateSelect.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2Select Select(bool? lpar = null, SqlSelectBody selectBody = null, SqlOrderBy orderBy = null, SqlResultOffsetClause resultOffset = null, SqlFetchFirstClause fetchFirstClause = null, bool? rpar = null, Comments comments = default) => CreateSelect((lpar ?? selectLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments), selectBody ?? SqlEmit.Instance.SelectBody(), Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause), (rpar ?? selectRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }
}
