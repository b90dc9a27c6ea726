/*
 * Builds Transact-SQL syntax tree nodes for DBCC WITH clauses, DROP statements, index targets, and
 * EXECUTE bodies, arguments and options. Each node has a public method that takes only the parts
 * the caller chooses. That method creates the fixed keyword, operator and punctuator tokens
 * through SqlEmit.Instance or Instance and passes everything to an internal Create method, which
 * only calls the node constructor. Null sequences become the matching Empty sequence, optional
 * nodes are wrapped with Option.New, and nullable bool flags decide whether an optional token is
 * created or left as an empty option. The single comments value given to a public method is passed
 * to every token that method creates.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    /// <summary>
    /// Utility class with Tree Emit services.
    /// </summary>
    public partial class TSqlEmit : Emit
    {
        /// <summary>
        /// Builds a DBCC WITH clause. The WITH keyword is always created here, so callers give only
        /// the comma-separated names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDbccWithClause DbccWithClause(Sequence<SqlName,SqlComma> withElements = null, Comments comments = default(Comments))
        {
            // A null withElements is replaced by Sequence<SqlName,SqlComma>.Empty, so the node
            // never receives a null list.
            return CreateDbccWithClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), withElements == null ? Sequence<SqlName,SqlComma>.Empty : withElements);
        }
        
        /// <summary>
        /// DbccWithClause Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDbccWithClause CreateDbccWithClause(SqlKeyword with, Sequence<SqlName,SqlComma> withElements)
        {
            // Takes the parts already in constructor order and adds no checks or defaults, so any
            // null handling must happen before this call, as the public overload does.
            return new TSqlDbccWithClause(with, withElements);
        }
        
        /// <summary>
        /// Builds DROP ASSEMBLY. DROP comes from the ANSI keyword set via SqlEmit.Instance, while
        /// ASSEMBLY comes from the Transact keyword set via Instance, which is why the Create
        /// method takes one SqlKeyword and one TSqlKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropAssembly DropAssembly(SqlIfNotExists ifExists = null, Sequence<SqlName,SqlComma> assemblyNames = null, TSqlWithNoDependents withNoDependents = null, Comments comments = default(Comments))
        {
            // Both keywords receive the same comments value. ifExists and withNoDependents are
            // wrapped with Option.New, and a null assemblyNames becomes an empty sequence.
            return CreateDropAssembly(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Assembly, comments), Option.New(ifExists), assemblyNames == null ? Sequence<SqlName,SqlComma>.Empty : assemblyNames, Option.New(withNoDependents));
        }
        
        /// <summary>
        /// DropAssembly Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropAssembly CreateDropAssembly(SqlKeyword drop, TSqlKeyword assembly, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> assemblyNames, Option<TSqlWithNoDependents> withNoDependents)
        {
            // Arguments follow the statement's token order: DROP, ASSEMBLY, optional if-exists
            // part, names, optional with-no-dependents part.
            return new TSqlDropAssembly(drop, assembly, ifExists, assemblyNames, withNoDependents);
        }
        
        /// <summary>
        /// Builds DROP DATABASE. Unlike DropAssembly, both keywords come from the ANSI set through
        /// SqlEmit.Instance, so the Create method takes two SqlKeyword values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropDatabase DropDatabase(SqlIfNotExists ifExists = null, Sequence<SqlName,SqlComma> databaseNames = null, Comments comments = default(Comments))
        {
            return CreateDropDatabase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), Option.New(ifExists), databaseNames == null ? Sequence<SqlName,SqlComma>.Empty : databaseNames);
        }
        
        /// <summary>
        /// DropDatabase Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropDatabase CreateDropDatabase(SqlKeyword drop, SqlKeyword database, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> databaseNames)
        {
            // The if-exists option sits between the two keywords and the name list, matching the
            // order used by the other DROP factories here.
            return new TSqlDropDatabase(drop, database, ifExists, databaseNames);
        }
        
        /// <summary>
        /// Builds DROP INDEX over a list of index targets of the kind IndexOnObject creates. A null
        /// list becomes Sequence&lt;SqlIndexOnObject,SqlComma&gt;.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropIndex DropIndex(SqlIfNotExists ifExists = null, Sequence<SqlIndexOnObject,SqlComma> indexNames = null, Comments comments = default(Comments))
        {
            return CreateDropIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(ifExists), indexNames == null ? Sequence<SqlIndexOnObject,SqlComma>.Empty : indexNames);
        }
        
        /// <summary>
        /// DropIndex Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropIndex CreateDropIndex(SqlKeyword drop, SqlKeyword index, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject,SqlComma> indexNames)
        {
            return new TSqlDropIndex(drop, index, ifExists, indexNames);
        }
        
        /// <summary>
        /// Builds only the leading part of a DROP PROCEDURE statement. The caller supplies the
        /// procedure-or-proc keyword node ready-made, and this method adds only the DROP keyword in
        /// front. The comments value therefore attaches to DROP alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropProcedureStart DropProcedureStart(TSqlProcedureOrProcKeyword procedureOrProc, Comments comments = default(Comments))
        {
            return CreateDropProcedureStart(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), procedureOrProc);
        }
        
        /// <summary>
        /// DropProcedureStart Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropProcedureStart CreateDropProcedureStart(SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc)
        {
            return new TSqlDropProcedureStart(drop, procedureOrProc);
        }
        
        /// <summary>
        /// Builds DROP ROUTE with a required route name and no if-exists option. ROUTE is taken
        /// from the Transact keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropRoute DropRoute(SqlName routeName, Comments comments = default(Comments))
        {
            return CreateDropRoute(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Route, comments), routeName);
        }
        
        /// <summary>
        /// DropRoute Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropRoute CreateDropRoute(SqlKeyword drop, TSqlKeyword route, SqlName routeName)
        {
            return new TSqlDropRoute(drop, route, routeName);
        }
        
        /// <summary>
        /// Builds DROP SYNONYM. The public signature lists synonymName first because it is required
        /// and has no default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropSynonym DropSynonym(SqlName synonymName, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            // ifExists is passed before synonymName here, reordering the public parameters into
            // the token order DROP SYNONYM, if-exists, name.
            return CreateDropSynonym(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments), Option.New(ifExists), synonymName);
        }
        
        /// <summary>
        /// DropSynonym Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropSynonym CreateDropSynonym(SqlKeyword drop, SqlKeyword synonym, Option<SqlIfNotExists> ifExists, SqlName synonymName)
        {
            return new TSqlDropSynonym(drop, synonym, ifExists, synonymName);
        }
        
        /// <summary>
        /// Builds DROP TRIGGER with the same shape as DropDatabase: two ANSI keywords, an optional
        /// if-exists part and a comma-separated name list that defaults to empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropTrigger DropTrigger(SqlIfNotExists ifExists = null, Sequence<SqlName,SqlComma> triggerNames = null, Comments comments = default(Comments))
        {
            return CreateDropTrigger(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments), Option.New(ifExists), triggerNames == null ? Sequence<SqlName,SqlComma>.Empty : triggerNames);
        }
        
        /// <summary>
        /// DropTrigger Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropTrigger CreateDropTrigger(SqlKeyword drop, SqlKeyword trigger, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> triggerNames)
        {
            return new TSqlDropTrigger(drop, trigger, ifExists, triggerNames);
        }
        
        /// <summary>
        /// Builds DROP TYPE. As in DropSynonym, the required typeName comes first in the signature
        /// but is moved after ifExists when the Create method is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropType DropType(SqlName typeName, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateDropType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), Option.New(ifExists), typeName);
        }
        
        /// <summary>
        /// DropType Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropType CreateDropType(SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifExists, SqlName typeName)
        {
            return new TSqlDropType(drop, type, ifExists, typeName);
        }
        
        /// <summary>
        /// Builds one index target: an index name, optionally followed by ON, an object name and a
        /// WITH index option. The three trailing parts are decided separately, so ON can be present
        /// without an object name and the object name without ON.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOnObject IndexOnObject(SqlName indexName, bool? on = null, SqlName objectName = null, TSqlWithIndexOption withIndexOption = null, Comments comments = default(Comments))
        {
            // The on flag has three states. True creates the ON keyword, false gives
            // Option<SqlKeyword>.Empty, and null falls back to the indexOnObjectOnDefaultValue
            // field. For example, IndexOnObject(name, objectName: obj) leaves on null, so whether
            // ON appears depends on that field, not on obj being given.
            return CreateIndexOnObject(indexName, (on == null ? indexOnObjectOnDefaultValue : ((bool)on)) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, Option.New(objectName), Option.New(withIndexOption));
        }
        
        /// <summary>
        /// IndexOnObject Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOnObject CreateIndexOnObject(SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName, Option<TSqlWithIndexOption> withIndexOption)
        {
            return new TSqlIndexOnObject(indexName, on, objectName, withIndexOption);
        }
        
        /// <summary>
        /// Pairs a keyword-equals expression with an optional WITH clause. It creates no tokens, so
        /// it has no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlContextSpecification ContextSpecification(TSqlKeywordEqualsExpr equalsExpr, TSqlContextSpecificationWithClause contextSpecificationWithClause = null)
        {
            return CreateContextSpecification(equalsExpr, Option.New(contextSpecificationWithClause));
        }
        
        /// <summary>
        /// ContextSpecification Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlContextSpecification CreateContextSpecification(TSqlKeywordEqualsExpr equalsExpr, Option<TSqlContextSpecificationWithClause> contextSpecificationWithClause)
        {
            return new TSqlContextSpecification(equalsExpr, contextSpecificationWithClause);
        }
        
        /// <summary>
        /// Builds WITH COOKIE INTO followed by the variable expression. WITH and INTO come from the
        /// ANSI set and COOKIE from the Transact set, and all three share the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCookieInto CookieInto(SqlExpr varbinaryVariable, Comments comments = default(Comments))
        {
            return CreateCookieInto(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Cookie, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments), varbinaryVariable);
        }
        
        /// <summary>
        /// CookieInto Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCookieInto CreateCookieInto(SqlKeyword with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable)
        {
            return new TSqlCookieInto(with, cookie, into, varbinaryVariable);
        }
        
        /// <summary>
        /// Builds an execute-as body led by the Aas keyword. The context is a Choice, so it holds
        /// either a context-specification node or a plain SqlExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteAsBody ExecuteAsBody(Choice<TSqlContextSpecification,SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default(Comments))
        {
            // A null executeOptions becomes Sequence<SqlExecuteBodyOption>.Empty. This sequence
            // type has no separator parameter, so options are stored without comma tokens between
            // them.
            return CreateExecuteAsBody(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), contextSpecification, executeOptions == null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }
        
        /// <summary>
        /// ExecuteAsBody Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteAsBody CreateExecuteAsBody(SqlKeyword aas, Choice<TSqlContextSpecification,SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new TSqlExecuteAsBody(aas, contextSpecification, executeOptions);
        }
        
        /// <summary>
        /// Builds a parenthesised argument list followed by AT and the server name. Both
        /// parenthesis tokens are always created, so a null argument list still gives a node
        /// holding Lpar, an empty sequence and Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteAtBody ExecuteAtBody(SqlName serverName, Sequence<TSqlExecuteArg> argument = null, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default(Comments))
        {
            // serverName is the first public parameter but becomes the fifth constructor argument,
            // after Lpar, the arguments, Rpar and AT.
            return CreateExecuteAtBody(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), argument == null ? Sequence<TSqlExecuteArg>.Empty : argument, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.At, comments), serverName, executeOptions == null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }
        
        /// <summary>
        /// ExecuteAtBody Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteAtBody CreateExecuteAtBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new TSqlExecuteAtBody(lpar, argument, rpar, at, serverName, executeOptions);
        }
        
        /// <summary>
        /// Builds an EXECUTE body. An optional return-status name and Assign operator come before
        /// the module name, followed by the parameters, an optional WITH clause and the options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteBody ExecuteBody(TSqlModuleName moduleName, SqlName returnStatusName = null, bool? assign = null, Sequence<TSqlExecuteArg> parameters = null, TSqlWithExecuteClause withClause = null, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default(Comments))
        {
            // The assign flag is checked on its own and never looks at returnStatusName. Null uses
            // executeBodyAssignDefaultValue, true creates the Assign operator, and false leaves
            // the option empty.
            return CreateExecuteBody(Option.New(returnStatusName), (assign == null ? executeBodyAssignDefaultValue : ((bool)assign)) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, moduleName, parameters == null ? Sequence<TSqlExecuteArg>.Empty : parameters, Option.New(withClause), executeOptions == null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }
        
        /// <summary>
        /// ExecuteBody Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteBody CreateExecuteBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            // moduleName is required in the public method but is the third constructor argument,
            // because the optional return-status name and Assign operator come before it.
            return new TSqlExecuteBody(returnStatusName, assign, moduleName, parameters, withClause, executeOptions);
        }
        
        /// <summary>
        /// Builds an EXECUTE body whose target is reached through OPENDATASOURCE. Unlike
        /// ExecuteBody, it has no WITH clause parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteOpenDataSourceBody ExecuteOpenDataSourceBody(SqlLiteralExpr providerName, SqlLiteralExpr initString, SqlName procedureName, SqlName returnStatusName = null, bool? assign = null, Sequence<TSqlExecuteArg> parameters = null, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default(Comments))
        {
            // Tracing providerName p, initString i and procedureName n gives the token run
            // OPENDATASOURCE, Lpar, p, Comma, i, Rpar, Dot, n, then the parameters and options.
            // With the optional status name and Assign in front, that is twelve constructor
            // arguments.
            return CreateExecuteOpenDataSourceBody(Option.New(returnStatusName), (assign == null ? executeOpenDataSourceBodyAssignDefaultValue : ((bool)assign)) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Opendatasource, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), providerName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), initString, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), procedureName, parameters == null ? Sequence<TSqlExecuteArg>.Empty : parameters, executeOptions == null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }
        
        /// <summary>
        /// ExecuteOpenDataSourceBody Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteOpenDataSourceBody CreateExecuteOpenDataSourceBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            // Every punctuator and the Dot operator reach the node as separate children, so each
            // can carry the comments value independently.
            return new TSqlExecuteOpenDataSourceBody(returnStatusName, assign, opendatasource, lpar, providerName, comma, initString, rpar, dot, procedureName, parameters, executeOptions);
        }
        
        /// <summary>
        /// Builds one argument of a procedure call: an optional name and Assign, the value, an
        /// optional output marker and an optional trailing Comma. Each optional token has its own
        /// flag with its own default field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteProcedureArg ExecuteProcedureArg(SqlExpr value, SqlName name = null, bool? assign = null, TSqlOutOrOutput output = null, bool? comma = null, Comments comments = default(Comments))
        {
            // The comma is stored on the argument itself, since the argument sequences used by
            // ExecuteAtBody, ExecuteBody and ExecuteOpenDataSourceBody have no separator type. For
            // example, ExecuteProcedureArg(v, comma: true) creates a Comma token, while assign
            // stays at executeProcedureArgAssignDefaultValue.
            return CreateExecuteProcedureArg(Option.New(name), (assign == null ? executeProcedureArgAssignDefaultValue : ((bool)assign)) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, value, Option.New(output), (comma == null ? executeProcedureArgCommaDefaultValue : ((bool)comma)) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
        }
        
        /// <summary>
        /// ExecuteProcedureArg Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteProcedureArg CreateExecuteProcedureArg(Option<SqlName> name, Option<SqlOperator> assign, SqlExpr value, Option<TSqlOutOrOutput> output, Option<SqlPunctuator> comma)
        {
            return new TSqlExecuteProcedureArg(name, assign, value, output, comma);
        }
        
        /// <summary>
        /// Builds a RECOMPILE option made of the Transact RECOMPILE keyword alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteRecompileOption ExecuteRecompileOption(Comments comments = default(Comments))
        {
            return CreateExecuteRecompileOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Recompile, comments));
        }
        
        /// <summary>
        /// ExecuteRecompileOption Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteRecompileOption CreateExecuteRecompileOption(TSqlKeyword recompile)
        {
            return new TSqlExecuteRecompileOption(recompile);
        }
        
        /// <summary>
        /// Builds RESULT SETS with an optional item list. RESULT and SETS are always created, while
        /// the lpar and rpar flags are each resolved on their own, falling back to separate default
        /// fields when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteResultSetOption ExecuteResultSetOption(bool? lpar = null, Sequence<TSqlResultSetsDefinitionItem,SqlComma> resultSetsItems = null, bool? rpar = null, Comments comments = default(Comments))
        {
            // Neither parenthesis check looks at the other or at resultSetsItems, so the output
            // depends only on the two flags and their defaults. A null item list becomes an empty
            // comma-separated sequence.
            return CreateExecuteResultSetOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Result, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sets, comments), (lpar == null ? executeResultSetOptionLparDefaultValue : ((bool)lpar)) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, resultSetsItems == null ? Sequence<TSqlResultSetsDefinitionItem,SqlComma>.Empty : resultSetsItems, (rpar == null ? executeResultSetOptionRparDefaultValue : ((bool)rpar)) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }
        
        /// <summary>
        /// ExecuteResultSetOption Tree Application Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteResultSetOption CreateExecuteResultSetOption(SqlKeyword result, SqlKeyword sets, Option<SqlPunctuator> lpar, Sequence<TSqlResultSetsDefinitionItem,SqlComma> resultSetsItems, Option<SqlPunctuator> rpar)
        {
            // The parts are passed straight through in token order: RESULT, SETS, optional Lpar,
            // items, optional Rpar.
            return new TSqlExecuteResultSetOption(result, sets, lpar, resultSetsItems, rpar);
        }
    }
}
