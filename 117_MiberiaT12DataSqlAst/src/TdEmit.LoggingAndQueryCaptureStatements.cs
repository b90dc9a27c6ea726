/*
 * Builds syntax-tree nodes for logging and query-capture statements (BEGIN/END LOGGING,
 * BEGIN/END/REPLACE/SHOW/FLUSH QUERY LOGGING, BEGIN/END QUERY CAPTURE) and for the clauses inside
 * them. Each public builder creates the keyword tokens the statement spells out, passing the same
 * comments value to every token. It wraps optional child nodes with Option.New, replaces a null
 * list with an empty Sequence, and then calls an internal Create method that only invokes the node
 * constructor. ANSI keywords come from SqlEmit.Instance and the TdKeyword tokens come from
 * Instance. Clause builders such as ByUsers, ForConstraint or QueryCaptureWith return nodes that
 * callers pass into the statement builders, so clauses are built before the statement that holds
 * them. Apart from the two emitter instances, the only state read is the six default-value fields
 * consulted by BeginLogging and EndLogging.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast {
	public partial class TdEmit : Emit {
		/// <summary>
		/// Builds the WITH clause taken by BeginQueryLogging and ReplaceQueryLogging. A null
		/// options argument becomes Sequence.Empty, so the node always holds a sequence, and a null
		/// argument cannot be told apart from an empty list afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBegingQueryLoggingWithOptions BegingQueryLoggingWithOptions(Zenletia.Common.AST.Sequence<TdBeginQueryLoggingOption, SqlComma> options = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateBegingQueryLoggingWithOptions(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
				options is null ? Zenletia.Common.AST.Sequence<TdBeginQueryLoggingOption, SqlComma>.Empty : options);
		}
		
		/// <summary>
		/// Unlike the public builder, this does not replace a null options argument with
		/// Sequence.Empty; whatever it is given goes straight to the constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdBegingQueryLoggingWithOptions CreateBegingQueryLoggingWithOptions (SqlKeyword with, Zenletia.Common.AST.Sequence<TdBeginQueryLoggingOption, SqlComma> options) 
		{
			return new TdBegingQueryLoggingWithOptions(with, options);
		}
		/// <summary>
		/// Each bool? switch decides whether its keyword is emitted: a supplied value wins, and
		/// null falls back to the matching beginLogging…DefaultValue field. For example, denials:
		/// true with with and text left null always yields DENIALS, while WITH and TEXT appear only
		/// if beginLoggingWithDefaultValue and beginLoggingTextDefaultValue are true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBeginLogging BeginLogging(TdOperations operations, bool? denials = null, bool? with = null, bool? text = null, TdLoggingFrecuency loggingFrecuency = null, TdForConstraint forConstraint = null, TdByUsers byUsers = null, TdOnLogAccessObjects objectsLogAccess = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			// A switch that resolves to false stores the typed Option.Empty rather than a keyword,
			// so the node keeps one slot per optional keyword whether or not the keyword is
			// present.
			return CreateBeginLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				(denials.HasValue ? denials.Value : beginLoggingDenialsDefaultValue) ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Denials, comments) : Zenletia.Common.AST.Option<TdKeyword>.Empty,
				(with.HasValue ? with.Value : beginLoggingWithDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
				(text.HasValue ? text.Value : beginLoggingTextDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Text, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				Zenletia.Common.AST.Option.New(loggingFrecuency),
				Zenletia.Common.AST.Option.New(forConstraint),
				operations,
				Zenletia.Common.AST.Option.New(byUsers),
				Zenletia.Common.AST.Option.New(objectsLogAccess));
		}
		
		/// <summary>
		/// The parameter order fixes the child order of TdBeginLogging: the keywords up to ON, then
		/// loggingFrecuency, forConstraint, operations, byUsers and objectsLogAccess.
		/// CreateEndLogging places operations directly after ON instead, so the two argument lists
		/// cannot be copied between the methods unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdBeginLogging CreateBeginLogging (SqlKeyword begin, TdKeyword logging, Zenletia.Common.AST.Option<TdKeyword> denials, Zenletia.Common.AST.Option<SqlKeyword> with, Zenletia.Common.AST.Option<SqlKeyword> text, SqlKeyword on, Zenletia.Common.AST.Option<TdLoggingFrecuency> loggingFrecuency, Zenletia.Common.AST.Option<TdForConstraint> forConstraint, TdOperations operations, Zenletia.Common.AST.Option<TdByUsers> byUsers, Zenletia.Common.AST.Option<TdOnLogAccessObjects> objectsLogAccess) 
		{
			return new TdBeginLogging(begin, logging, denials, with, text, on, loggingFrecuency, forConstraint, operations, byUsers, objectsLogAccess);
		}
		/// <summary>
		/// asWorkload is the only required clause; the FOR, WITH and INTO clauses may be omitted
		/// and are wrapped with Option.New before construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBeginQueryCapture BeginQueryCapture(TdQueryCaptureAsWorkload asWorkload, TdQueryCaptureForIndezalnoTiais forIndezalnoTiais = null, TdQueryCaptureWith with = null, TdQueryCaptureInto into = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			// asWorkload is passed last although it is the first parameter, because
			// CreateBeginQueryCapture takes the workload clause after the three optional ones.
			return CreateBeginQueryCapture(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Capture, comments),
				Zenletia.Common.AST.Option.New(forIndezalnoTiais),
				Zenletia.Common.AST.Option.New(@with),
				Zenletia.Common.AST.Option.New(into),
				asWorkload);
		}
		
		/// <summary>
		/// Expects the optional clauses already wrapped in Option; it performs no null replacement
		/// of its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdBeginQueryCapture CreateBeginQueryCapture (SqlKeyword begin, SqlKeyword query, TdKeyword capture, Zenletia.Common.AST.Option<TdQueryCaptureForIndezalnoTiais> forIndezalnoTiais, Zenletia.Common.AST.Option<TdQueryCaptureWith> with, Zenletia.Common.AST.Option<TdQueryCaptureInto> into, TdQueryCaptureAsWorkload asWorkload) 
		{
			return new TdBeginQueryCapture(begin, query, capture, forIndezalnoTiais, with, into, asWorkload);
		}
		/// <summary>
		/// The ON target is required and is stored last in the node, after the optional WITH
		/// options, MODE and LIMIT clauses. ReplaceQueryLogging builds the same shape with
		/// Keyword.REPLACE in place of BEGIN.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBeginQueryLogging BeginQueryLogging(TdQueryLoggingOn on, TdBegingQueryLoggingWithOptions withOptions = null, TdQueryLoggingMode mode = null, TdQueryLoggingLimit limit = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateBeginQueryLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				Zenletia.Common.AST.Option.New(withOptions),
				Zenletia.Common.AST.Option.New(mode),
				Zenletia.Common.AST.Option.New(limit),
				on);
		}
		
		/// <summary>
		/// Shares its parameter layout with CreateReplaceQueryLogging, except for the first
		/// keyword. A change to the clause order here has to be matched there to keep the two node
		/// shapes aligned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdBeginQueryLogging CreateBeginQueryLogging (SqlKeyword begin, SqlKeyword query, TdKeyword logging, Zenletia.Common.AST.Option<TdBegingQueryLoggingWithOptions> withOptions, Zenletia.Common.AST.Option<TdQueryLoggingMode> mode, Zenletia.Common.AST.Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on) 
		{
			return new TdBeginQueryLogging(begin, query, logging, withOptions, mode, limit, on);
		}
		/// <summary>
		/// Builds BY followed by a comma-separated name list. A null list becomes an empty
		/// Sequence, so a BY clause with zero names can be built. The result feeds the byUsers
		/// parameter of BeginLogging and EndLogging.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdByUsers ByUsers(Zenletia.Common.AST.Sequence<SqlName, SqlComma> userNames = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateByUsers(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
				userNames is null ? Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Empty : userNames);
		}
		
		/// <summary>
		/// Passes the list through unchanged; the null-to-empty rule lives only in ByUsers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdByUsers CreateByUsers (SqlKeyword by, Zenletia.Common.AST.Sequence<SqlName, SqlComma> userNames) 
		{
			return new TdByUsers(by, userNames);
		}
		/// <summary>
		/// Mirrors BeginLogging but has no loggingFrecuency clause. It reads its own
		/// endLogging…DefaultValue fields, so changing the begin defaults does not alter END
		/// LOGGING output. For example, denials: null here depends on endLoggingDenialsDefaultValue
		/// alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdEndLogging EndLogging(TdOperations operations, bool? denials = null, bool? with = null, bool? text = null, TdForConstraint forConstraint = null, TdByUsers byUsers = null, TdOnLogAccessObjects objectsLogAccess = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			// Keyword.End_ supplies the END token. operations follows ON directly here, ahead of
			// the optional forConstraint, byUsers and objectsLogAccess clauses.
			return CreateEndLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				(denials.HasValue ? denials.Value : endLoggingDenialsDefaultValue) ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Denials, comments) : Zenletia.Common.AST.Option<TdKeyword>.Empty,
				(with.HasValue ? with.Value : endLoggingWithDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
				(text.HasValue ? text.Value : endLoggingTextDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Text, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				operations,
				Zenletia.Common.AST.Option.New(forConstraint),
				Zenletia.Common.AST.Option.New(byUsers),
				Zenletia.Common.AST.Option.New(objectsLogAccess));
		}
		
		/// <summary>
		/// The argument order must match the TdEndLogging constructor, where operations sits before
		/// the optional clauses, unlike in TdBeginLogging.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdEndLogging CreateEndLogging (SqlKeyword end_, TdKeyword logging, Zenletia.Common.AST.Option<TdKeyword> denials, Zenletia.Common.AST.Option<SqlKeyword> with, Zenletia.Common.AST.Option<SqlKeyword> text, SqlKeyword on, TdOperations operations, Zenletia.Common.AST.Option<TdForConstraint> forConstraint, Zenletia.Common.AST.Option<TdByUsers> byUsers, Zenletia.Common.AST.Option<TdOnLogAccessObjects> objectsLogAccess) 
		{
			return new TdEndLogging(end_, logging, denials, with, text, on, operations, forConstraint, byUsers, objectsLogAccess);
		}
		/// <summary>
		/// Takes no clauses and only emits the three keywords END, QUERY and the capture keyword,
		/// all carrying the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdEndQueryCapture EndQueryCapture(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateEndQueryCapture(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Capture, comments));
		}
		
		[ExcludeFromCodeCoverage]
		internal TdEndQueryCapture CreateEndQueryCapture (SqlKeyword end_, SqlKeyword query, TdKeyword capture) 
		{
			return new TdEndQueryCapture(end_, query, capture);
		}
		/// <summary>
		/// Builds END QUERY LOGGING plus the required ON target. Unlike BeginQueryLogging, it
		/// accepts no WITH, MODE or LIMIT clauses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdEndQueryLogging EndQueryLogging(TdQueryLoggingOn on, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateEndQueryLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				on);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdEndQueryLogging CreateEndQueryLogging (SqlKeyword end_, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on) 
		{
			return new TdEndQueryLogging(end_, query, logging, on);
		}
		/// <summary>
		/// WITH is always emitted here rather than being optional, and flushOptions is required.
		/// Every node built this way therefore holds FLUSH QUERY LOGGING WITH followed by the
		/// flush-options node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdFlushQueryLogging FlushQueryLogging(TdFlushOptionsKeyword flushOptions, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateFlushQueryLogging(
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Flush, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
				flushOptions);
		}
		
		/// <summary>
		/// The flush and logging tokens are TdKeyword and the query and with tokens are SqlKeyword,
		/// matching which emitter created each one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdFlushQueryLogging CreateFlushQueryLogging (TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword with, TdFlushOptionsKeyword flushOptions) 
		{
			return new TdFlushQueryLogging(flush, query, logging, with, flushOptions);
		}
		/// <summary>
		/// Builds FOR CONSTRAINT followed by a required name. BeginLogging and EndLogging accept
		/// the result through their forConstraint parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdForConstraint ForConstraint(SqlName name, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateForConstraint(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments),
				name);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdForConstraint CreateForConstraint (SqlKeyword for_, SqlKeyword constraint, SqlName name) 
		{
			return new TdForConstraint(for_, constraint, name);
		}
		/// <summary>
		/// Builds ON followed by a comma-separated list of TdLogAccessObject nodes, with null
		/// replaced by an empty Sequence. The result is the objectsLogAccess clause of BeginLogging
		/// and EndLogging, which is separate from the ON keyword those statements emit themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOnLogAccessObjects OnLogAccessObjects(Zenletia.Common.AST.Sequence<TdLogAccessObject, SqlComma> logAccessObject = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateOnLogAccessObjects(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				logAccessObject is null ? Zenletia.Common.AST.Sequence<TdLogAccessObject, SqlComma>.Empty : logAccessObject);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdOnLogAccessObjects CreateOnLogAccessObjects (SqlKeyword on_, Zenletia.Common.AST.Sequence<TdLogAccessObject, SqlComma> logAccessObject) 
		{
			return new TdOnLogAccessObjects(on_, logAccessObject);
		}
		/// <summary>
		/// Keyword.Aas supplies the first token, followed by the workload keyword and the required
		/// name. This clause is the mandatory last child of BeginQueryCapture.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryCaptureAsWorkload QueryCaptureAsWorkload(SqlName name, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryCaptureAsWorkload(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Workload, comments),
				name);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryCaptureAsWorkload CreateQueryCaptureAsWorkload (SqlKeyword as_, TdKeyword workload, SqlName name) 
		{
			return new TdQueryCaptureAsWorkload(as_, workload, name);
		}
		/// <summary>
		/// Takes no child nodes and always yields FOR plus the Index_Analysis keyword. The only
		/// choice a caller has is whether to pass the clause to BeginQueryCapture at all.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryCaptureForIndezalnoTiais QueryCaptureForIndezalnoTiais(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryCaptureForIndezalnoTiais(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Index_Analysis, comments));
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryCaptureForIndezalnoTiais CreateQueryCaptureForIndezalnoTiais (SqlKeyword for_, TdKeyword index_Analysis) 
		{
			return new TdQueryCaptureForIndezalnoTiais(for_, index_Analysis);
		}
		/// <summary>
		/// Builds INTO followed by the required qcdName; BeginQueryCapture accepts it as its
		/// optional into clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryCaptureInto QueryCaptureInto(SqlName qcdName, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryCaptureInto(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments),
				qcdName);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryCaptureInto CreateQueryCaptureInto (SqlKeyword into_, SqlName qcdName) 
		{
			return new TdQueryCaptureInto(into_, qcdName);
		}
		/// <summary>
		/// Applies the same null-to-empty rule as the other list clauses, so WITH can carry zero
		/// options; BeginQueryCapture accepts the result as its optional with clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryCaptureWith QueryCaptureWith(Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryCaptureWith(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
				options is null ? Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma>.Empty : options);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryCaptureWith CreateQueryCaptureWith (SqlKeyword with, Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options) 
		{
			return new TdQueryCaptureWith(with, options);
		}
		/// <summary>
		/// condition1 is required and condition2 is optional, so the node holds one or two
		/// conditions after LIMIT. This signature has no way to supply a third.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingLimit QueryLoggingLimit(TdQueryLoggingLimitCondition condition1, TdQueryLoggingLimitCondition condition2 = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingLimit(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments),
				condition1,
				Zenletia.Common.AST.Option.New(condition2));
		}
		
		/// <summary>
		/// condition2 arrives already wrapped in Option, while condition1 is stored as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingLimit CreateQueryLoggingLimit (SqlKeyword limit, TdQueryLoggingLimitCondition condition1, Zenletia.Common.AST.Option<TdQueryLoggingLimitCondition> condition2) 
		{
			return new TdQueryLoggingLimit(limit, condition1, condition2);
		}
		/// <summary>
		/// Builds the MODE keyword followed by the caller's assign-number node. No check is made on
		/// the value, which is whatever TdAssignNumber holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingMode QueryLoggingMode(TdAssignNumber assignNumber, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingMode(
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Mode, comments),
				assignNumber);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingMode CreateQueryLoggingMode (TdKeyword mode, TdAssignNumber assignNumber) 
		{
			return new TdQueryLoggingMode(mode, assignNumber);
		}
		/// <summary>
		/// allOrUserName is a Choice between a keyword and a name, so either branch is stored as
		/// given after ON. The account clause is optional and wrapped with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingOnAllUser QueryLoggingOnAllUser(Zenletia.Common.AST.Choice<SqlKeyword, SqlName> allOrUserName, TdQueryLoggingOnAllUserAccount account = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingOnAllUser(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				allOrUserName,
				Zenletia.Common.AST.Option.New(account));
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingOnAllUser CreateQueryLoggingOnAllUser (SqlKeyword on, Zenletia.Common.AST.Choice<SqlKeyword, SqlName> allOrUserName, Zenletia.Common.AST.Option<TdQueryLoggingOnAllUserAccount> account) 
		{
			return new TdQueryLoggingOnAllUser(on, allOrUserName, account);
		}
		/// <summary>
		/// Builds the account keyword, an Equal operator and the value. The value is a Choice
		/// between an expression sequence and a single literal expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingOnAllUserAccount QueryLoggingOnAllUserAccount(Zenletia.Common.AST.Choice<TdExpressionSequence, SqlLiteralExpr> userAccounts, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingOnAllUserAccount(
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Account, comments),
				SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
				userAccounts);
		}
		
		/// <summary>
		/// The Equal operator is stored in the parameter named assign, so the node treats the = as
		/// an assignment between the keyword and the value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingOnAllUserAccount CreateQueryLoggingOnAllUserAccount (TdKeyword account, SqlOperator assign, Zenletia.Common.AST.Choice<TdExpressionSequence, SqlLiteralExpr> userAccounts) 
		{
			return new TdQueryLoggingOnAllUserAccount(account, assign, userAccounts);
		}
		/// <summary>
		/// Builds ON, the ApplName keyword, an Equal operator and the application names, using the
		/// same Choice of expression sequence or literal as the account clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingOnApplName QueryLoggingOnApplName(Zenletia.Common.AST.Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingOnApplName(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.ApplName, comments),
				SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
				applicationNames);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingOnApplName CreateQueryLoggingOnApplName (SqlKeyword on, TdKeyword applName, SqlOperator assign, Zenletia.Common.AST.Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames) 
		{
			return new TdQueryLoggingOnApplName(on, applName, assign, applicationNames);
		}
		/// <summary>
		/// Builds ON followed by a comma-separated name list; a null list becomes an empty
		/// Sequence, leaving ON with nothing after it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryLoggingOnUserOrDatabase QueryLoggingOnUserOrDatabase(Zenletia.Common.AST.Sequence<SqlName, SqlComma> userOrDabataseNames = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateQueryLoggingOnUserOrDatabase(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				userOrDabataseNames is null ? Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Empty : userOrDabataseNames);
		}
		
		[ExcludeFromCodeCoverage]
		internal TdQueryLoggingOnUserOrDatabase CreateQueryLoggingOnUserOrDatabase (SqlKeyword on, Zenletia.Common.AST.Sequence<SqlName, SqlComma> userOrDabataseNames) 
		{
			return new TdQueryLoggingOnUserOrDatabase(on, userOrDabataseNames);
		}
		/// <summary>
		/// Identical in shape to BeginQueryLogging; only the first keyword differs
		/// (Keyword.REPLACE). The WITH clause is the same TdBegingQueryLoggingWithOptions type that
		/// BeginQueryLogging uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdReplaceQueryLogging ReplaceQueryLogging(TdQueryLoggingOn on, TdBegingQueryLoggingWithOptions withOptions = null, TdQueryLoggingMode mode = null, TdQueryLoggingLimit limit = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateReplaceQueryLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				Zenletia.Common.AST.Option.New(withOptions),
				Zenletia.Common.AST.Option.New(mode),
				Zenletia.Common.AST.Option.New(limit),
				on);
		}
		
		/// <summary>
		/// The first parameter, rEPLACE, carries the Keyword.REPLACE token; every other argument
		/// matches CreateBeginQueryLogging position for position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdReplaceQueryLogging CreateReplaceQueryLogging (SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, Zenletia.Common.AST.Option<TdBegingQueryLoggingWithOptions> withOptions, Zenletia.Common.AST.Option<TdQueryLoggingMode> mode, Zenletia.Common.AST.Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on) 
		{
			return new TdReplaceQueryLogging(rEPLACE, query, logging, withOptions, mode, limit, on);
		}
		/// <summary>
		/// Builds SHOW QUERY LOGGING plus the required ON target; like EndQueryLogging, it takes no
		/// optional clauses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdShowQueryLogging ShowQueryLogging(TdQueryLoggingOn on, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) 
		{
			return CreateShowQueryLogging(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Logging, comments),
				on);
		}
		
		/// <summary>
		/// Passes the four children to the TdShowQueryLogging constructor in the order they appear
		/// in the statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdShowQueryLogging CreateShowQueryLogging (SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on) 
		{
			return new TdShowQueryLogging(show, query, logging, on);
		}
	}
}
