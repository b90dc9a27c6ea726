/*
 * A single shared emitter builds CAL syntax nodes. Each public method creates the keyword and
 * punctuator tokens its node needs, attaches the caller's comments to every one of those tokens,
 * and passes them to an internal Create method. That method only calls the node constructor and
 * takes already built tokens, so CalStat.Copy and Replace can rebuild nodes from existing
 * children. Leaf tokens get their metadata from CalLanguageServices. Shared tokens such as
 * EXPLAIN, FOR and parentheses come from SqlEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Ast;
#pragma warning disable 1591

namespace Miberia.Cal.Sql.Ast
{
	/// <summary>
	/// Implements an emitting service that creates <see cref="Atom"/> and <see cref="Zenletia.Common.AST.Compound"/>
	/// instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class CalEmit : Emit
	{
		/// <summary>
		/// The constructor is private, so every caller shares this one instance.
		/// </summary>
		public static readonly CalEmit Instance = new CalEmit();

		#region Settings

        /// <summary>
        /// Used by Explain when plan is null. Nothing in this class assigns it, so it stays false.
        /// </summary>
        private bool explainPlanDefaultValue;

        private bool explainForDefaultValue;

		#endregion
		#region Language Constructors

		/// <summary>
		/// The ARRAY keyword is the ANSI SQL one and carries the comments. The data type goes first
		/// in the node, ahead of the keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public CalArrayDataType ArrayDataType(SqlDataType dataType, Comments comments = default)
		=> CreateArrayDataType(dataType, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments));

		[ExcludeFromCodeCoverage]
		internal CalArrayDataType CreateArrayDataType(SqlDataType dataType, SqlKeyword array)
			=> new CalArrayDataType(dataType, array);
		[ExcludeFromCodeCoverage]
		public CalExplain Explain(ISqlStatement statement, bool? plan = default, bool? @for = default, Comments comments = default)
		=> CreateExplain(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Explain, comments), (plan ?? explainPlanDefaultValue) ? (Option<CalKeyword>)CalEmit.Instance.Keyword(Miberia.Cal.Sql.Ast.Keyword.Plan, comments) : Option<CalKeyword>.Empty, (@for ?? explainForDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Option<SqlKeyword>.Empty, statement);

		[ExcludeFromCodeCoverage]
		internal CalExplain CreateExplain(SqlKeyword explain, Option<CalKeyword> plan, Option<SqlKeyword> @for, ISqlStatement statement)
			=> new CalExplain(explain, plan, @for, statement);
		/// <summary>
		/// Builds the token order JSON_VALUE ( jsonExpr , jsonPathExpr RETURNING returnType ). The
		/// same comments value goes to each of the six tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public CalJsonValueFunction JsonValueFunction(Miberia.AnsiSql.AST.SqlExpr jsonExpr, Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, Miberia.AnsiSql.AST.SqlDataType returnType, Comments comments = default)
		=> CreateJsonValueFunction(CalEmit.Instance.Keyword(Miberia.Cal.Sql.Ast.Keyword.Json_value, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), jsonExpr, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), jsonPathExpr, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returning, comments), returnType, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

		[ExcludeFromCodeCoverage]
		internal CalJsonValueFunction CreateJsonValueFunction(CalKeyword json_value, SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr jsonExpr, SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, SqlKeyword returning, Miberia.AnsiSql.AST.SqlDataType returnType, SqlPunctuator rpar)
			=> new CalJsonValueFunction(json_value, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar);
		/// <summary>
		/// Adds an ANSI SQL semicolon after the statement. Only the semicolon carries the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public CalStat Stat(ISqlStatement stat, Comments comments = default)
		=> CreateStat(stat, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));

		[ExcludeFromCodeCoverage]
		internal CalStat CreateStat(ISqlStatement stat, SqlPunctuator semicolon)
			=> new CalStat(stat, semicolon);

		#endregion

		#region Comments

		/// <summary>
		/// Starts from an empty Comments value and adds the four positional sequences.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default)
			=> default(Comments).Add(above, left, right, below);

		/// <summary>
		/// Works like the overload above but also passes the atom text to Add.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(string atomText, Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default)
			=> default(Comments).Add(atomText, above, left, right, below);

		#endregion

		[ExcludeFromCodeCoverage]
		private CalEmit()
		{
		}

		#region Leaf Constructors

		/// <summary>
		/// Metadata is built from CalLanguageServices and the given comments, then passed by
		/// reference into the leaf constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public CalKeyword Keyword(Keyword kind, Comments comments = default)
		=> new CalKeyword(kind, ref CreateEmitMetadata(CalLanguageServices.Instance, comments, out var emitMetadata));

		[ExcludeFromCodeCoverage]
		public CalOperator Operator(Operator kind, Comments comments = default)
		=> new CalOperator(kind, ref CreateEmitMetadata(CalLanguageServices.Instance, comments, out var emitMetadata));

		[ExcludeFromCodeCoverage]
		public CalPunctuator Punctuator(Punctuator kind, Comments comments = default)
		=> new CalPunctuator(kind, ref CreateEmitMetadata(CalLanguageServices.Instance, comments, out var emitMetadata));

		#endregion
	}
}
#pragma warning restore 1591
