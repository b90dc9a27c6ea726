/*
 * Builds PostgreSQL-flavoured syntax-tree nodes, from NOT NULL and NOT VALID markers through ON
 * CONFLICT, RETURNING, REFRESH MATERIALIZED VIEW and USING clauses. Each public method builds its
 * fixed tokens itself, taking ANSI ones from SqlEmit.Instance and Pg-only ones from Instance, and
 * passes the caller's comments to every token it builds. It then turns optional arguments into
 * Option or empty Sequence values and bool? flags into a present or absent token. Everything then
 * goes to a matching internal Create method, which forwards its arguments to the node constructor
 * in the same order and can be called inside the assembly with ready-made tokens.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Provides the ability to create nodes for the Miberia.Pg.Sql.Ast namespace.
	/// </summary>
	public partial class PgEmit : Emit
	{
		/// <summary>
		/// The same comments value is passed to both keyword calls, so NOT and NULL are each built
		/// with it rather than the node receiving it once.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgNotNullStatement NotNullStatement(Comments comments = default)
			=> CreateNotNullStatement(
				@not: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments),
				@null: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments)
				);

		/// <summary>
		/// The tokens are passed on as given; nothing here checks them, so whatever the caller
		/// supplies, null included, reaches the constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNotNullStatement CreateNotNullStatement(
			SqlKeyword @not,
			SqlKeyword @null)
			=> new(
				@not,
				@null);
		/// <summary>
		/// NOT comes from the ANSI keyword set through SqlEmit.Instance while VALID comes from the
		/// Pg keyword set through Instance, because the two Keyword enums live in different
		/// namespaces.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgNotValid NotValid(Comments comments = default)
			=> CreateNotValid(
				@not: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments),
				valid: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Valid, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNotValid CreateNotValid(
			SqlKeyword @not,
			PgKeyword valid)
			=> new(
				@not,
				valid);
		/// <summary>
		/// A single Pg keyword makes up the whole node, and it receives the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgNoWait NoWait(Comments comments = default)
			=> CreateNoWait(
				nowait: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Nowait, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNoWait CreateNoWait(
			PgKeyword nowait)
			=> new(
				nowait);
		/// <summary>
		/// The enum choice is turned into a PgIsOrNotKeyword token by Instance.IsOrNotKeyword,
		/// which also receives the comments; the node holds only that token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgNullPredicateIsOrNotNull NullPredicateIsOrNotNull(IsOrNotKeyword predicateIsOrNot, Comments comments = default)
			=> CreateNullPredicateIsOrNotNull(
				predicateIsOrNot: Instance.IsOrNotKeyword(predicateIsOrNot, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNullPredicateIsOrNotNull CreateNullPredicateIsOrNotNull(
			PgIsOrNotKeyword predicateIsOrNot)
			=> new(
				predicateIsOrNot);
		/// <summary>
		/// The public signature takes the action first and the optional target second, but the node
		/// stores ON, CONFLICT, target, action; the target defaults to null and is wrapped with
		/// Option.New before being placed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgOnConflictClause OnConflictClause(PgConflictAction conflictAction, PgConflictTarget conflictTarget = null, Comments comments = default)
			=> CreateOnConflictClause(
				on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				conflict: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Conflict, comments),
				conflictTarget: Option.New<PgConflictTarget>(conflictTarget),
				conflictAction: conflictAction
				);

		/// <summary>
		/// Argument order here matches the node order, not the public method's order, so callers of
		/// this method must pass the target before the action.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgOnConflictClause CreateOnConflictClause(
			SqlKeyword on,
			PgKeyword conflict,
			Option<PgConflictTarget> conflictTarget,
			PgConflictAction conflictAction)
			=> new(
				on,
				conflict,
				conflictTarget,
				conflictAction);
		/// <summary>
		/// Only the ON keyword is built here; the constraint name node is taken as built and does
		/// not receive the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgOnConstraintClause OnConstraintClause(SqlConstraintNameDefinition constraintName, Comments comments = default)
			=> CreateOnConstraintClause(
				on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				constraintName: constraintName
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgOnConstraintClause CreateOnConstraintClause(
			SqlKeyword on,
			SqlConstraintNameDefinition constraintName)
			=> new(
				on,
				constraintName);
		/// <summary>
		/// Each bool? flag decides whether its token exists: true builds it, false gives an empty
		/// Option, and null falls back to the matching class field; for example only: true with
		/// multiply: null and a false multiply default gives ONLY, the name, and no Multiply
		/// operator.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgOnlyTableClause OnlyTableClause(SqlName referenceName, bool? only = default, bool? multiply = default, Comments comments = default)
			=> CreateOnlyTableClause(
				only: (only ?? onlyTableClauseOnlyDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments) : Option<SqlKeyword>.Empty,
				referenceName: referenceName,
				multiply: (multiply ?? onlyTableClauseMultiplyDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Multiply, comments) : Option<SqlOperator>.Empty
				);

		/// <summary>
		/// Both optional slots arrive already resolved to Option values, so no default fields are
		/// consulted on this path.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgOnlyTableClause CreateOnlyTableClause(
			Option<SqlKeyword> only,
			SqlName referenceName,
			Option<SqlOperator> multiply)
			=> new(
				only,
				referenceName,
				multiply);
		/// <summary>
		/// A null argument is replaced by Sequence.Empty, so CreateOutputExpression never receives
		/// null from this method.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgOutputExpression OutputExpression(Sequence<SqlExpr, SqlComma> outputExpression = null)
			=> CreateOutputExpression(
				outputExpression: outputExpression is null ? Sequence<SqlExpr, SqlComma>.Empty : outputExpression
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgOutputExpression CreateOutputExpression(
			Sequence<SqlExpr, SqlComma> outputExpression)
		{

			// Empty and non-empty sequences take different constructor overloads: an empty one
			// goes to the overload that also takes a LocationInfo by reference, here a default
			// local.
			if (outputExpression.IsEmpty && outputExpression.IsEmpty)
			{
				LocationInfo loc = default;
				return new(
					outputExpression,
					ref loc);
			}

			// A non-empty sequence uses the single-argument constructor.
			return new(
				outputExpression
				);
		}
		/// <summary>
		/// OWNED is a Pg keyword and BY an ANSI one, both built with the comments; the
		/// name-list-or-keyword Choice is taken as built.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgOwnedByName OwnedByName(Choice<SqlNameList, SqlKeyword> nameOrNone, Comments comments = default)
			=> CreateOwnedByName(
				owned: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Owned, comments),
				by: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
				nameOrNone: nameOrNone
				);

		/// <summary>
		/// The three parts are forwarded in written order without any conversion.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgOwnedByName CreateOwnedByName(
			PgKeyword owned,
			SqlKeyword by,
			Choice<SqlNameList, SqlKeyword> nameOrNone)
			=> new(
				owned,
				by,
				nameOrNone);
		/// <summary>
		/// Only columnType is required; the other four default to null and are wrapped with
		/// Option.New. The public order puts columnType first, while the node order places both
		/// mode slots and the name before it, with the second mode between name and type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgParameterDeclarationValue ParameterDeclarationValue(SqlDataType columnType, SqlBaseParameterMode parameterMode = null, SqlName name = null, SqlBaseParameterMode parameterMode2 = null, PgParameterDefaultExpr defaultValue = null)
			=> CreateParameterDeclarationValue(
				parameterMode: Option.New<SqlBaseParameterMode>(parameterMode),
				name: Option.New<SqlName>(name),
				parameterMode2: Option.New<SqlBaseParameterMode>(parameterMode2),
				columnType,
				defaultValue: Option.New<PgParameterDefaultExpr>(defaultValue)
				);

		/// <summary>
		/// The slots must be passed in node order, with columnType fourth, matching the
		/// constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgParameterDeclarationValue CreateParameterDeclarationValue(
			Option<SqlBaseParameterMode> parameterMode,
			Option<SqlName> name,
			Option<SqlBaseParameterMode> parameterMode2,
			SqlDataType columnType,
			Option<PgParameterDefaultExpr> defaultValue)
			=> new(
				parameterMode,
				name,
				parameterMode2,
				columnType,
				defaultValue);
		/// <summary>
		/// No tokens are built and there is no comments parameter; the caller supplies the
		/// operator-or-keyword Choice and the expression, both forwarded unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgParameterDefaultExpr ParameterDefaultExpr(Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression)
			=> CreateParameterDefaultExpr(
				@default,
				expression);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgParameterDefaultExpr CreateParameterDefaultExpr(
			Choice<SqlOperator, SqlKeyword> @default,
			SqlExpr expression)
			=> new(
				@default,
				expression);
		/// <summary>
		/// The Percent punctuator is placed between the name and the type keyword, and only that
		/// punctuator receives the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgPercRowTypeOrTypeAttribute PercRowTypeOrTypeAttribute(SqlName name, PgRowTypeOrTypeKeyword type, Comments comments = default)
			=> CreatePercRowTypeOrTypeAttribute(
				name: name,
				percent: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Percent, comments),
				type
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgPercRowTypeOrTypeAttribute CreatePercRowTypeOrTypeAttribute(
			SqlName name,
			SqlPunctuator percent,
			PgRowTypeOrTypeKeyword type)
			=> new(
				name,
				percent,
				type);
		/// <summary>
		/// PERFORM is a Pg keyword; the value is either an expression or a select body, chosen by
		/// the caller through the Choice.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgPerformQuery PerformQuery(Choice<SqlExpr, SqlSelectBody> performValue, Comments comments = default)
			=> CreatePerformQuery(
				perform: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Perform, comments),
				performValue
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgPerformQuery CreatePerformQuery(
			PgKeyword perform,
			Choice<SqlExpr, SqlSelectBody> performValue)
			=> new(
				perform,
				performValue);
		/// <summary>
		/// REFRESH, MATERIALIZED and VIEW are always built. Concurrently follows the bool? rule
		/// with refreshMaterializedViewConcurrentlyDefaultValue, and withData is wrapped with
		/// Option.New. A cascadeOrRestrict with no value gives an empty Option; otherwise
		/// SqlEmit.Instance.CascadeRestrictKeyword builds the token with the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgRefreshMaterializedView RefreshMaterializedView(SqlName name, bool? concurrently = default, SqlWithOrWithoutData withData = null, Miberia.AnsiSql.AST.CascadeRestrictKeyword? cascadeOrRestrict = default, Comments comments = default)
			=> CreateRefreshMaterializedView(
				refresh: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments),
				materialized: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments),
				view: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
				concurrently: (concurrently ?? refreshMaterializedViewConcurrentlyDefaultValue) ? Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Concurrently, comments) : Option<PgKeyword>.Empty,
				name,
				withData: Option.New<SqlWithOrWithoutData>(withData),
				cascadeOrRestrict: !cascadeOrRestrict.HasValue ? Option<SqlCascadeRestrictKeyword>.Empty : SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments)
				);

		/// <summary>
		/// Seven slots are forwarded in written order; the three leading keywords are required
		/// while the optional ones are already Option values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRefreshMaterializedView CreateRefreshMaterializedView(
			SqlKeyword refresh,
			SqlKeyword materialized,
			SqlKeyword view,
			Option<PgKeyword> concurrently,
			SqlName name,
			Option<SqlWithOrWithoutData> withData,
			Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
			=> new(
				refresh,
				materialized,
				view,
				concurrently,
				name,
				withData,
				cascadeOrRestrict);
		/// <summary>
		/// RETURNING is always built; the output is a Choice between an operator and a
		/// PgOutputExpression, and the INTO clause defaults to null and is wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgReturningClause ReturningClause(Choice<SqlOperator, PgOutputExpression> outputExpr, SqlInto intoClause = null, Comments comments = default)
			=> CreateReturningClause(
				returning: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returning, comments),
				outputExpr,
				intoClause: Option.New<SqlInto>(intoClause)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgReturningClause CreateReturningClause(
			SqlKeyword returning,
			Choice<SqlOperator, PgOutputExpression> outputExpr,
			Option<SqlInto> intoClause)
			=> new(
				returning,
				outputExpr,
				intoClause);
		/// <summary>
		/// SETOF appears only when the flag, or returnsDataTypeSetOfDefaultValue when the flag is
		/// null, is true; with setOf: false the node holds just the data type and the optional
		/// locator indication.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgReturnsDataType ReturnsDataType(SqlDataType dataType, bool? setOf = default, SqlLocatorIndication locatorIndication = null, Comments comments = default)
			=> CreateReturnsDataType(
				setOf: (setOf ?? returnsDataTypeSetOfDefaultValue) ? Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.SetOf, comments) : Option<PgKeyword>.Empty,
				dataType,
				locatorIndication: Option.New<SqlLocatorIndication>(locatorIndication)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgReturnsDataType CreateReturnsDataType(
			Option<PgKeyword> setOf,
			SqlDataType dataType,
			Option<SqlLocatorIndication> locatorIndication)
			=> new(
				setOf,
				dataType,
				locatorIndication);
		/// <summary>
		/// All three keywords come from the ANSI set and each receives the same comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgRowLevelSecurity RowLevelSecurity(Comments comments = default)
			=> CreateRowLevelSecurity(
				row: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments),
				level: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments),
				security: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Security, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowLevelSecurity CreateRowLevelSecurity(
			SqlKeyword row,
			SqlKeyword level,
			SqlKeyword security)
			=> new(
				row,
				level,
				security);
		/// <summary>
		/// ROWS, FROM and both parentheses are always built, so the caller passes only the inner
		/// function call. LATERAL follows the bool? rule with rowsFromStatementLateralDefaultValue,
		/// and null options become an empty sequence.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgRowsFromStatement RowsFromStatement(SqlTableValuedFunctionCall tableValuedFunctionCall, bool? lateral = default, Sequence<ISqlTableFactorOption> options = null, Comments comments = default)
			=> CreateRowsFromStatement(
				lateral: (lateral ?? rowsFromStatementLateralDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Lateral, comments) : Option<SqlKeyword>.Empty,
				rows: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments),
				from: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
				lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				tableValuedFunctionCall,
				rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
				options: options is null ? Sequence<ISqlTableFactorOption>.Empty : options
				);

		/// <summary>
		/// Token order is LATERAL, ROWS, FROM, left parenthesis, call, right parenthesis, options,
		/// matching the constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowsFromStatement CreateRowsFromStatement(
			Option<SqlKeyword> lateral,
			SqlKeyword rows,
			SqlKeyword from,
			SqlPunctuator lpar,
			SqlTableValuedFunctionCall tableValuedFunctionCall,
			SqlPunctuator rpar,
			Sequence<ISqlTableFactorOption> options)
			=> new(
				lateral,
				rows,
				from,
				lpar,
				tableValuedFunctionCall,
				rpar,
				options);
		/// <summary>
		/// SET is built here; the configuration parameter clause is taken as built.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSetClause SetClause(PgConfigurationParameterClause confParameter, Comments comments = default)
			=> CreateSetClause(
				set: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
				confParameter
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetClause CreateSetClause(
			SqlKeyword set,
			PgConfigurationParameterClause confParameter)
			=> new(
				set,
				confParameter);
		/// <summary>
		/// Both SET and DATA come from the ANSI keyword set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSetData SetData(Comments comments = default)
			=> CreateSetData(
				set: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
				data: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetData CreateSetData(
			SqlKeyword set,
			SqlKeyword data)
			=> new(
				set,
				data);
		/// <summary>
		/// There is no comments parameter; a null value is replaced by a parenthesized expression
		/// built with no arguments by SqlEmit.Instance.ParenthesizedExpr, so the node never holds
		/// null from this path.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSetResetExpression SetResetExpression(PgSetResetKeyword keyword, SqlParenthesizedExpr value = null)
			=> CreateSetResetExpression(
				keyword,
				value: value ?? SqlEmit.Instance.ParenthesizedExpr()
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetResetExpression CreateSetResetExpression(
			PgSetResetKeyword keyword,
			SqlParenthesizedExpr value)
			=> new(
				keyword,
				value);
		/// <summary>
		/// SKIP is an ANSI keyword and LOCKED a Pg one, both built with the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSkipLocked SkipLocked(Comments comments = default)
			=> CreateSkipLocked(
				skip: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Skip, comments),
				locked: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Locked, comments)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSkipLocked CreateSkipLocked(
			SqlKeyword skip,
			PgKeyword locked)
			=> new(
				skip,
				locked);
		/// <summary>
		/// The statement is taken as built and only the semicolon receives the comments; with
		/// semicolon: null the choice falls to statSemicolonDefaultValue.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgStat Stat(ISqlStatement stat, bool? semicolon = default, Comments comments = default)
			=> CreateStat(
				stat,
				semicolon: (semicolon ?? statSemicolonDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgStat CreateStat(
			ISqlStatement stat,
			Option<SqlPunctuator> semicolon)
			=> new(
				stat,
				semicolon);
		/// <summary>
		/// TABLE is built here; the ONLY table clause argument is taken as built.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgTableClause TableClause(PgOnlyTableClause tableArgument, Comments comments = default)
			=> CreateTableClause(
				table: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				tableArgument
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgTableClause CreateTableClause(
			SqlKeyword table,
			PgOnlyTableClause tableArgument)
			=> new(
				table,
				tableArgument);
		/// <summary>
		/// TIMESTAMP is built first, followed by the time-zone part and the literal in the same
		/// order the caller gives them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgTimestampLiteral TimestampLiteral(SqlWithWithoutTimeZone withWithoutTimeZone, SqlLiteral literal, Comments comments = default)
			=> CreateTimestampLiteral(
				timestamp: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timestamp, comments),
				withWithoutTimeZone,
				literal
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgTimestampLiteral CreateTimestampLiteral(
			SqlKeyword timestamp,
			SqlWithWithoutTimeZone withWithoutTimeZone,
			SqlLiteral literal)
			=> new(
				timestamp,
				withWithoutTimeZone,
				literal);
		/// <summary>
		/// EXECUTE and FUNCTION are both ANSI keywords built with the comments; the expression is
		/// forwarded unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgTriggerExecuteFunction TriggerExecuteFunction(SqlExpr expr, Comments comments = default)
			=> CreateTriggerExecuteFunction(
				execute: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
				function: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments),
				expr
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgTriggerExecuteFunction CreateTriggerExecuteFunction(
			SqlKeyword execute,
			SqlKeyword function,
			SqlExpr expr)
			=> new(
				execute,
				function,
				expr);
		/// <summary>
		/// USING and INDEX are built here and the index name follows them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgUsingIndex UsingIndex(SqlName indexName, Comments comments = default)
			=> CreateUsingIndex(
				@using: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
				index: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
				indexName: indexName
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgUsingIndex CreateUsingIndex(
			SqlKeyword @using,
			SqlKeyword index,
			SqlName indexName)
			=> new(
				@using,
				index,
				indexName);
		/// <summary>
		/// No tokens are built and there is no comments parameter; the correlation name defaults to
		/// null and is wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgUsingItem UsingItem(SqlExpr argument, SqlAsCorrelationName correlationName = null)
			=> CreateUsingItem(
				argument,
				correlationName: Option.New<SqlAsCorrelationName>(correlationName)
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgUsingItem CreateUsingItem(
			SqlExpr argument,
			Option<SqlAsCorrelationName> correlationName)
			=> new(
				argument,
				correlationName);
		/// <summary>
		/// USING is built here; the operator processor is taken as built.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgUsingOperator UsingOperator(PgUsingOperatorProcessor @operator, Comments comments = default)
			=> CreateUsingOperator(
				@using: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
				@operator
				);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgUsingOperator CreateUsingOperator(
			SqlKeyword @using,
			PgUsingOperatorProcessor @operator)
			=> new(
				@using,
				@operator);
	}
}
