using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Factory to construct structural instances of DB2 SQL AST nodes.
	/// </summary>
	public partial class Db2Emit : Emit
	{
		/// <summary>
		/// Each public factory builds its keyword tokens itself and hands them to the internal
		/// Create method. Keywords from the ANSI vocabulary come from SqlEmit.Instance, and
		/// vendor-only ones come from this class's Instance. The same comments value is passed to
		/// every token in the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentFederatedAsynchrony CurrentFederatedAsynchrony(Comments comments = default(Comments)) {
			// The argument order must match the Create parameters: CURRENT, then FEDERATED, then
			// ASYNCHRONY. Swapping two arguments of the same keyword type would still compile but
			// would produce the words out of order.
			return CreateCurrentFederatedAsynchrony(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.FEDERATED, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ASYNCHRONY, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentFederatedAsynchrony"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentFederatedAsynchrony CreateCurrentFederatedAsynchrony(
			SqlKeyword current,
			Db2Keyword fEDERATED,
			Db2Keyword aSYNCHRONY
		) {
			return new Db2CurrentFederatedAsynchrony(
				current,
				fEDERATED,
				aSYNCHRONY
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentImplicitXmlparseOption CurrentImplicitXmlparseOption(Comments comments = default(Comments)) {
			return CreateCurrentImplicitXmlparseOption(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.IMPLICIT, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.XMLPARSE, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentImplicitXmlparseOption"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentImplicitXmlparseOption CreateCurrentImplicitXmlparseOption(
			SqlKeyword current,
			Db2Keyword iMPLICIT,
			Db2Keyword xMLPARSE,
			SqlKeyword option_
		) {
			return new Db2CurrentImplicitXmlparseOption(
				current,
				iMPLICIT,
				xMLPARSE,
				option_
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentIsolation CurrentIsolation(Comments comments = default(Comments)) {
			return CreateCurrentIsolation(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Isolation, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentIsolation"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentIsolation CreateCurrentIsolation(
			SqlKeyword current,
			SqlKeyword isolation
		) {
			return new Db2CurrentIsolation(
				current,
				isolation
			);
		}
		/// <summary>
		/// The caller supplies the trailing LC keyword. The comments value is attached only to
		/// CURRENT and LOCALE, which this method creates itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentLocaleLcKeyword CurrentLocaleLcKeyword(Db2LcKeyword lcKeyword, Comments comments = default(Comments)) {
			return CreateCurrentLocaleLcKeyword(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCALE, comments),
				lcKeyword
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentLocaleLcKeyword"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentLocaleLcKeyword CreateCurrentLocaleLcKeyword(
			SqlKeyword current,
			Db2Keyword lOCALE,
			Db2LcKeyword lcKeyword
		) {
			return new Db2CurrentLocaleLcKeyword(
				current,
				lOCALE,
				lcKeyword
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentLockTimeout CurrentLockTimeout(Comments comments = default(Comments)) {
			return CreateCurrentLockTimeout(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCK, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TIMEOUT, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentLockTimeout"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentLockTimeout CreateCurrentLockTimeout(
			SqlKeyword current,
			Db2Keyword lOCK,
			Db2Keyword tIMEOUT
		) {
			return new Db2CurrentLockTimeout(
				current,
				lOCK,
				tIMEOUT
			);
		}
		/// <summary>
		/// This builds a six-word register name. TABLE and FOR come from the ANSI keyword set,
		/// while MAINTAINED, TYPES and OPTIMIZATION come from the vendor set. The order of the
		/// arguments fixes the order of the words.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentMaintainedTable CurrentMaintainedTable(Comments comments = default(Comments)) {
			return CreateCurrentMaintainedTable(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MAINTAINED, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TYPES, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIMIZATION, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentMaintainedTable"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentMaintainedTable CreateCurrentMaintainedTable(
			SqlKeyword current,
			Db2Keyword mAINTAINED,
			SqlKeyword table,
			Db2Keyword tYPES,
			SqlKeyword @for,
			Db2Keyword oPTIMIZATION
		) {
			// Parameters of the two keyword types are interleaved in this constructor call.
			// Reordering them breaks the build only where the types differ, so reordering two
			// keywords of the same type would go unnoticed.
			return new Db2CurrentMaintainedTable(
				current,
				mAINTAINED,
				table,
				tYPES,
				@for,
				oPTIMIZATION
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentMdcRolloutMode CurrentMdcRolloutMode(Comments comments = default(Comments)) {
			return CreateCurrentMdcRolloutMode(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MDC, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ROLLOUT, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MODE, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentMdcRolloutMode"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentMdcRolloutMode CreateCurrentMdcRolloutMode(
			SqlKeyword current,
			Db2Keyword mDC,
			Db2Keyword rOLLOUT,
			Db2Keyword mODE
		) {
			return new Db2CurrentMdcRolloutMode(
				current,
				mDC,
				rOLLOUT,
				mODE
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentOptimizationProfile CurrentOptimizationProfile(Comments comments = default(Comments)) {
			return CreateCurrentOptimizationProfile(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIMIZATION, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentOptimizationProfile"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentOptimizationProfile CreateCurrentOptimizationProfile(
			SqlKeyword current,
			Db2Keyword oPTIMIZATION,
			SqlKeyword profile
		) {
			return new Db2CurrentOptimizationProfile(
				current,
				oPTIMIZATION,
				profile
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentPackagePath CurrentPackagePath(Comments comments = default(Comments)) {
			return CreateCurrentPackagePath(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PACKAGE, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentPackagePath"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentPackagePath CreateCurrentPackagePath(
			SqlKeyword current,
			Db2Keyword pACKAGE,
			SqlKeyword path
		) {
			return new Db2CurrentPackagePath(
				current,
				pACKAGE,
				path
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentPath CurrentPath(Comments comments = default(Comments)) {
			return CreateCurrentPath(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentPath"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentPath CreateCurrentPath(
			SqlKeyword current,
			SqlKeyword path
		) {
			return new Db2CurrentPath(
				current,
				path
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentQueryOptimization CurrentQueryOptimization(Comments comments = default(Comments)) {
			return CreateCurrentQueryOptimization(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIMIZATION, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentQueryOptimization"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentQueryOptimization CreateCurrentQueryOptimization(
			SqlKeyword current,
			SqlKeyword query,
			Db2Keyword oPTIMIZATION
		) {
			return new Db2CurrentQueryOptimization(
				current,
				query,
				oPTIMIZATION
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentRefreshAge CurrentRefreshAge(Comments comments = default(Comments)) {
			return CreateCurrentRefreshAge(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.AGE, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentRefreshAge"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentRefreshAge CreateCurrentRefreshAge(
			SqlKeyword current,
			SqlKeyword refresh,
			Db2Keyword aGE
		) {
			return new Db2CurrentRefreshAge(
				current,
				refresh,
				aGE
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentSqlCcflags CurrentSqlCcflags(Comments comments = default(Comments)) {
			return CreateCurrentSqlCcflags(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SQL_CCFLAGS, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentSqlCcflags"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentSqlCcflags CreateCurrentSqlCcflags(
			SqlKeyword current,
			Db2Keyword sQL_CCFLAGS
		) {
			return new Db2CurrentSqlCcflags(
				current,
				sQL_CCFLAGS
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentTemporalBusinessTime CurrentTemporalBusinessTime(Comments comments = default(Comments)) {
			return CreateCurrentTemporalBusinessTime(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TEMPORAL, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.BUSINESS_TIME, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentTemporalBusinessTime"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentTemporalBusinessTime CreateCurrentTemporalBusinessTime(
			SqlKeyword current,
			Db2Keyword tEMPORAL,
			Db2Keyword bUSINESS_TIME
		) {
			return new Db2CurrentTemporalBusinessTime(
				current,
				tEMPORAL,
				bUSINESS_TIME
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentTemporalSystemTime CurrentTemporalSystemTime(Comments comments = default(Comments)) {
			// Here SYSTEM_TIME is taken from the ANSI keyword set, whereas BUSINESS_TIME in the
			// sibling method comes from the vendor set.
			return CreateCurrentTemporalSystemTime(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TEMPORAL, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SystemTime, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentTemporalSystemTime"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentTemporalSystemTime CreateCurrentTemporalSystemTime(
			SqlKeyword current,
			Db2Keyword tEMPORAL,
			SqlKeyword systemTime
		) {
			return new Db2CurrentTemporalSystemTime(
				current,
				tEMPORAL,
				systemTime
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2CurrentTimezone CurrentTimezone(Comments comments = default(Comments)) {
			return CreateCurrentTimezone(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TIMEZONE, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentTimezone"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentTimezone CreateCurrentTimezone(
			SqlKeyword current,
			Db2Keyword tIMEZONE
		) {
			return new Db2CurrentTimezone(
				current,
				tIMEZONE
			);
		}
		/// <summary>
		/// The register here is a single underscored vendor keyword, CURRENT_SERVER, not CURRENT
		/// followed by a second word. It therefore yields a node with one child, unlike
		/// CurrentTimezone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentUnderscoreServer CurrentUnderscoreServer(Comments comments = default(Comments)) {
			return CreateCurrentUnderscoreServer(
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CURRENT_SERVER, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentUnderscoreServer"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreServer CreateCurrentUnderscoreServer(
			Db2Keyword cURRENT_SERVER
		) {
			return new Db2CurrentUnderscoreServer(
				cURRENT_SERVER
			);
		}
		/// <summary>
		/// This is also a single keyword, CURRENT_TIMEZONE, and it is distinct from the two-token
		/// CURRENT TIMEZONE node built by CurrentTimezone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentUnderscoreTimezone CurrentUnderscoreTimezone(Comments comments = default(Comments)) {
			return CreateCurrentUnderscoreTimezone(
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CURRENT_TIMEZONE, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2CurrentUnderscoreTimezone"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreTimezone CreateCurrentUnderscoreTimezone(
			Db2Keyword cURRENT_TIMEZONE
		) {
			return new Db2CurrentUnderscoreTimezone(
				cURRENT_TIMEZONE
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2ControlAction ControlAction(Comments comments = default(Comments)) {
			return CreateControlAction(
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CONTROL, comments)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2ControlAction"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2ControlAction CreateControlAction(
			Db2Keyword cONTROL
		) {
			return new Db2ControlAction(
				cONTROL
			);
		}
		/// <summary>
		/// This method takes no comments parameter. Both children are built by the caller, and they
		/// are passed through in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2RoleName RoleName(Db2UserGroupRoleKeyword @object, SqlName roleName) {
			return CreateRoleName(
				@object,
				roleName
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2RoleName"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2RoleName CreateRoleName(
			Db2UserGroupRoleKeyword @object,
			SqlName roleName
		) {
			return new Db2RoleName(
				@object,
				roleName
			);
		}
		/// <summary>
		/// The escape flag and the escape character are independent. ESCAPE can be emitted with no
		/// character, or a character stored without the keyword, since nothing here ties the two
		/// together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ErrorStateWithEscapeCondition ErrorStateWithEscapeCondition(SqlExpr stateCode, bool? sqlState = default(bool?), SqlErrorStateOptionsKeyword value = null, bool? escape = default(bool?), SqlExpr escapeCharacter = null, Comments comments = default(Comments)) {
			// Each bool? flag falls back to a per-node default field when null, so passing nothing
			// does not mean the keyword is omitted. The outcome depends on that field. Only an
			// explicit false always drops SQLSTATE or ESCAPE, and an explicit true always emits
			// it. The same comments object is attached to every keyword created here.
			return CreateErrorStateWithEscapeCondition(
				((sqlState ?? errorStateWithEscapeConditionSqlStateDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SqlState, comments) : Option<SqlKeyword>.Empty),
				Option.New(value),
				stateCode,
				((escape ?? errorStateWithEscapeConditionEscapeDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Escape, comments) : Option<SqlKeyword>.Empty),
				Option.New(escapeCharacter)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2ErrorStateWithEscapeCondition"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2ErrorStateWithEscapeCondition CreateErrorStateWithEscapeCondition(
			Option<SqlKeyword> sqlState,
			Option<SqlErrorStateOptionsKeyword> value,
			SqlExpr stateCode,
			Option<SqlKeyword> escape,
			Option<SqlExpr> escapeCharacter
		) {
			return new Db2ErrorStateWithEscapeCondition(
				sqlState,
				value,
				stateCode,
				escape,
				escapeCharacter
			);
		}
		/// <summary>
		/// Unlike the escape variant, expr is a required child of the node. It is a plain parameter
		/// in the Create method, not an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ErrorStateWithParenthesizedCondition ErrorStateWithParenthesizedCondition(SqlExpr stateCode, bool? sqlState = default(bool?), SqlErrorStateOptionsKeyword value = null, SqlParenthesizedExpr expr = null, Comments comments = default(Comments)) {
			// SQLSTATE follows the same null-to-default rule as the escape variant. A null expr is
			// replaced by a fresh ParenthesizedExpr, so this node always holds a parenthesized
			// part even when the caller gives none. The value and stateCode arguments are passed
			// through unchanged.
			return CreateErrorStateWithParenthesizedCondition(
				((sqlState ?? errorStateWithParenthesizedConditionSqlStateDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SqlState, comments) : Option<SqlKeyword>.Empty),
				Option.New(value),
				stateCode,
				(expr ?? SqlEmit.Instance.ParenthesizedExpr())
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2ErrorStateWithParenthesizedCondition"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2ErrorStateWithParenthesizedCondition CreateErrorStateWithParenthesizedCondition(
			Option<SqlKeyword> sqlState,
			Option<SqlErrorStateOptionsKeyword> value,
			SqlExpr stateCode,
			SqlParenthesizedExpr expr
		) {
			return new Db2ErrorStateWithParenthesizedCondition(
				sqlState,
				value,
				stateCode,
				expr
			);
		}
		/// <summary>
		/// This has one required child and no comments, because no tokens are created inside this
		/// method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SpecificConditionName SpecificConditionName(SqlName conditionName) {
			return CreateSpecificConditionName(
				conditionName
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2SpecificConditionName"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2SpecificConditionName CreateSpecificConditionName(
			SqlName conditionName
		) {
			return new Db2SpecificConditionName(
				conditionName
			);
		}
		/// <summary>
		/// A null body becomes the empty sequence rather than staying null, so the Create method
		/// below always receives a value. An empty SQLSTATE list therefore still builds a node,
		/// taking the empty-location path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SpecificConditionSqlState SpecificConditionSqlState(Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody = null) {
			return CreateSpecificConditionSqlState(
				(sqlStateBody ?? Sequence<SqlErrorStateCondition, SqlComma>.Empty)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2SpecificConditionSqlState"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2SpecificConditionSqlState CreateSpecificConditionSqlState(
			Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody
		) {
			// Both operands of this condition are the same test, so the branch is taken exactly
			// when the sequence has no items. An empty node has no tokens to derive a position
			// from, so it gets a fresh default LocationInfo passed by ref. A non-empty sequence
			// goes to the other constructor.
			if (sqlStateBody.IsEmpty && /* All nones are empty */ sqlStateBody.IsEmpty) {
				var location = new LocationInfo();
				return new Db2SpecificConditionSqlState(
					sqlStateBody,
					ref location
				);
			}
			// Reached only when the sequence has at least one condition, so the node can take its
			// location from the items it wraps.
			return new Db2SpecificConditionSqlState(
				sqlStateBody
			);
		}
		/// <summary>
		/// A null columnList or includeColumns becomes an empty Option, so the INSERT node omits
		/// that clause. The values argument is required and is not wrapped in an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2InsertIntoValues InsertIntoValues(ISqlStatement values, SqlInsertColumnList columnList = null, Db2IncludeColumns includeColumns = null) {
			return CreateInsertIntoValues(
				Option.New(columnList),
				Option.New(includeColumns),
				values
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2InsertIntoValues"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2InsertIntoValues CreateInsertIntoValues(
			Option<SqlInsertColumnList> columnList,
			Option<Db2IncludeColumns> includeColumns,
			ISqlStatement values
		) {
			return new Db2InsertIntoValues(
				columnList,
				includeColumns,
				values
			);
		}
		[ExcludeFromCodeCoverage]
		public Db2InsertionQueryTarget InsertionQueryTarget(ISqlSetQuery query) {
			return CreateInsertionQueryTarget(
				query
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2InsertionQueryTarget"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2InsertionQueryTarget CreateInsertionQueryTarget(
			ISqlSetQuery query
		) {
			return new Db2InsertionQueryTarget(
				query
			);
		}
		/// <summary>
		/// A null isolationClause becomes an empty Option, meaning the statement has no trailing
		/// isolation clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2InsertStatement InsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, Db2IsolationClause isolationClause = null) {
			return CreateInsertStatement(
				insertStart,
				body,
				Option.New(isolationClause)
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2InsertStatement"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2InsertStatement CreateInsertStatement(
			SqlInsertStatementStart insertStart,
			SqlInsertStatementBody body,
			Option<Db2IsolationClause> isolationClause
		) {
			return new Db2InsertStatement(
				insertStart,
				body,
				isolationClause
			);
		}
		/// <summary>
		/// The operator token sits between left and the optional alias. A null alias gives an empty
		/// Option, so that slot stays unfilled. Only the operator token receives the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DiffB DiffB(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default(Comments)) {
			return CreateDiffB(
				left,
				Instance.Operator(Miberia.DB2.Sql.Ast.Operator.DIFB, comments),
				Option.New(alias),
				right
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2DiffB"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2DiffB CreateDiffB(
			SqlExpr left,
			Db2Operator dIFB,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right
		) {
			return new Db2DiffB(
				left,
				dIFB,
				alias,
				right
			);
		}
		/// <summary>
		/// The construction matches DiffB except for the operator, which is GTEQB. The argument
		/// order is left, operator, alias, right.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2GtEqB GtEqB(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default(Comments)) {
			return CreateGtEqB(
				left,
				Instance.Operator(Miberia.DB2.Sql.Ast.Operator.GTEQB, comments),
				Option.New(alias),
				right
			);
		}

		/// <summary>
		/// Creates a <see cref="Db2GtEqB"/> AST structure instance.
		/// </summary>
		/// <returns>The newly created AST structure node</returns>
		[ExcludeFromCodeCoverage]
		internal Db2GtEqB CreateGtEqB(
			SqlExpr left,
			Db2Operator gTEQB,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right
		) {
			return new Db2GtEqB(
				left,
				gTEQB,
				alias,
				right
			);
		}
		/// <summary>
		/// GTEQC is built the same way as GTEQB. The two are separate operator keywords and produce
		/// different node types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2GtEqC GtEqC(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default(Comments)) {
			return CreateGtEqC(
				left,
				Instance.Operator(Miberia.DB2.Sql.Ast.Operator.GTEQC, comments),
				Option.New(alias),
				right
			);
		}
	}
}
