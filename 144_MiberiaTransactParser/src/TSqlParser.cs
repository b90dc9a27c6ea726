/*
 * Parses T-SQL by extending the ANSI SQL parser, adjusting its reserved-word tables and scanner
 * setup. The constructor adds LINENO to the statement start tokens, merges the T-SQL reserved
 * function names into the base sets, and then strips a fixed group of ANSI function names so those
 * words are handled like ordinary names. Parse and ParseDataType both drive the inherited grammar,
 * while the Create and ToAtom helpers build T-SQL syntax nodes from tokens. ToAtom turns an absent
 * optional token into a null atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Keyword = Miberia.Transact.Sql.Ast.Keyword;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser
		: Miberia.AnsiSql.Parser.SqlParser
	{

		/// <summary>
		/// Init-only, so it is fixed once the parser is built; CreateScanner reads it to decide
		/// whether to add the nested-comment-close flag.
		/// </summary>
		public bool DropNestedCommentCloses { get; init; }

		/// <summary>
		/// Token kinds, not text; the constructor also unions in TSqlReservedFunctionNames, so
		/// after construction it holds these kinds plus the T-SQL function tokens.
		/// </summary>
		protected HashSet<int> NamesValidation = new HashSet<int>
		{
			Tokens._OPTION,
			Tokens._SET,
			Tokens._GROUP,
			Tokens._HASH,
			Tokens._LOOP
		};

		/// <summary>
		/// Set of Functions available in a TSQL Language
		/// </summary>
		protected virtual HashSet<int> TSqlReservedFunctionNames { get; set; } =
		[
			Tokens._INSERT,
			Tokens._LEFT,
			Tokens._RIGHT,
			Tokens._TRUNCATE,
			Tokens._TRY_CONVERT,
			Tokens._UPDATE
		];

		/// <summary>
		/// Text twin of TSqlReservedFunctionNames: SetReservedFunctionNames merges each set into
		/// its matching base set, so an entry added to one should be added to the other.
		/// </summary>
		protected virtual HashSet<string> TSqlReservedFunctionNamesValues { get; set; } =
		[
			"INSERT",
			"LEFT",
			"RIGHT",
			"TRUNCATE",
			"TRY_CONVERT",
			"UPDATE"
		];

		/// <summary>
		/// The default HashSet comparer is used, so lookups in this and the following option-name
		/// sets are ordinal and case-sensitive.
		/// </summary>
		private HashSet<string> ListKeywordOnOff = new HashSet<string>
		{
			"ALLOW_SNAPSHOT_ISOLATION",
			"ANSI_NULLS",
			"ANSI_NULL_DEFAULT",
			"ANSI_PADDING",
			"ANSI_WARNINGS",
			"ARITHABORT",
			"AUTO_CLOSE",
			"AUTO_SHRINK",
			"AUTO_UPDATE_STATISTICS",
			"AUTO_UPDATE_STATISTICS_ASYNC",
			"CONCAT_NULL_YIELDS_NULL",
			"CURSOR_CLOSE_ON_COMMIT",
			"DATA_RETENTION",
			"DATE_CORRELATION_OPTIMIZATION",
			"DB_CHAINING",
			"HONOR_BROKER_PRIORITY",
			"MEMORY_OPTIMIZED_ELEVATE_TO_SNAPSHOT",
			"MIXED_PAGE_ALLOCATION",
			"NESTED_TRIGGERS",
			"NUMERIC_ROUNDABORT",
			"QUOTED_IDENTIFIER",
			"READ_COMMITTED_SNAPSHOT",
			"RECURSIVE_TRIGGERS",
			"TEMPORAL_HISTORY_RETENTION",
			"TORN_PAGE_DETECTION",
			"TRANSFORM_NOISE_WORDS",
			"TRUSTWORTHY"
		};

		private HashSet<string> ListKeywordOption = new HashSet<string>
		{
			"ONLINE",
			"OFFLINE",
			"EMERGENCY",
			"ENABLE_BROKER",
			"DISABLE_BROKER",
			"NEW_BROKER",
			"ERROR_BROKER_CONVERSATIONS",
			"READ_ONLY",
			"READ_WRITE"
		};

		private HashSet<string> ListKeywordQueryCapturePolicyOption = new HashSet<string>
		{
			"STALE_CAPTURE_POLICY_THRESHOLD",
			"EXECUTION_COUNT",
			"TOTAL_COMPILE_CPU_TIME_MS",
			"TOTAL_EXECUTION_CPU_TIME_MS"
		};

		private HashSet<string> QueryOptionKeywordNumber = new HashSet<string>
		{
			"DATA_FLUSH_INTERVAL_SECONDS",
			"MAX_STORAGE_SIZE_MB",
			"INTERVAL_LENGTH_MINUTES",
			"MAX_PLANS_PER_QUERY"
		};

		private HashSet<string> ListQueryStoreKeyword = new HashSet<string>
		{
			"OPERATION_MODE",
			"SIZE_BASED_CLEANUP_MODE",
			"QUERY_CAPTURE_MODE",
			"WAIT_STATS_CAPTURE_MODE"
		};

		private HashSet<string> ListRecoveryOption = new HashSet<string>
		{
			"RECOVERY",
			"PAGE_VERIFY"
		};

		private HashSet<string> ListSetOptionKeywordExpr = new HashSet<string>
		{
			"MAXDOP",
			"LEDGER_DIGEST_STORAGE_ENDPOINT",
			"PAUSED_RESUMABLE_INDEX_ABORT_DURATION_MINUTES"
		};

		private HashSet<string> ListAlterScopedSetValue = new HashSet<string>
		{
			"LEGACY_CARDINALITY_ESTIMATION",
			"PARAMETER_SNIFFING",
			"QUERY_OPTIMIZER_HOTFIXES",
			"IDENTITY_CACHE",
			"INTERLEAVED_EXECUTION_TVF",
			"BATCH_MODE_MEMORY_GRANT_FEEDBACK",
			"BATCH_MODE_ADAPTIVE_JOINS",
			"TSQL_SCALAR_UDF_INLINING",
			"ELEVATE_ONLINE",
			"ELEVATE_RESUMABLE",
			"OPTIMIZE_FOR_AD_HOC_WORKLOADS",
			"XTP_PROCEDURE_EXECUTION_STATISTICS",
			"XTP_QUERY_EXECUTION_STATISTICS",
			"ROW_MODE_MEMORY_GRANT_FEEDBACK",
			"MEMORY_GRANT_FEEDBACK_PERCENTILE_GRANT",
			"MEMORY_GRANT_FEEDBACK_PERSISTENCE",
			"BATCH_MODE_ON_ROWSTORE",
			"DEFERRED_COMPILATION_TV",
			"ACCELERATED_PLAN_FORCING",
			"LIGHTWEIGHT_QUERY_PROFILING",
			"VERBOSE_TRUNCATION_WARNINGS",
			"LAST_QUERY_PLAN_STATS",
			"ISOLATE_SECURITY_POLICY_CARDINALITY",
			"EXEC_QUERY_STATS_FOR_SCALAR_FUNCTIONS",
			"ASYNC_STATS_UPDATE_WAIT_AT_LOW_PRIORITY",
			"OPTIMIZED_PLAN_FORCING",
			"DOP_FEEDBACK",
			"CE_FEEDBACK",
			"PARAMETER_SENSITIVE_PLAN_OPTIMIZATION",
			"GLOBAL_TEMPORARY_TABLE_AUTO_DROP"
		};

		private int recursionDepth = 0;
		private int selectRecursionDepth = 0;
		private bool isProcedureReturn = false;
		private bool isSquaredAlias = false;


		#region Utilities
		/// <summary>
		/// Matches by text rather than token kind, ignoring case, so a token scanned as an
		/// identifier still matches when its text equals the keyword's text.
		/// </summary>
		protected static bool IsIdentWord(Token token, Keyword keyword)
		{
			return String.Equals(token.val, keyword.ToText(), StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		/// <summary>
		/// The base constructor runs first, so the base reserved-name sets exist before
		/// SetReservedFunctionNames changes them.
		/// </summary>
		public TSqlParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false) :
			base(parsingErrorCustomizer, TSqlEnumValuesUtils.Instance, isDynamicSqlContext)
		{
			SqlStartTokens.Add("LINENO");
			SetReservedFunctionNames();
		}


		private void SetReservedFunctionNames()
		{
			ReservedFunctionNames.UnionWith(TSqlReservedFunctionNames);
			ReservedFunctionNamesValues.UnionWith(TSqlReservedFunctionNamesValues);

			// Removal runs after the union, so a name present in both the T-SQL list and the
			// removal list would end up removed.
			RemoveValuesFromAnsiReservedFunctions();

			NamesValidation.UnionWith(TSqlReservedFunctionNames);
		}

		/// <summary>
		/// Each name leaves both the token-kind set and the text set, keeping the pair consistent;
		/// HashSet.Remove on an absent entry is a no-op.
		/// </summary>
		private void RemoveValuesFromAnsiReservedFunctions()
		{
			ReservedFunctionNames.Remove(Tokens._FIRST_VALUE);
			ReservedFunctionNamesValues.Remove("FIRST_VALUE");

			ReservedFunctionNames.Remove(Tokens._LAST_VALUE);
			ReservedFunctionNamesValues.Remove("LAST_VALUE");

			ReservedFunctionNames.Remove(Tokens._PERIOD);
			ReservedFunctionNamesValues.Remove("PERIOD");

			ReservedFunctionNames.Remove(Tokens._POSITION);
			ReservedFunctionNamesValues.Remove("POSITION");

			ReservedFunctionNames.Remove(Tokens._SYSTEM_TIME);
			ReservedFunctionNamesValues.Remove("SYSTEM_TIME");

			ReservedFunctionNames.Remove(Tokens._CUBE);
			ReservedFunctionNamesValues.Remove("CUBE");

			ReservedFunctionNames.Remove(Tokens._LAG);
			ReservedFunctionNamesValues.Remove("LAG");

			ReservedFunctionNames.Remove(Tokens._LEAD);
			ReservedFunctionNamesValues.Remove("LEAD");

			ReservedFunctionNames.Remove(Tokens._LOWER);
			ReservedFunctionNamesValues.Remove("LOWER");

			ReservedFunctionNames.Remove(Tokens._OCTET_LENGTH);
			ReservedFunctionNamesValues.Remove("OCTET_LENGTH");

			ReservedFunctionNames.Remove(Tokens._ROLLUP);
			ReservedFunctionNamesValues.Remove("ROLLUP");

			ReservedFunctionNames.Remove(Tokens._STDDEV_POP);
			ReservedFunctionNamesValues.Remove("STDDEV_POP");

			ReservedFunctionNames.Remove(Tokens._STDDEV_SAMP);
			ReservedFunctionNamesValues.Remove("STDDEV_SAMP");

			ReservedFunctionNames.Remove(Tokens._VAR_POP);
			ReservedFunctionNamesValues.Remove("VAR_POP");

			ReservedFunctionNames.Remove(Tokens._VAR_SAMP);
			ReservedFunctionNamesValues.Remove("VAR_SAMP");

			ReservedFunctionNames.Remove(Tokens._TRANSLATE);
			ReservedFunctionNamesValues.Remove("TRANSLATE");

			ReservedFunctionNames.Remove(Tokens._TRIM);
			ReservedFunctionNamesValues.Remove("TRIM");
		}

		/// <summary>
		/// Both the base check and a shape test must pass: the callee must be a name expression
		/// that is not a TSqlAtNameExpr, or an argument wrapping a name.
		/// </summary>
		protected override bool IsInvocableCallee(SqlExpr callee) =>
			base.IsInvocableCallee(callee)
			&& callee is (SqlExprName and not TSqlAtNameExpr) or SqlArgument { Expr: SqlExprName };

		/// <summary>
		/// Returns false if the query cannot be unwrapped, or if the inner select carries ORDER BY,
		/// FOR, or OPTION clauses. It also returns false when an outer ORDER BY sits on the
		/// parentheses while the select starts with TOP, since dropping the parentheses would
		/// change which rows TOP picks.
		/// </summary>
		protected virtual bool IsTransparentParenthesizedSelect(ISqlSetQuery query)
		{
			if (!TryGetParenthesizedSelect(query, out var select, out var parenthesizedOrderBy)
				|| select.SelectBody.SelectBodyClauses.Any(clause => clause is SqlOrderBy or TSqlForClause or TSqlOptionClause))
			{
				return false;
			}

			if (parenthesizedOrderBy is not null
				&& select.SelectBody.StartOptions.Any(option => option is TSqlTopClause))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Unwraps one level of parentheses and succeeds only when the inner query is a plain T-SQL
		/// select with no ORDER BY, offset, or fetch. Only the TSqlParenthesizedSelect form may
		/// carry an ORDER BY, which is returned through orderBy.
		/// </summary>
		protected static bool TryGetParenthesizedSelect(ISqlSetQuery query, out SqlSelect select, out SqlOrderBy orderBy)
		{
			ISqlQuery underlyingQuery = null;
			orderBy = null;

			if (query is TSqlParenthesizedSelect parenthesizedSelect)
			{
				if (!parenthesizedSelect.ResultOffset.HasValue
					&& !parenthesizedSelect.FetchFirstClause.HasValue)
				{
					underlyingQuery = parenthesizedSelect.SetQuery;

					orderBy = parenthesizedSelect.OrderBy.Value;
				}
			}
			else if (query is SqlNestedQuery nestedQuery
				&& !nestedQuery.OrderBy.HasValue
				&& !nestedQuery.ResultOffset.HasValue
				&& !nestedQuery.FetchFirstClause.HasValue)
			{
				underlyingQuery = nestedQuery.Select;
			}

			if (underlyingQuery is SqlSelect { SelectBody: TSqlSelectBody } innerSelect
				&& !innerSelect.OrderBy.HasValue
				&& !innerSelect.ResultOffset.HasValue
				&& !innerSelect.FetchFirstClause.HasValue)
			{
				select = innerSelect;
				return true;
			}

			// Both outputs are cleared on failure, discarding any ORDER BY captured above.
			select = null;
			orderBy = null;
			return false;
		}

		/// <summary>
		/// Any exception, including a failed cast when Statement does not return a Compound, is
		/// caught and turned into a null result.
		/// </summary>
		public override Compound Parse(in Fragment<Token> tokens, CancellationToken cancellationToken)
		{
			try
			{
				return (Compound)Statement(tokens);
			}
			catch (Exception)
			{
				return null;
			}

		}

		/// <summary>
		/// Wraps the whole string, from index 0 to its length, in a buffer; a null code throws
		/// before parsing starts.
		/// </summary>
		public SqlDataType ParseDataType(string code, CancellationToken cancellationToken = default) =>
			ParseDataType(new StringBuffer(code, 0, code.Length), cancellationToken);

		/// <summary>
		/// notIdents is checked first, so a kind listed there is never an identifier, even if
		/// idents or the base class would accept it.
		/// </summary>
		protected override bool IsIdent(Token token) =>
			!notIdents.Contains(token.kind)
			&& (idents.Contains(token.kind) || base.IsIdent(token));

		private SqlDataType ParseDataType(Buffer code, CancellationToken cancellationToken)
		{
			// Init resets the parser on the new buffer. All tokens are scanned up front through
			// CommentsFilter, so Type never sees comments and reads the fragment by reference.
			Init(null, code, cancellationToken);
			var tokens = CommentsFilter.ScanAll().ToFragment();
			return Type(ref tokens);
		}

		/// <summary>
		/// Returns a scanner with default flags, whereas CreateScanner always sets KeepComments.
		/// </summary>
		protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer) => new Scanner(buffer);

		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
		{
			var flags = Miberia.AnsiSql.Parser.Scanner.Flag.KeepComments;
			if (DropNestedCommentCloses)
			{
				flags |= Miberia.AnsiSql.Parser.Scanner.Flag.DropNestedCommentCloses;
			}
			return new Scanner(buffer) { Flags = flags };
		}

		/// <summary>
		/// True only for cast and function-call expressions; every other expression kind is
		/// rejected.
		/// </summary>
		protected virtual bool IsValidExprToContain(SqlExpr expr)
		{
			if (expr is SqlCast || expr is SqlFunctionExpr)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every dotted part must pass, so an empty list is accepted. A part passes if it is
		/// non-empty and either EolFinder.Search returns a negative index for it or it is a string
		/// constant or quoted multiline identifier. A bracketed identifier passes on its kind
		/// alone, even when empty.
		/// </summary>
		protected override bool AreValidNames(IList<Token> names)
		{
			// Here goes all dots for a given identifier
			return names.All(nameToken =>
				{
					var isIdent = !string.IsNullOrEmpty(nameToken.val)
						&& (SqlLanguageServices.Instance.EolFinder.Search(nameToken.val, out _) < 0
						|| (nameToken.kind == Miberia.AnsiSql.Parser.Tokens._STRINGCON || nameToken.kind == Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER));

					return isIdent || nameToken.kind == Tokens._BRACKETEDIDENT;
				});
		}

		/// <summary>
		/// A statement without a trailing semicolon gets a null semicolon atom through ToAtom.
		/// </summary>
		private TSqlStat CreateLanguageStatement(ISqlStatement query, Token semicolon) =>
			new TSqlStat(query, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));

		/// <summary>
		/// Keeps the token text as scanned, such as "setuser", while kind fixes the keyword
		/// identity.
		/// </summary>
		protected TSqlKeyword ToAtom(Token alias, Keyword kind) =>
			alias == null ? null : new TSqlKeyword(alias.val, kind, ref CreateAtomMetadata(alias));

		/// <summary>
		/// WITH and NORESET are optional, so a null token for either becomes a null atom.
		/// </summary>
		protected virtual TSqlSetUserStatement CreateSetUserStatement(Token tk, SqlExpr username, Token with, Token noreset) =>
			new TSqlSetUserStatement(ToAtom(tk, Keyword.Setuser), username, ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(noreset, Keyword.Noreset));

		/// <summary>
		/// Pairs each select-list expression with the commas between them, then wraps the start
		/// options and clauses into sequences.
		/// </summary>
		protected override SqlSelectBody CreateSelectBody(
			IList<ISqlSelectBodyStartOption> selectBodyStart,
			IList<SqlExpr> expr0,
			IList<Token> commas0,
			IList<SqlSelectBodyClause> selectBodyClauses) =>
			new TSqlSelectBody(
				selectBodyStart.ToSeq(),
				this.ToCommaSeq(expr0, commas0),
				selectBodyClauses.ToSeq());

		/// <summary>
		/// Only ORDER and BY pass through ToAtom; the offset and fetch clauses are stored as given.
		/// </summary>
		protected TSqlOrderBy CreateOrderBy(Token tko, Token tkb, IList<SqlOrderByValue> expr, IList<Token> commas,
			SqlResultOffsetClause rs, SqlFetchFirstClause ft) =>
			new TSqlOrderBy(ToAtom(tko, Miberia.AnsiSql.AST.Keyword.Order), ToAtom(tkb, Miberia.AnsiSql.AST.Keyword.By), ToCommaSeq(expr, commas), rs, ft);

		/// <summary>
		/// Unlike ToAtom, this reads alias.val directly, so the FOR token must not be null.
		/// </summary>
		protected TSqlForClause CreateForClause(Token alias, TSqlForArguments args) => new TSqlForClause(
				new TSqlForClauseKeyword(alias.val, Keyword.For, ref CreateAtomMetadata(alias)),
				args);
	}
}
